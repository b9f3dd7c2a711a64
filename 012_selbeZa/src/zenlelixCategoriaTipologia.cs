/*
 * Models a typology category with a Descrizione, a free-text Rischi field and an Elemento naming
 * the kind of element the typology applies to. The allowed Elemento values are the keys of the
 * shared csiTipologia.elementi dictionary. The nested converter offers those keys as a closed
 * drop-down in a property grid, and setDefault picks the first of them for new objects. add
 * creates, defaults and registers a new object, with the caller's Descrizione and Elemento
 * replacing the defaulted values; getCheck validates Descrizione.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using ds = DocumentFormat.OpenXml.Drawing.Spreadsheet;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCategoriaTipologia : csiObject
    {
        
        #region Set default
        /// <summary>
        /// Defaults are first copied from the template object the component returns for this type.
        /// Elemento is then replaced by the first key enumerated from csiTipologia.elementi.
        /// </summary>
        public override void setDefault()
        {
            // Order matters: base defaults come first, then the template object's Descrizione and
            // Elemento through copyFrom, and only then the first elementi key. The key therefore
            // wins over the template's Elemento whenever the dictionary has entries. With a null
            // or empty dictionary, the template value stays.
            base.setDefault();
            copyFrom(component.getObject(csiType()));

            if ( csiTipologia.elementi != null && csiTipologia.elementi.Keys.Count > 0 ) {
                foreach (string key in csiTipologia.elementi.Keys) {
                    Elemento = key;
                    break;
                }
            }
  
        }
        #endregion
        
        #region Properties
            
        //--------------- PROPERTIES --------------------------
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value ); }
		}

        [DisplayName("Applicabile a")]
        [Description("Definisce il tipo di elemento a cui è applicabile la tipologia")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Elemento
        {
            // The read passes the placeholder "(non assegnato)" to getCheckString together with
            // the key; that placeholder is not one of the csiTipologia.elementi keys.
            get { return getCheckString("Elemento", "(non assegnato)"); }
            set { setVar("Elemento", value); }
        }
        /// <summary>
        /// Returning true from both GetStandardValuesSupported and GetStandardValuesExclusive makes
        /// a property grid show the property as a drop-down limited to the returned values, instead
        /// of free text.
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
                // Only Elemento gets a list. Its keys are read from csiTipologia.elementi on each
                // call, so changes to that dictionary appear the next time the list opens. Any
                // other property name returns null, meaning no standard values.
                if (context.PropertyDescriptor.Name.Equals("Elemento")) 
                    return new TypeConverter.StandardValuesCollection(csiTipologia.elementi.Keys);
                else
                    return null;  
            }
        }           
        [Description("Rischi")]
        public string Rischi
        {
            get { return getVarS("Rischi"); }
            set { setVar("Rischi", value); }
        }
        #endregion
        #region CAD calls
        #endregion
        #region Constructors
        public csiCategoriaTipologia(csiComponent component) : base(component, 0)
        {
        }
        public csiCategoriaTipologia(csiComponent component, int index) : base(component, index)
        {
        }
        #endregion
        
        #region System methods

        //-------------- DISPLAY THE OBJECT  ------------------
        public override int csiType()
		{
			return (int) CSI_OBJTYPE.CATEGORIA_TIPOLOGIA;
		}
		public override string objectName()
		{
			return "CategoriaTipologia";
		}

		public override string objectListName()
		{
			return "Categorie Tipologia";
        }
        public override string getPropKeyName()
        {
            return "Descrizione";
        }
        public override int getIcon(int mode)
        {
            return (int)CFG_ICONID.CATEGORIA;
        }
        //-------------- INSERIMENTO NUOVO  ------------------
        public static csiCategoriaTipologia add(csiComponent component, string Descrizione, string Elemento)
        {
            // Each call creates a new object without looking up existing ones. Descrizione and
            // Elemento are assigned after setDefault, so the caller's values replace the template
            // and first-key defaults. addNewObject comes last, so the object is registered fully
            // populated.
            csiCategoriaTipologia o = new csiCategoriaTipologia(component);
            o.createDataRow();          // create new datarow
            o.setDefault();             // set the default values
            o.Descrizione = Descrizione;
            o.Elemento = Elemento;
            component.addNewObject(o);           // set the changes
            return o;
        }
        //-------------- COPIA PARAMETRI  ------------------
        public override void copyFrom(csiObject csiObj)
        {
            // Only Descrizione and Elemento are copied; Rischi keeps its current value.
            csiCategoriaTipologia o = (csiCategoriaTipologia) csiObj;
            Descrizione = o.Descrizione;
            Elemento = o.Elemento;
        }

        //-------------- CONTROLLO DI INTEGRITA'  -------------
        public override csiCheck getCheck(checkMode mode)
        {
            // The rules match the other categories: a duplicate check by Descrizione on insert
            // only, then a non-empty check in every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
                return csiCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue() ;
        }

        public override string ToString()
        {
            return Descrizione;
        }

        #endregion



    }
}
