// Sewer collectors and open channels added from a reach's name and outline; the manholes' shared drawing settings.
using System;
using System.ComponentModel;

namespace selbeZa
{
    public partial class csiCollettoreScarico : csiEMTrasporto
    {
        public csiCollettoreScarico(csiComponent component) : base(component, 0) { }

        public override int csiType() { return 115; }

        /// <summary>Plan length of the outline.</summary>
        public double Lunghezza
        {
            get
            {
                point3D[] c = loadCoords(0);
                double l = 0;
                if (c != null) for (int i = 1; i < c.Length; i++) l += Math.Sqrt(Math.Pow(c[i].x - c[i - 1].x, 2) + Math.Pow(c[i].y - c[i - 1].y, 2));
                return l;
            }
        }

        /// <summary>
        /// Fall from the first to the last vertex over the plan length (0 when the length is nil); setting it moves the
        /// last vertex to the level that gives that fall.
        /// </summary>
        public double pendenza
        {
            get
            {
                point3D[] c = loadCoords(0);
                double l = Lunghezza;
                return c == null || l == 0 ? 0 : (c[0].z - c[c.Length - 1].z) / l;
            }
            set
            {
                point3D[] c = loadCoords(0);
                double l = Lunghezza;
                if (c == null || l == 0) return;
                c[c.Length - 1].z = c[0].z - value * l;
                saveCoords(0, c);
            }
        }

        public static csiCollettoreScarico add(csiComponent component, string Nome, point3D[] coords)
        {
            return (csiCollettoreScarico)csiEMTrasporto.add(component, new csiCollettoreScarico(component), Nome, coords);
        }

        // A sewer collector's design data (catchment, inflow times) and results (the calculation writes Q, V, h and
        // Riempimento; the rain table and the sewage checks are kept as given); its outline as text; a sewer manhole's
        // function and drop.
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

        // A sewer collector and a manhole as the sewer network's component builds them by type and index.
        public csiCollettoreScarico(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CollettoreScarico"; }
    }

    public partial class csiCanale : csiEMTrasporto
    {
        public csiCanale(csiComponent component) : base(component, 0) { }

        public override int csiType() { return 127; }

        public static csiCanale add(csiComponent component, string Nome, point3D[] coords)
        {
            return (csiCanale)csiEMTrasporto.add(component, new csiCanale(component), Nome, coords);
        }
    }

    public partial class csiEMTrasporto
    {
        /// <summary>Registers el with the outline coords, named Nome unless an element of its type already is.</summary>
        internal static csiEMTrasporto add(csiComponent component, csiEMTrasporto el, string Nome, point3D[] coords)
        {
            el.createDataRow();
            el.setDefault();
            if (component.getObject(el.csiType(), "Nome", Nome) == null) el.Nome = Nome;
            el.saveCoords(0, coords);
            component.addNewObject(el);
            return el;
        }
    }

    /// <summary>A manhole (type 116) of a sewer network, at its X, Y with ground level Z.</summary>
    public partial class csiPozzetto : csiElement
    {
        public csiPozzetto(csiComponent component) : base(component, 0) { }

        public csiPozzetto(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Pozzetto"; }

        public override int csiType() { return 116; }

        /// <summary>Registers a new manhole at (x, y, z), named P1, P2 ...</summary>
        public static csiPozzetto add(csiComponent component, double x, double y, double z)
        {
            csiPozzetto p = new csiPozzetto(component);
            p.createDataRow();
            p.setDefault();
            p.Nome = component.getNextName(p.csiType(), "P");
            p.setVar("X", x);
            p.setVar("Y", y);
            p.setVar("Z", z);
            component.addNewObject(p);
            return p;
        }

        /// <summary>Manholes' automatic height: whether it is on and the drop it adds.</summary>
        public static bool bHautom;
        public static double DHAutom;
        public static csiRifInfo rif;
        public static csiTerritorio territorio;

        [Description("Funzione del pozzetto"), Category("A) Generali")]
        public string Funzione { get { return getVarS("Funzione"); } set { setVar("Funzione", value); } }
        [Description("Salto [m]"), Category("A) Generali")]
        public double Salto { get { return getVarD("Salto"); } set { setVar("Salto", value); } }
    }

    /// <summary>The manhole of a sewer network's model (type 116), as the network's exchange workbook names it.</summary>
    public class csiPozzettoFogna : csiPozzetto
    {
        public csiPozzettoFogna(csiComponent component) : base(component) { }

        public csiPozzettoFogna(csiComponent component, int index) : base(component, index) { }

        /// <summary>Registers a new manhole named Nome (the next free "P" name when Nome is already taken or empty).</summary>
        public static csiPozzettoFogna add(csiComponent component, string Nome)
        {
            csiPozzettoFogna p = new csiPozzettoFogna(component);
            p.createDataRow();
            p.setDefault();
            p.Nome = Nome == "" || component.getObject(p.csiType(), "Nome", Nome) != null ? component.getNextName(p.csiType(), "P") : Nome;
            component.addNewObject(p);
            return p;
        }
    }
}
