/*
 * Models a price-list category whose only stored field is Descrizione, read and written through
 * getVarS and setVar. Descrizione is also the property key, the display text and the lookup key.
 * add and check both ask the component for an existing object of this type with that Descrizione,
 * and create and register one only when none is found. getCheck refuses an insert whose
 * Descrizione is already counted for this type, and any object whose Descrizione is empty.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCategoriaElencoPrezzi : csiObject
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
        /// <summary>
        /// Index 0 is passed to the base when no index is given; add and check use this form for
        /// objects they are about to create.
        /// </summary>
        public csiCategoriaElencoPrezzi(csiComponent component) : base(component, 0)
        {
        }
        public csiCategoriaElencoPrezzi(csiComponent component, int index) : base(component, index)
        {
        }
        public csiCategoriaElencoPrezzi(csiComponent component, int index, bool bInit) : base(component, index)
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
        public override int csiType()
        {
            return (int)CSI_OBJTYPE.CATEGORIA_ELENCO_PREZZI;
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
        public override void copyFrom(csiObject csiObj)
        {
            // The cast requires csiObj to be a csiCategoriaElencoPrezzi; any other csiObject
            // subtype throws InvalidCastException.
            var obj = (csiCategoriaElencoPrezzi)csiObj;
            Descrizione = obj.Descrizione;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate test runs only for inserts and comes before the empty test. So on
            // insert an empty Descrizione is reported as "già esistente" when a stored row already
            // has an empty Descrizione, and as "non assegnata" otherwise. Other modes go straight
            // to the empty test.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
                return csiCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue();
        }
        public override string ToString()
        {
            return Descrizione;
        }

        #endregion


        #region INSERT
        //-------------- INSERIMENTO NUOVO  ------------------
        public static csiCategoriaElencoPrezzi add(csiComponent component, string Descrizione)
        {
            // Get-or-create: an existing object with the same Descrizione is returned unchanged,
            // so calling add twice with one value yields a single object.
            csiCategoriaElencoPrezzi obj = (csiCategoriaElencoPrezzi)component.getObject(
                (int)CSI_OBJTYPE.CATEGORIA_ELENCO_PREZZI, "Descrizione", Descrizione);
            if (Object.Equals(obj, null))
            {
                obj = new csiCategoriaElencoPrezzi(component);
                // The data row must exist before setDefault and the setters write into it;
                // Descrizione is assigned after setDefault so the caller's value replaces any
                // default.
                obj.createDataRow();          // create new datarow
                obj.setDefault();             // set the default values
                obj.Descrizione = Descrizione;
                component.addNewObject(obj);           // set the changes
            }
            return obj;
        }
        public static void check(csiComponent component, string Descrizione)
        {
            // Same lookup-and-create as add, for callers that only need the category to exist and
            // do not use the object.
            csiCategoriaElencoPrezzi obj = (csiCategoriaElencoPrezzi)component.getObject(
                (int)CSI_OBJTYPE.CATEGORIA_ELENCO_PREZZI, "Descrizione", Descrizione);
            if (Object.Equals(obj, null))
            {
                obj = new csiCategoriaElencoPrezzi(component);
                obj.createDataRow();          // create new datarow
                obj.setDefault();             // set the default values
                obj.Descrizione = Descrizione;
                component.addNewObject(obj);           // set the changes
            }
        }

        #endregion
    }
}
