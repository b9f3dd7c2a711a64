// Bill of quantities: an item (article, unit, price) and its measurement rows; a row's quantity is the product of its factors.
using System.ComponentModel;

namespace selbeZa
{
    public partial class csiVoceComputo
    {
        public const int OT_VOCECOMPUTO = 7101;

        public override string objectName() { return "VoceComputo"; }
        public override int csiType() { return OT_VOCECOMPUTO; }

        [Description("Articolo"), Category("A) Generale")]
        public string Articolo { get { return getVarS("Articolo"); } set { setVar("Articolo", value); } }
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [Description("Unità di misura"), Category("A) Generale")]
        public string UnMisura { get { return getVarS("UnMisura"); } set { setVar("UnMisura", value); } }
        [Description("Prezzo unitario"), Category("A) Generale")]
        public double Prezzo { get { return getVarD("Prezzo"); } set { setVar("Prezzo", value); } }
        [Description("Importo"), Category("A) Generale")]
        public double Importo { get { return System.Math.Round(calcQta() * Prezzo, 2); } }

        /// <summary>The measurement rows of this item (rows linked to it).</summary>
        public csiObject[] getMisurazioni()
        {
            return component.getObjects(csiRigoComputo.OT_RIGOCOMPUTO, "Link", getLinkName());
        }

        public double calcQta()
        {
            double q = 0;
            foreach (csiObject o in getMisurazioni()) q += ((csiRigoComputo)o).getQta();
            return q;
        }
    }

    public partial class csiRigoComputo
    {
        public const int OT_RIGOCOMPUTO = 7102;

        public override string objectName() { return "RigoComputo"; }
        public override int csiType() { return OT_RIGOCOMPUTO; }

        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [Description("Parti uguali"), Category("A) Generale")]
        public double NPS { get { return getVarD("NPS"); } set { setVar("NPS", value); } }
        [Description("Lunghezza"), Category("A) Generale")]
        public double Lung { get { return getVarD("Lung"); } set { setVar("Lung", value); } }
        [Description("Larghezza"), Category("A) Generale")]
        public double Larg { get { return getVarD("Larg"); } set { setVar("Larg", value); } }
        [Description("Altezza/peso"), Category("A) Generale")]
        public double Alt { get { return getVarD("Alt"); } set { setVar("Alt", value); } }

        /// <summary>Product of the factors given (a blank factor, 0, counts as 1); 0 when none is given.</summary>
        public double getQta()
        {
            double q = 1; bool any = false;
            foreach (double f in new[] { NPS, Lung, Larg, Alt })
                if (f != 0) { q *= f; any = true; }
            return any ? q : 0;
        }
    }
}
