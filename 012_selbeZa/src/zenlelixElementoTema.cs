/*
 * Models one rule of a display theme: an Elemento type to act on, a Filtro text, and an
 * Operazione. The operation changes colour, hides, or maps a chosen Proprieta onto a colour range
 * from ColoreIniziale to ColoreFinale. The drop-down choices live in static arrays shared by every
 * instance. init fills the element list from component.checkElementiTema, and onChangeElemento
 * replaces the property list with the selected element's theme properties when Operazione is
 * "Mappa colore". getHideProperties trims the property grid to the fields the chosen operation
 * uses. Two list commands switch the theme on or off through the static cadview, and the table for
 * this type can be written to and read from XML .tema files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using ds = DocumentFormat.OpenXml.Drawing.Spreadsheet;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiElementoTema : csiObject
    {
        #region Set default
        public override void setDefault()
        {
            // Base defaults are applied, then every field is copied from the component's object
            // for this type, so a new rule starts as a copy of that template.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        #endregion
        #region init

        public override void init()
        {
            // The shared element list is refreshed before onChangeElemento, so the Elemento
            // drop-down and its fallback reflect the component's current elements.
            base.init();
            _ListofElementiTema = component.checkElementiTema();
            onChangeElemento();
        }
        #endregion
        #region Properties
        /// <summary>
        /// These arrays are static, so a new array assigned in init or onChangeElemento changes the
        /// choices and getter fallbacks for every csiElementoTema at once. Index 0 of each array is
        /// the fallback used by the matching getter.
        /// </summary>
        public static string[] _ListofTipoOperazione = new string[] { "Cambia colore", "Nascondi", "Mappa colore" };
        public static string[] _ListofProprieta = new string[] { "(non assegnato)", "ID"};
        public static string[] _ListofElementiTema = new string[] { "(non assegnato)" };

        [DisplayName("Applicato a")]
        [Description("Definisce il tipo di elemento a cui è applicabile lo stile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Elemento
        {
            // The read falls back to the first entry of the current element list, which is "(non
            // assegnato)" until init replaces the array.
            get { return getCheckString("Elemento", _ListofElementiTema[0]); }
            set { setVar("Elemento", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Criterio di filtro degli elementi")]
        [Category("A) Generale")]
        public string Filtro
        {
            get { return getVarS("Filtro"); }
            set { setVar("Filtro", value); }
        }

        /// <summary>
        /// Operazione drives getHideProperties, so its value decides which of the colour and
        /// property fields the grid shows.
        /// </summary>
        [Description("Definisce il tipo di operazione di stile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Operazione
        {
            get { return getCheckString("Operazione", _ListofTipoOperazione[0]); }
            set { setVar("Operazione", value); }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore")]
        [Category("A) Generale")]
        [DefaultValue(typeof(csiColor),"0 0 0")]
        [Description("Colore")]
        public csiColor Colore
        {
            // Colours are stored as the string form of csiColor and parsed again on every
            // read.
            get { return new csiColor(getVarS("Colore")); }
            set { setVar("Colore", value.ToString()); }
        }
       
        [DisplayName("Proprietà")]
        [Description("Proprietà da evidenziare nella mappa colore")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Proprieta
        {
            // The read falls back to the first entry of the current property list; after
            // onChangeElemento swaps the list, that entry comes from the element's
            // getTemaProperties.
            get { return getCheckString("Proprieta", _ListofProprieta[0]); }
            set { setVar("Proprieta", value); }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Da colore")]
        [Category("A) Generale")]
        [DefaultValue(typeof(csiColor), "0 0 0")]
        [Description("Colore iniziale dell'intervallo")]
        public csiColor ColoreIniziale
        {
            // ColoreIniziale and ColoreFinale use the same string round-trip as Colore, and are
            // shown only when Operazione is "Mappa colore".
            get { return new csiColor(getVarS("ColoreIniziale")); }
            set { setVar("ColoreIniziale", value.ToString()); }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("A colore")]
        [Category("A) Generale")]
        [DefaultValue(typeof(csiColor), "0 0 0")]
        [Description("Colore finale dell'intervallo")]
        public csiColor ColoreFinale
        {
            get { return new csiColor(getVarS("ColoreFinale")); }
            set { setVar("ColoreFinale", value.ToString()); }
        }


        /// <summary>
        /// Exclusive standard values make the grid offer only the listed strings. The property name
        /// selects which static array is used, and the array is read when the list opens, so it
        /// reflects the latest replacement.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new TypeConverter.StandardValuesCollection(csiElementoTema._ListofElementiTema);
                else if (context.PropertyDescriptor.Name.Equals("Operazione"))
                    return new TypeConverter.StandardValuesCollection(csiElementoTema._ListofTipoOperazione);
                else if (context.PropertyDescriptor.Name.Equals("Proprieta"))
                    return new TypeConverter.StandardValuesCollection(csiElementoTema._ListofProprieta);
                else
                    return null;
            }
        }
        #endregion
        #region CAD calls

        // CAD view used to activate or deactivate the theme
        public static IEdsCADView cadview = null;
        #endregion
        #region Constructors
        public csiElementoTema(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Only this constructor runs init; objects built with the single-argument form, as in add,
        /// do not refresh the shared lists on construction.
        /// </summary>
        public csiElementoTema(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        #endregion

        #region System methods

        //-------------- TO STRING  ------------------
        public override string ToString()
        {
            // Every rule is displayed by the type name "ElementoTema", not by any of its fields.
            return objectName();
        }

        //-------------- DISPLAY THE OBJECT  ------------------
        public override int csiType()
		{
			return (int) CSI_OBJTYPE.ELEMENTO_TEMA;
		}

		public override string objectName()
		{
			return "ElementoTema";
		}

		public override string objectListName()
		{
			return "Tema";
        }
        public override int getIcon(int mode)
        {
            return (int)CFG_ICONID.ZOOM;
        }
        public override bool isLogicPos()
        {
            return true;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // No validation is done: every rule passes in every mode, so duplicates and unassigned
            // elements are accepted.
            return csiCheck.getTrue();
        }
        //-------------- NASCONDI PARAMETRI IN BASE AL TIPO DI STILE  ------------------
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            // With "Cambia colore" the grid hides Proprieta and both range colours, leaving Colore
            // visible. With "Mappa colore" only Colore is hidden. A value outside the three names
            // hides nothing.
            if (Operazione.Equals("Nascondi"))
                list.AddRange(new string[] { "Colore","Proprieta", "ColoreIniziale", "ColoreFinale" });
            else if (Operazione.Equals("Cambia colore"))
                list.AddRange(new string[] { "Proprieta", "ColoreIniziale", "ColoreFinale" });
            else if (Operazione.Equals("Mappa colore"))
                list.AddRange(new string[] { "Colore" });
            return list.ToArray();
        }

        //-------------- COPIA PARAMETRI  ------------------
        public override void copyFrom(csiObject csiObj)
        {
            // The cast requires csiObj to be a csiElementoTema; all seven fields are copied, with
            // colours going through their string form.
            csiElementoTema o = (csiElementoTema)csiObj;
            Elemento = o.Elemento;
            Filtro = o.Filtro;
            Operazione = o.Operazione;
            Colore = o.Colore;
            Proprieta = o.Proprieta;
            ColoreIniziale = o.ColoreIniziale;
            ColoreFinale = o.ColoreFinale;
        }

    
        //-------------- INSERIMENTO NUOVO  ------------------
        public static csiElementoTema add(csiComponent component, string Elemento)
        {
            // The rule is built with the constructor that skips init, and the Elemento set after
            // setDefault replaces the template's value.
            csiElementoTema o = new csiElementoTema(component);
            o.createDataRow();          // create new datarow
            o.setDefault();             // set the default values
            o.Elemento = Elemento;
            component.addNewObject(o);           // set the changes
            return o;
        }

        //-------------- RIPORTA IL TIPO NUMERICO DELL'ELEMENTO ------------------
        public int getTypeElemento()
        {
            int ret = 0;
            // "Profilo" maps directly to L_PROFILE. Any other name is looked up as an object that
            // must be a csiProduct. A null or empty name, an unknown name, or any exception such
            // as a failed cast returns 0.
            if ( Elemento != null && ! Elemento.Equals("")) {
                if (Elemento.Equals("Profilo"))
                    return (int)CSI_OBJTYPE.L_PROFILE;
                try {
                    csiProduct p = (csiProduct )component.getCsiObjectByName(Elemento);
                    if (p == null)
                        return ret;
                    ret = p.csiType();
                }
                catch { }
            }
            return ret;
        }
        public void onChangeElemento()
        {
            // The shared property list is replaced only for "Mappa colore"; if no object matches
            // Elemento, the previous list is kept.
            if (Operazione.Equals("Mappa colore"))
            {
                csiObject o = component.getCsiObjectByName(Elemento);
                if ( o != null)
                    _ListofProprieta = o.getTemaProperties();
            }
        }
        //-------------- ESECUZIONE DEI COMANDI  -------------
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // dic.Count + 1 is read before each Add, so "Attiva" gets cmd 1 and "Disattiva" gets
            // cmd 2.
            Dictionary<string, csiActionCommand> dic = new Dictionary<string, csiActionCommand>();
            csiActionCommand action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = dic.Count + 1;
            action.bDataListView = true;
            action.icon = 1283;                 // different icon
            action.title = "Attiva";             // different title
            action.bListAction = true;
            action.bNoObjAction = true;
            dic.Add(action.title, action);
            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = dic.Count + 1;
            action.bDataListView = true;
            action.icon = 1284;                 // different icon
            action.title = "Disattiva";             // different title
            action.bListAction = true;
            action.bNoObjAction = true;
            dic.Add(action.title, action);
            return dic;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String key = component.getCommandKey(getCommands(), action);
            // PROPERTY_CHANGED is handled before the command keys and always returns true. param3
            // holds the changed property's name, and only an Elemento change refreshes the
            // property list.
            if (action == (int)menuCommand.PROPERTY_CHANGED)
            {
                if ( param3.Equals("Elemento"))
                    onChangeElemento();
                return true; 
            }
            if (key.Equals("Attiva"))
            {
                // With no cadview assigned, the command still returns true but does nothing.
                if (cadview != null)
                    cadview.activateTheme(true);
                return true;
            }
            else if (key.Equals("Disattiva"))
            {
                if (cadview != null)
                    cadview.activateTheme(false);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        //------------------------- EXPORT FILE ---------------------------
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "File tema|*.tema";
        }
        public override bool saveExternalData(string filename, string filter)
        {
            // The DataSet is renamed "TemaDataSet" only for the write and then renamed back. The
            // exported XML's root element carries that name while the live dataset keeps its own.
            DataSet ds = component.getDataSet(csiType());
            DataTable dt = component.getDataTable(csiType());
            if (!Object.Equals(dt, null))
            {
                string tableName = ds.DataSetName;
                ds.DataSetName = "TemaDataSet";
                dt.WriteXml(filename);
                ds.DataSetName = tableName;
            }
            // Returns true even when no table exists for this type and nothing was written.
            return true;
        }

        //-------------- ESTERNAL DATA --------------
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "File tema|*.tema";
        }
        public override bool loadExternalData(string filename)
        {
            DataSet ds = component.getDataSet(csiType());
            DataTable dt = component.getDataTable(csiType());
            if (!Object.Equals(dt, null))
            {
                // The copy is taken before clearing so that a failed ReadXml can restore the
                // previous rows, after which the exception is rethrown to the caller.
                DataTable backup = dt.Copy();
                dt.Clear();
                try
                {
                    // The table was cleared first, so a successful read replaces the earlier
                    // contents rather than appending to them.
                    dt.ReadXml(filename);
                }
                catch
                {
                    dt.Clear();
                    dt.Merge(backup);
                    throw;
                }
            }
            return true;
        }

        #endregion

    }

}
