// Small UI types: the external tools list entry, the list undo stack holder and the icon numbers objects and menus refer to.
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiToolInfo
    {
        public string title;
        public string fileName;
        public string open;
        public string parameters;
        public bool bPassword;
        public bool bUpdate;

        public csiToolInfo(string title, string fileName, string open, string parameters, bool bPassword, bool bUpdate)
        {
            this.title = title;
            this.fileName = fileName;
            this.open = open;
            this.parameters = parameters;
            this.bPassword = bPassword;
            this.bUpdate = bUpdate;
        }
    }

    public partial class csiUndoList
    {
        public csiComponent component;
        public int size;

        public csiUndoList(csiComponent component, int size)
        {
            this.component = component;
            this.size = size;
        }

        // The CAD view's changes on the undo list.
        public void push(csiUndoCommand c)
        {
            push(c.undoTitle, () => c.apply(-1), () => c.apply(1));
        }

        // csiUndoList: the changes a view made, newest last, each with the step that takes it back and the one that makes it
        // again; at most size of them are kept.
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

    public static class csiIconIndexer
    {
        public enum icons { RESULT = 7119, ZOOM = 7120, UpdateFromDocument = 7121, CHART = 7122, RI_CALCOLA = 7123, RI_AGGIORNA = 7124, RI_POZZETTINATURALI = 7125, RI_BLOCCO_ANCORAGGIO = 7126 }
    }

    public static class csiImageList
    {
        public static class csiIconList
        {
            public const int icalsetting = 7127;
            public const int idrologia = 7128;
        }
    }

    public static class csiImages2
    {
        public enum Enum { Section = 7129, Tipology = 7130, Weight = 7131 }
    }

    public static class csiIconsManager
    {
        public enum icons { muro = 7132 }
    }

    public static class csiToolsBarItem
    {
        public static class csiicon
        {
            public const int iTableApp = 7133;
        }
    }
}
