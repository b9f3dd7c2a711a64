// csiComponent: what the program's command manager (melnoMex) asks of a model: its module and help
// folders, the current object, the selection shown in its views, reloading, and the demo limits.
using System.IO;
using System.Linq;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>The model a command opened or created, handed back to the one that asked for it.</summary>
        public csiComponent newComponent;

        /// <summary>While false, UpdateViews leaves the views as they are (set around modal editing).</summary>
        public bool bRefreshViews = true;

        public void setRefreshViews(bool b) { bRefreshViews = b; }

        /// <summary>The folder of the model's module: EdsDIR\modules\code\.</summary>
        public string getModulePath() { return csiTaskManager.EdsDIR + "\\modules\\" + (app == null ? "" : app.code) + "\\"; }

        /// <summary>The folder of the help pages, EdsDIR\help\ (as createHelpObject).</summary>
        public string getHelpPath() { return edsPath + "\\help\\"; }

        /// <summary>Makes the object the current one of its type and shows it in every drawing view of the model.</summary>
        public void SelectObjectInViews(int ot_type, int objID)
        {
            setCurrentObject(ot_type, objID);
            foreach (IEdsView v in views.ToArray())
            {
                IEdsDrawView dv = v as IEdsDrawView;
                if (dv != null) dv.LocalizeElement(ot_type, objID, true);
            }
        }

        /// <summary>Reads the model file again and redraws the views.</summary>
        public void Reload()
        {
            if (FileName.Equals("") || !File.Exists(FileName)) return;
            Load(FileName);
            UpdateViews(0);
        }

        /// <summary>One line for each type whose objects a demo model limits: its name and how many it may hold.</summary>
        public string getDemoLimits()
        {
            string s = "";
            foreach (csiObject o in registered.Values.OrderBy(o => o.csiType()))
            {
                int max = getMaxElementiDemo(o.csiType());
                if (max >= 0) s += o.objectListName() + ": " + max.ToString() + "\r\n";
            }
            return s.Equals("") ? "Nessun limite" : s;
        }
    }
}
