// csiUndoList: the changes a view made, newest last, each with the step that takes it back and the one that makes it
// again; at most size of them are kept.
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiUndoList
    {
        class step
        {
            public string title;
            public Action undo, redo;
        }

        readonly List<step> done = new List<step>();
        readonly List<step> undone = new List<step>();

        /// <summary>Records a change just made; the changes undone before it can no longer be made again.</summary>
        public void push(string title, Action undo, Action redo)
        {
            done.Add(new step { title = title, undo = undo, redo = redo });
            if (done.Count > size) done.RemoveAt(0);
            undone.Clear();
        }

        /// <summary>Takes back the last change; false when there is none.</summary>
        public bool undo()
        {
            if (done.Count == 0) return false;
            step s = done[done.Count - 1];
            done.RemoveAt(done.Count - 1);
            s.undo();
            undone.Add(s);
            return true;
        }

        /// <summary>Makes again the last change taken back; false when there is none.</summary>
        public bool redo()
        {
            if (undone.Count == 0) return false;
            step s = undone[undone.Count - 1];
            undone.RemoveAt(undone.Count - 1);
            s.redo();
            done.Add(s);
            return true;
        }
    }
}
