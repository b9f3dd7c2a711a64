// A change made in a CAD view, kept on the view's undo list: a vertex moved by (dx,dy) or an object erased.
namespace selbeZa
{
    public class csiUndoCommand
    {
        public csiComponent component;
        public string undoTitle, redoTitle;
        public typeUndoCommand type;
        public csiObject obj;
        public double dx, dy;
        public int index;
        public csiDrawMode drawmode;

        public csiUndoCommand(csiComponent component, string undoTitle, string redoTitle, typeUndoCommand type, csiObject obj)
        {
            this.component = component;
            this.undoTitle = undoTitle;
            this.redoTitle = redoTitle;
            this.type = type;
            this.obj = obj;
        }

        /// <summary>Applies the change again (sign 1) or takes it back (sign -1).</summary>
        public void apply(int sign)
        {
            if (type == typeUndoCommand.move_vertex)
            {
                // Polylines number their vertices from 1, lines from 0 (as the view moves them).
                if (obj is ICsiPolyline) ((ICsiPolyline)obj).moveVertex(drawmode, index + 1, sign * dx, sign * dy);
                else if (obj is ICsiLine) ((ICsiLine)obj).moveVertex(drawmode, index, sign * dx, sign * dy);
                obj.redraw(drawmode);
            }
            else if (type == typeUndoCommand.erase)
            {
                if (sign < 0) component.addNewObject(obj);
                else component.removeObject(obj.csiType(), obj.ID);
            }
        }
    }
}
