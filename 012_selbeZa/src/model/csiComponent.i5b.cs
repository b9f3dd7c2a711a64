// The model's title and the type ids of the drainage network's data objects (issue 5, round 2).
using System;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>The model's title, kept on its main object ("" without one).</summary>
        public string Title
        {
            get { csiObject m = getMainObject(); return m == null ? "" : m.getVarS("Title"); }
            set { csiObject m = getMainObject(); if (m != null) m.setVar("Title", value); }
        }

        /// <summary>The instant of the simulation being played (its DataCorrente); MinValue without a simulation.</summary>
        public DateTime actualSimul
        {
            get { csiSimulazione s = getSimulObject(); return s == null ? DateTime.MinValue : s.DataCorrente; }
        }

        public void addError(string msg, int ot_type, int objID)
        {
            csiObjectMsgLink m = new csiObjectMsgLink(msg, ot_type, objID);
            m.tipo = csiObjectMsgLink.Tipo.error;
            addMessage(m);
        }

        public void addError(csiObjectMsgLink msg)
        {
            msg.tipo = csiObjectMsgLink.Tipo.error;
            addMessage(msg);
        }

        /// <summary>The drawing file an object's view shares with others ("" when it has its own), kept per draw mode.</summary>
        public string getSharedCad(csiObject obj, csiDrawMode mode)
        {
            return obj.getVarS("SharedCad" + mode.drawmode);
        }

        public void setSharedCad(csiObject obj, csiDrawMode mode, string filename)
        {
            obj.setVar("SharedCad" + mode.drawmode, filename);
        }

        /// <summary>Redraws every view showing the component (level: csiUpdateLevel).</summary>
        public void UpdateViews(int level)
        {
            if (!bRefreshViews) return;
            foreach (IEdsView v in views) v.RefreshView();
        }

        /// <summary>The first free value prefix+n of the variable among the objects of all the types.</summary>
        public string getNextName(int[] ot_types, string var, string prefix)
        {
            int n = 1;
            foreach (int t in ot_types) n += getDataCount(t);
            while (Array.Exists(ot_types, t => getDataCount(t, var, prefix + n.ToString()) > 0)) n++;
            return prefix + n.ToString();
        }

        /// <summary>Adds the object and, with bRedraw, draws it on the model's CAD views.</summary>
        public void addNewObject(csiObject obj, bool bRedraw)
        {
            addNewObject(obj);
            if (bRedraw) obj.redraw();
        }

        public static class csiDataType
        {
            public const int pioggia = (int)objectType.tRDPioggia;
        }
    }
}
