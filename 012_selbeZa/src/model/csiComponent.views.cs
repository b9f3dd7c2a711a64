// The parts of a component that need csiInterfaces.cs, O2Ob_csiApp.cs and csiTaskManager: its application, configured types, subcomponents, the views showing it; and edsApp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace selbeZa
{
    public partial class csiComponent
    {
        public csiApp app;
        public Dictionary<int, csiConfigObject> csiConfigObjects = new Dictionary<int, csiConfigObject>();
        public List<ISubComponent> subComponents = new List<ISubComponent>();
        public readonly List<IEdsView> views = new List<IEdsView>();

        partial void subComponentsExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            foreach (ISubComponent sc in subComponents)
                if (sc != null && sc.ExecuteAction(sender, action, param1, param2, param3)) return;
        }

        partial void subComponentsOnLoad(bool bNew)
        {
            foreach (ISubComponent sc in subComponents)
                if (sc != null) sc.OnLoad(bNew);
        }

        /// <summary>The object a drawing view shows (its level, profile, ...); null for a view that draws none.</summary>
        public csiObject getDrawObject(IEdsView view)
        {
            IEdsDrawView dv = view as IEdsDrawView;
            return dv == null ? null : dv.getObjectDraw() as csiObject;
        }

        public void registerObject(csiObject obj, string categoria, string tipologia)
        {
            registerObject(obj);
            csiTipologia.elementi[obj.objectName()] = categoria;
            if (!csiConfigObjects.ContainsKey(obj.csiType()))
                csiConfigObjects[obj.csiType()] = new csiConfigObject(categoria, tipologia);
        }

        /// <summary>
        /// A bitmap of the program's image folder (EdsDIR\images\name.png), null when it is not there.
        /// </summary>
        public static Bitmap getImage(string name)
        {
            string f = csiTaskManager.EdsDIR + "\\images\\" + name + ".png";
            return File.Exists(f) ? new Bitmap(f) : null;
        }

        /// <summary>
        /// How many objects of the type the model may hold: -1 without limit, the demo limit in demo mode.
        /// </summary>
        public int getNumMaxObjects(int ot_type)
        {
            return csiTaskManager.demo ? getMaxElementiDemo(ot_type) : -1;
        }

        public void addRefView(IEdsView view) { if (!views.Contains(view)) views.Add(view); }
        public void delRefView(IEdsView view) { views.Remove(view); }

        public void Close()
        {
            foreach (IEdsView v in views.ToArray())
                delRefView(v);
        }

        /// <summary>The prefix of the layers of this model's objects ("RD.", "RP.", ...; none for a model with no prefix).</summary>
        public string getPrefixLayer()
        {
            string p = getObjectPrefix();
            return p == "" ? "" : p + ".";
        }

        /// <summary>Draws the references (photos, notes, ...: type 109) linked to that object.</summary>
        public void drawReferences(csiDrawMode mode, string link)
        {
            foreach (csiObject r in getObjects(109, "Link", link))
                r.draw(mode);
        }
    }

    /// <summary>
    /// The subcomponent every opened component gets: it adds nothing of its own to the model.
    /// </summary>
    public class edsApp : ISubComponent
    {
        public csiComponent component;

        public edsApp(csiComponent component) { this.component = component; }

        public void setComponent(csiComponent component) { this.component = component; }
        public void registerObjects() { }
        public csiObject getObject(int ot_type, int index, bool bInit) { return null; }
        public bool ExecuteAction(object sender, int action, int param1, int param2, string param3) { return false; }
        public void OnLoad(bool bNew) { }
        public string printDocument(int index, string title, int mode) { return ""; }
        public string getStatusInfo() { return ""; }
        public void initializeAccessSchema() { }
        public string getExtendedProperty(csiObject csiObj, string propertyName, string parameters) { return ""; }
        public void initWizardData(Object data) { }
        public void applyWizardData(Object data) { }
        public void setDefault(csiObject csiObj) { }
        public Object getCalc(int index) { return null; }
        public int[] getDataTypesExplore() { return new int[0]; }
        public void updateCommands(csiObject csiObj, ref Dictionary<string, csiActionCommand> commands) { }
        public string getObjectName() { return "edsApp"; }
        public override string ToString() { return getObjectName(); }
    }
}
