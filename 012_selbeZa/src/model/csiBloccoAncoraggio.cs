// A thrust block of a pressure network (type 152; 7039 in the irrigation networks), placed on a pipe where its line
// bends, ends, branches or narrows: the pipe data it takes and the hydrostatic thrust (kN) at test pressure.
using System.ComponentModel;

namespace selbeZa
{
    public class csiBloccoAncoraggio : csiElement
    {
        /// <summary>
        /// Index 0, "curva", is the fallback that TipoPosizione passes to getCheckString;
        /// calcSpinta compares against these exact strings.
        /// </summary>
        public static string[] _ListofTipoPosizione = new string[] { "curva", "riduzione", "estremità", "diramazione" };

        public csiBloccoAncoraggio(csiComponent component) : base(component, 0) { }
        public csiBloccoAncoraggio(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "BloccoAncoraggio"; }
        public override string objectListName() { return "Blocchi di ancoraggio"; }
        public override int csiType() { return 152; }

        [DisplayName("Tipo di posizione"), Description("Tipo di posizione del blocco sulla condotta"), Category("C) Tubazione")]
        public string TipoPosizione { get { return getCheckString("TipoPosizione", _ListofTipoPosizione[0]); } set { setVar("TipoPosizione", value); } }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro"), Description("Diametro della condotta"), Category("C) Tubazione")]
        public double diametro { get { return getVarD("diametro"); } set { setVar("diametro", value); } }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro secondario"), Description("Diametro in caso di riduzione"), Category("C) Tubazione")]
        public double diametro2 { get { return getVarD("diametro2"); } set { setVar("diametro2", value); } }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Angolo di curvatura"), Description("Deviazione della condotta"), Category("C) Tubazione")]
        public double alfa { get { return getVarD("alfa"); } set { setVar("alfa", value); } }

        [SdMAttribute(uSdM.bar, uSdM.bar)]
        [DisplayName("Pressione"), Description("Pressione di collaudo"), Category("C) Tubazione")]
        public double Pc { get { return getVarD("Pc"); } set { setVar("Pc", value); } }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta idrostatica"), Description("Risultante spinta idrostatica"), Category("R) Risultanti")]
        public double R { get { return getVarD("R"); } }

        /// <summary>The hydrostatic thrust of the block's kind at its pressure (kN), stored as R.</summary>
        public double calcSpinta()
        {
            double r;
            // The kind picks the formula: "curva" uses diameter, pressure and angle, and
            // "riduzione" uses both diameters and pressure. Any other value, including
            // "estremità", "diramazione" or a differently spelled string, takes the branch formula
            // with diameter and pressure only.
            if (TipoPosizione == "curva") r = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(diametro, Pc, alfa);
            else if (TipoPosizione == "riduzione") r = BloccoAncoraggio.calcSpintaCambioDiametro(diametro, diametro2, Pc);
            else r = BloccoAncoraggio.calcSpintaDiramazione(diametro, Pc);
            // The result is stored under "R", which the read-only R property reads back; the
            // method returns whatever setVarD gives.
            return setVarD("R", r);
        }

        public override bool recalc(string name)
        {
            // Every change recomputes the thrust, whatever the property name, and always reports
            // true.
            calcSpinta();
            return true;
        }

        /// <summary>Adds a block of this component's kind where the network needs it, with its thrust.</summary>
        public static csiBloccoAncoraggio add(csiComponent component, int ot_type, ReteInPressione.Blocco b, double Pc)
        {
            // The object comes from the component for the given type code; if that code yields
            // something other than a thrust block, the cast throws InvalidCastException.
            csiBloccoAncoraggio o = (csiBloccoAncoraggio)component.getObject(ot_type);
            o.createDataRow();
            // The assignments below come after setDefault, so they take precedence over the
            // defaults.
            o.setDefault();
            // The name is produced by getNextName with the prefix "B".
            o.Nome = component.getNextName(ot_type, "B");
            o.X = b.p.x;
            o.Y = b.p.y;
            o.Z = b.p.z;
            o.TipoPosizione = b.TipoPosizione;
            o.diametro = b.diametro;
            o.diametro2 = b.diametro2;
            o.alfa = b.alfa;
            o.Pc = Pc;
            // A block with no pipe keeps its default Link.
            if (b.tubo != null) o.Link = b.tubo.getLink();
            // The thrust is computed before addNewObject, so R is already set when the object is
            // added to the component.
            o.calcSpinta();
            component.addNewObject(o);
            return o;
        }
    }

    /// <summary>
    /// The irrigation variant changes only the object name and the type code; its list name,
    /// properties and thrust calculation are inherited.
    /// </summary>
    public class csiBloccoAncoraggioIrriguo : csiBloccoAncoraggio
    {
        public csiBloccoAncoraggioIrriguo(csiComponent component) : base(component) { }
        public csiBloccoAncoraggioIrriguo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "BloccoAncoraggioIrriguo"; }
        public override int csiType() { return liuc.Cmp_IrrBase.OT_IRRBLOCCO_ANCORAGGIO; }
    }
}
