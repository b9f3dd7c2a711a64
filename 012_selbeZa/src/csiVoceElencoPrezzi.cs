// Price-list items and bill-of-quantities categories, as the standard bill of quantities (csiBuildMod) makes them.
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// A price-list item (type 101), identified by its name (the article code), with its category, unit and price.
    /// </summary>
    public class csiVoceElencoPrezzi : csiObject
    {
        public const int OT_VOCEELENCOPREZZI = 101;

        public csiVoceElencoPrezzi(csiComponent component) : base(component, 0) { }
        public csiVoceElencoPrezzi(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "VoceElencoPrezzi"; }
        public override string objectListName() { return "Elenco Prezzi"; }
        public override int csiType() { return OT_VOCEELENCOPREZZI; }
        public override string getPropKeyName() { return "Nome"; }

        [Description("Codice della voce"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        /// <summary>The article code: the item's name.</summary>
        [Browsable(false)]
        public string Articolo { get { return Nome; } set { Nome = value; } }
        [Description("Categoria dell'elenco prezzi"), Category("A) Generale")]
        public string Categoria { get { return getVarS("Categoria"); } set { setVar("Categoria", value); } }
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [Description("Unità di misura"), Category("A) Generale")]
        public string UnMisura { get { return getVarS("UnMisura"); } set { setVar("UnMisura", value); } }
        [Description("Prezzo unitario"), Category("A) Generale")]
        public double Prezzo { get { return getVarD("Prezzo"); } set { setVar("Prezzo", value); } }

        /// <summary>Adds the item; an item of the same name is returned as it is.</summary>
        public static csiVoceElencoPrezzi add(csiComponent component, string Nome, string Categoria, string Descrizione, string UnMisura, double Prezzo)
        {
            csiVoceElencoPrezzi obj = component.getObject(OT_VOCEELENCOPREZZI, "Nome", Nome) as csiVoceElencoPrezzi;
            if (Object.Equals(obj, null))
            {
                obj = new csiVoceElencoPrezzi(component);
                obj.createDataRow();
                obj.setDefault();
                obj.Nome = Nome;
                obj.Categoria = Categoria;
                obj.Descrizione = Descrizione;
                obj.UnMisura = UnMisura;
                obj.Prezzo = Prezzo;
                component.addNewObject(obj);
            }
            return obj;
        }
    }

    /// <summary>
    /// A category of the bill of quantities, identified by its description.
    /// </summary>
    public class csiCategoriaComputo : csiObject
    {
        public const int OT_CATEGORIACOMPUTO = 7126;

        public csiCategoriaComputo(csiComponent component) : base(component, 0) { }
        public csiCategoriaComputo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CategoriaComputo"; }
        public override string objectListName() { return "Categorie Computo"; }
        public override int csiType() { return OT_CATEGORIACOMPUTO; }
        public override string getPropKeyName() { return "Descrizione"; }

        [Description("Descrizione")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

        /// <summary>Adds the category; one with the same description is returned as it is.</summary>
        public static csiCategoriaComputo add(csiComponent component, string Descrizione)
        {
            csiCategoriaComputo obj = component.getObject(OT_CATEGORIACOMPUTO, "Descrizione", Descrizione) as csiCategoriaComputo;
            if (Object.Equals(obj, null))
            {
                obj = new csiCategoriaComputo(component);
                obj.createDataRow();
                obj.setDefault();
                obj.Descrizione = Descrizione;
                component.addNewObject(obj);
            }
            return obj;
        }
    }
}
