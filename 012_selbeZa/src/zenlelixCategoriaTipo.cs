/*
 * Models a type category with a single Descrizione field stored through getVarS and setVar, which
 * also serves as property key and display text. add always creates and registers a new object in
 * the order createDataRow, setDefault, assign, addNewObject. Duplicate detection is left to
 * getCheck, which rejects an insert whose Descrizione already occurs for this type, and any empty
 * Descrizione.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCategoriaTipo : csiObject
    {
        
        #region Properties
            
        //--------------- PROPERTIES --------------------------
        [Description("Descrizione")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value ); }
        }
        #endregion
        #region CAD calls
        #endregion
        #region Constructors
        public csiCategoriaTipo(csiComponent component) : base(component, 0)
        {
        }
        public csiCategoriaTipo(csiComponent component, int index) : base(component, index)
        {
        }
        #endregion
        #region System methods

        //-------------- DISPLAY THE OBJECT  ------------------
        public override int csiType()
		{
			return (int) CSI_OBJTYPE.CATEGORIA_TIPO;
		}
		public override string objectName()
		{
			return "CategoriaTipo";
		}

		public override string objectListName()
		{
			return "Categorie Tipo";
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
        public static csiCategoriaTipo add(csiComponent component, string Descrizione)
        {
            // No lookup happens first, so every call creates a new object; a repeated Descrizione
            // is caught only when getCheck runs in insert mode.
            csiCategoriaTipo o = new csiCategoriaTipo(component);
            o.createDataRow();          // create new datarow
            o.setDefault();             // set the default values
            o.Descrizione = Descrizione;
            component.addNewObject(o);           // set the changes
            return o;
        }
        //-------------- COPIA PARAMETRI  ------------------
        public override void copyFrom(csiObject csiObj)
        {
            // The cast requires csiObj to be a csiCategoriaTipo.
            csiCategoriaTipo o = (csiCategoriaTipo) csiObj;
            Descrizione = o.Descrizione;
        }

        //-------------- CONTROLLO DI INTEGRITA'  -------------
        public override csiCheck getCheck(checkMode mode)
        {
            // On insert the duplicate count is checked before emptiness, so an empty description
            // is reported as already existing if another empty one is stored.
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
