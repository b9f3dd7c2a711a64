/*
 * Represents one node's simulation results as a csiObject whose values live in a data row read and
 * written through getVar and setVar. The static add builds a row, applies defaults, writes the
 * name, type, time and three result values, then registers the object with its component. The
 * command, column-list and chart overrides expose these fields to the views. Chart requests are
 * answered by finding the type-1001 object with the same Nome and asking the component for the
 * series of one result field.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using System.Net.Http;
using System.Net.Http.Headers;
using Google.Maps;
using Google.Maps.Geocoding;
using Google.Maps.StaticMaps;
using Newtonsoft.Json;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using System.Net.NetworkInformation;


namespace selbeZa
{
    public class csiRDNodoSimul : csiObject
    {
        /// <summary>
        /// Category labels that group the properties below into a general section and a results
        /// section.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catRisultati = "R) Risultati";

        /// <summary>
        /// Unlike the other two constructors, this one never calls init; add relies on it and
        /// prepares the object with createDataRow and setDefault instead.
        /// </summary>
        public csiRDNodoSimul(csiComponent component) : base(component)
        {
        }

        public csiRDNodoSimul(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing bInit false builds the object without running init, the same as the
        /// single-argument form but with an index.
        /// </summary>
        public csiRDNodoSimul(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "RDNodoSimul"; }
        public override string objectListName() { return "Nodi"; }
        public override int csiType() { return 1005; }
        public override int getIcon(int mode) { return 15; }

        /// <summary>
        /// Joins type and name with a dot, so Tipo "A" and Nome "N1" give "A.N1".
        /// </summary>
        public override string getTooltip(csiDrawMode mode) {
            string tooltip = Tipo + "." + Nome;
            return tooltip;
        }

        public override string[] getHideProperties()
        {
            // Copies the base list unchanged, so this class hides exactly what its base hides.
            List<string> hide = new List<string>(base.getHideProperties());
            return hide.ToArray();
        }

        /// <summary>
        /// Reports every node as valid, whatever check mode is asked for.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Only Nome, Tipo, Tempo and the level, head and volume results are written here; the
        /// lateral inflow, total inflow and overflow fields are left as setDefault set them.
        /// </summary>
        public static csiRDNodoSimul add(csiComponent component, string Nome, string tipo, string tempo, double livello, double carico, double volume)
        {
            csiRDNodoSimul obj = new csiRDNodoSimul(component);
            // The row must exist before setDefault and setVar can store values in it.
            obj.createDataRow();
            obj.setDefault();
            obj.setVar("Nome", Nome);
            obj.setVar("Tipo", tipo);
            obj.setVar("Tempo", tempo);
            obj.setVar("ResLivello", livello);
            obj.setVar("ResCarico", carico);
            obj.setVar("ResVolume", volume);
            // Registering comes last so the component receives an object whose fields are already
            // filled.
            component.addNewObject(obj);
            return obj;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ac = base.getCommands();
            // A null result from the base starts an empty dictionary, so the three commands below
            // can still be added.
            if (ac == null) ac = new Dictionary<string, csiActionCommand>();
            csiActionCommand cac;
            cac = new csiActionCommand(component, this);
            cac.cmd = 6;
            cac.ot_type = csiType();
            cac.objID = ID;
            cac.title = "Proprietà";
            cac.icon = 14;
            cac.bCADView = true;
            cac.bDataListView = true;
            // Commands are keyed by title; Dictionary.Add throws if the base already supplied an
            // entry with the same title.
            ac.Add(cac.title, cac);
            // This command carries a separate CAD command code and a hint draw mode in addition to
            // its main code.
            cac = new csiActionCommand(component, this);
            cac.cmd = 17;
            cac.cmd_cad = 6;
            cac.ot_type = csiType();
            cac.objID = ID;
            cac.title = "Aggiorna";
            cac.icon = 1087;
            cac.bCADView = true;
            cac.bDataEditView = true;
            cac.drawmode = csiDrawMode.DRAW_HINT;
            ac.Add(cac.title, cac);
            cac = new csiActionCommand(component, this);
            cac.cmd = 12;
            cac.ot_type = csiType();
            cac.objID = ID;
            cac.title = "Grafico";
            cac.icon = 250;
            cac.bDataEditView = true;
            cac.bCADView = true;
            cac.bDataListView = true;
            cac.bGISView = true;
            ac.Add(cac.title, cac);
            return ac;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            switch (ac.cmd)
            {
                // For command 1 in mode 0 the column list is set to the name, time and type fields
                // followed by all six result fields; other commands and modes pass through
                // untouched.
                case 1:
                    if (ac.mode == 0)
                        ac.columns = "Nome;Tempo;Tipo;ResLivello;ResCarico;ResVolume;ResAfflussoLat;ResAfflussoTot;ResOverflow";
                    break;
            }
            return ac;
        }

        [Description("Nome"), Category(catGenerale), Position(1, 1, 1), Json(true)]
        public string Nome { get { return getVarS("Nome"); } }
        [Description("Tipo"), Category(catGenerale)]
        public string Tipo { get { return getVarS("Tipo"); } }
        [Description("Tempo"), Category(catGenerale)]
        public string Tempo { get { return getVarS("Tempo"); } }

        [SdM(uSdM.m, uSdM.ft), DisplayName("Livello"), Description("Livello massimo"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ResLivello { get { return getVarD("ResLivello"); } }

        [SdM(uSdM.m, uSdM.ft), DisplayName("Carico"), Description("Carico massimo"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ResCarico { get { return getVarD("ResCarico"); } }

        [SdM(uSdM.mc, uSdM.mc), DisplayName("Volume"), Description("Volume massimo"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ResVolume { get { return getVarD("ResVolume"); } }

        /// <summary>
        /// Lateral inflow, total inflow and overflow are read from the row but are not among the
        /// values add writes.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Afflusso laterale"), Description("Afflusso laterale"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ResAfflussoLat { get { return getVarD("ResAfflussoLat"); } }

        [SdM(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Afflusso totale"), Description("Afflusso totale"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ResAfflussoTot { get { return getVarD("ResAfflussoTot"); } }

        [SdM(uSdM.litri_sec, uSdM.litri_sec), DisplayName("Overflow"), Description("Overflow"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ResOverflow { get { return getVarD("ResOverflow"); } }

        /// <summary>
        /// These six labels follow the same order as chart modes 1 to 6 in getChartData, so
        /// "Livello" pairs with mode 1 and "Overflow" with mode 6.
        /// </summary>
        public override string[] getChartList()
        {
            string[] list = { "Livello", "Carico", "Volume", "Afflusso laterale", "Afflusso totale", "Overflow" };
            return list;
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData cdata = null;
            // The chart series belongs to the type-1001 object whose Nome matches this node, not
            // to this result object.
            csiObject obj = component.getObject(1001, "Nome", Nome);
            if (obj != null)
            {
                // Each mode selects one result field name passed to the component, for example
                // mode 3 asks for the "ResVolume" series.
                if (mode.mode == 1) cdata = component.getSimulChartData(mode, obj, "ResLivello");
                else if (mode.mode == 2) cdata = component.getSimulChartData(mode, obj, "ResCarico");
                else if (mode.mode == 3) cdata = component.getSimulChartData(mode, obj, "ResVolume");
                else if (mode.mode == 4) cdata = component.getSimulChartData(mode, obj, "ResAfflussoLat");
                else if (mode.mode == 5) cdata = component.getSimulChartData(mode, obj, "ResAfflussoTot");
                else if (mode.mode == 6) cdata = component.getSimulChartData(mode, obj, "ResOverflow");
            }
            // Stays null when no matching type-1001 object exists or when the mode is outside 1 to
            // 6.
            return cdata;
        }
    }
}
