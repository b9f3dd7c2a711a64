using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// A price-list category identified by its description.
    /// </summary>
    public class zenlelixCategoriaElencoPrezzi : zenlelixObject
    {
        #region Properties

        [Description("Descrizione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }




        #endregion
        #region Constructors
        public zenlelixCategoriaElencoPrezzi(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixCategoriaElencoPrezzi(zenlelixComponent component, int index) : base(component, index)
        {
        }
        public zenlelixCategoriaElencoPrezzi(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
        }

        #endregion
        
        #region System methods

        //-------------- DISPLAY THE OBJECT  ------------------
        public override string objectName()
        {
            return "CategoriaElencoPrezzi";
        }
        public override string objectListName()
        {
            return "Categoria Elenco Prezzi";
        }
        public override int zenlelixType()
        {
            return (int)ZENLELIX_OBJTYPE.CATEGORIA_ELENCO_PREZZI;
        }
        public override string getPropKeyName()
        {
            return "Descrizione";
        }
        public override int getIcon(int mode)
        {
            return (int)CFG_ICONID.CATEGORIA;
        }

        //-------------- CONTROLLO DI INTEGRITA'  -------------
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            var obj = (zenlelixCategoriaElencoPrezzi)zenlelixObj;
            Descrizione = obj.Descrizione;
        }

        /// <summary>
        /// On insert, the description must be unique. In every mode it must be non-empty.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals("")) return zenlelixCheck.getFalse("Descrizione non assegnata");
            return zenlelixCheck.getTrue();
        }
        public override string ToString()
        {
            return Descrizione;
        }

        #endregion


        #region INSERT
        //-------------- INSERIMENTO NUOVO  ------------------
        public static zenlelixCategoriaElencoPrezzi add(zenlelixComponent component, string Descrizione)
        {
            // Get-or-create by description. If a category with that description exists, it is
            // returned unchanged, so repeated calls never add a duplicate.
            zenlelixCategoriaElencoPrezzi obj = (zenlelixCategoriaElencoPrezzi)component.getObject(
                (int)ZENLELIX_OBJTYPE.CATEGORIA_ELENCO_PREZZI, "Descrizione", Descrizione);
            if (Object.Equals(obj, null))
            {
                obj = new zenlelixCategoriaElencoPrezzi(component);
                obj.createDataRow();          // create new datarow
                obj.setDefault();             // set the default values
                obj.Descrizione = Descrizione;
                component.addNewObject(obj);           // set the changes
            }
            return obj;
        }
        /// <summary>
        /// Same get-or-create as add, for callers that only need the category to exist. The object
        /// is not returned.
        /// </summary>
        public static void check(zenlelixComponent component, string Descrizione)
        {
            zenlelixCategoriaElencoPrezzi obj = (zenlelixCategoriaElencoPrezzi)component.getObject(
                (int)ZENLELIX_OBJTYPE.CATEGORIA_ELENCO_PREZZI, "Descrizione", Descrizione);
            if (Object.Equals(obj, null))
            {
                obj = new zenlelixCategoriaElencoPrezzi(component);
                obj.createDataRow();          // create new datarow
                obj.setDefault();             // set the default values
                obj.Descrizione = Descrizione;
                component.addNewObject(obj);           // set the changes
            }
        }

        #endregion
    }
}
