// A sewer collector's design data (catchment, inflow times) and results (the calculation writes Q, V, h and
// Riempimento; the rain table and the sewage checks are kept as given); its outline as text; a sewer manhole's
// function and drop.
using System.ComponentModel;

namespace selbeZa
{
    public partial class csiCollettoreScarico
    {
        [Description("Portata nera [l/s]"), Category("B) Dati")]
        public double Qn { get { return getVarD("Qn"); } set { setVar("Qn", value); } }
        [Description("Area scolante [ha]"), Category("B) Dati")]
        public double Ac { get { return getVarD("Ac"); } set { setVar("Ac", value); } }
        [Description("Coefficiente di afflusso"), Category("B) Dati")]
        public double Phi { get { return getVarD("Phi"); } set { setVar("Phi", value); } }
        [Description("Volume dei piccoli invasi [mc/ha]"), Category("B) Dati")]
        public double Wp { get { return getVarD("Wp"); } set { setVar("Wp", value); } }
        [Description("Tempo di ruscellamento [min]"), Category("B) Dati")]
        public double tr { get { return getVarD("tr"); } set { setVar("tr", value); } }

        public double SumAc { get { return getVarD("SumAc"); } set { setVar("SumAc", value); } }
        public double AvgPhi { get { return getVarD("AvgPhi"); } set { setVar("AvgPhi", value); } }
        public double u { get { return getVarD("u"); } set { setVar("u", value); } }
        public double intensità { get { return getVarD("intensità"); } set { setVar("intensità", value); } }
        public double Qpt { get { return getVarD("Qpt"); } set { setVar("Qpt", value); } }

        /// <summary>Maximum flow [mc/s], as the calculation writes it (Q).</summary>
        public double Qo { get { return getVarD("Q"); } }
        public double V { get { return getVarD("V"); } }
        public double h { get { return getVarD("h"); } }
        /// <summary>Fill [%], as the calculation writes it (Riempimento).</summary>
        public double Gr { get { return getVarD("Riempimento"); } }

        public double Qnt { get { return getVarD("Qnt"); } set { setVar("Qnt", value); } }
        public double Vmin { get { return getVarD("Vmin"); } set { setVar("Vmin", value); } }
        public double Qntp { get { return getVarD("Qntp"); } set { setVar("Qntp", value); } }
        public double hnp { get { return getVarD("hnp"); } set { setVar("hnp", value); } }
        public double Vnp { get { return getVarD("Vnp"); } set { setVar("Vnp", value); } }

        /// <summary>The outline as text "x;y;z;x;y;z..." (what csiRappresentazioneMultiLinea.loadCoords reads back).</summary>
        public string saveCoords(point3D[] coords)
        {
            saveCoords(csiDrawMode.WorldCAD, coords);
            return getVarS("Coordinate");
        }
    }

    public partial class csiPozzetto
    {
        [Description("Funzione del pozzetto"), Category("A) Generali")]
        public string Funzione { get { return getVarS("Funzione"); } set { setVar("Funzione", value); } }
        [Description("Salto [m]"), Category("A) Generali")]
        public double Salto { get { return getVarD("Salto"); } set { setVar("Salto", value); } }

        /// <summary>Registers a new manhole named Nome (the next free "P" name when Nome is already taken or empty).</summary>
        public static csiPozzetto add(csiComponent component, string Nome)
        {
            csiPozzetto p = new csiPozzetto(component);
            p.createDataRow();
            p.setDefault();
            p.Nome = Nome == "" || component.getObject(p.csiType(), "Nome", Nome) != null ? component.getNextName(p.csiType(), "P") : Nome;
            component.addNewObject(p);
            return p;
        }
    }
}
