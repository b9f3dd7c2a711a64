using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// A type category: Descrizione is both its property key and its display text.
    /// </summary>
    public class zenlelixCategoriaTipo : zenlelixObject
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
        public zenlelixCategoriaTipo(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixCategoriaTipo(zenlelixComponent component, int index) : base(component, index)
        {
        }
        #endregion
        #region System methods

        //-------------- DISPLAY THE OBJECT  ------------------
        public override int zenlelixType()
		{
			return (int) ZENLELIX_OBJTYPE.CATEGORIA_TIPO;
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
        public static zenlelixCategoriaTipo add(zenlelixComponent component, string Descrizione)
        {
            // The row is created before defaults are applied, and the given description is set
            // after them so it overrides any copied default; only then is the object registered
            // with the component.
            zenlelixCategoriaTipo o = new zenlelixCategoriaTipo(component);
            o.createDataRow();          // create new datarow
            o.setDefault();             // set the default values
            o.Descrizione = Descrizione;
            component.addNewObject(o);           // set the changes
            return o;
        }
        //-------------- COPIA PARAMETRI  ------------------
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // Any other object type throws InvalidCastException here.
            zenlelixCategoriaTipo o = (zenlelixCategoriaTipo) zenlelixObj;
            Descrizione = o.Descrizione;
        }

        //-------------- CONTROLLO DI INTEGRITA'  -------------
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // On insert, the description must not already exist. In every mode it must be
            // non-empty.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals("")) return zenlelixCheck.getFalse("Descrizione non assegnata");
            return zenlelixCheck.getTrue() ;
        }

        public override string ToString()
        {
            return Descrizione;
        }
        #endregion
    }
}
