// A typology's data: name, the element it is for, its parameters, and the cross-section (2D) and body (3D) shapes read from its variables.
using System;
using System.Globalization;

namespace selbeZa
{
    public partial class csiTipologia
    {
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

        public string Elemento { get { return getVarS("Elemento"); } set { setVar("Elemento", value); } }

        public double getParameter(string name) { return getVarD(name); }

        public string getParameterS(string name) { return getVarS(name); }

        /// <summary>The cross-section: null when the typology names no shape ("Forma2D").</summary>
        public csiForma2D Forma2D { get { return getVarS("Forma2D").Equals("") ? null : new csiForma2D(this); } }

        public csiForma3D Forma3D { get { return getVarS("Forma3D").Equals("") ? null : new csiForma3D(this); } }
    }

    /// <summary>A shape read from its owner's variables (a typology or a style); lengths are kept in metres and handed out in the unit asked.</summary>
    public class csiForma3D
    {
        protected readonly csiObject t;

        public csiForma3D(csiObject t) { this.t = t; }

        public static double fromMeters(double v, uSdM_L u)
        {
            switch (u)
            {
                case uSdM_L.mm: return v * 1000;
                case uSdM_L.cm: return v * 100;
                case uSdM_L.inch: return v / 0.0254;
                case uSdM_L.ft: return v / 0.3048;
                case uSdM_L.yd: return v / 0.9144;
                case uSdM_L.km: return v / 1000;
                case uSdM_L.mi: return v / 1609.344;
                default: return v;
            }
        }

        public string Tipo { get { return t.getVarS(GetType() == typeof(csiForma2D) ? "Forma2D" : "Forma3D"); } }

        public double getLunghezza(uSdM_L u) { return fromMeters(t.getVarD("Lunghezza"), u); }

        public double getLarghezza(uSdM_L u) { return fromMeters(t.getVarD("Larghezza"), u); }

        public double getAltezza(uSdM_L u) { return fromMeters(t.getVarD("Altezza"), u); }

        public double Lunghezza { get { return t.getVarD("Lunghezza"); } }

        public double Larghezza { get { return t.getVarD("Larghezza"); } }

        public double Altezza { get { return t.getVarD("Altezza"); } }

        public override string ToString() { return Tipo; }
    }

    /// <summary>A cross-section: its type ("Circolare", "Scatolare", "Trapezia", "Poligonale", ...), sizes, side slope (degrees) and, for a polygon, its points "x;y;x;y..." in metres.</summary>
    public class csiForma2D : csiForma3D
    {
        public csiForma2D(csiObject t) : base(t) { }

        public double getInclinazione() { return t.getVarD("Inclinazione"); }

        public point2D[] Punti
        {
            get
            {
                string[] v = t.getVarS("Punti").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (v.Length < 2) return null;
                point2D[] p = new point2D[v.Length / 2];
                for (int i = 0; i < p.Length; i++)
                    p[i] = new point2D(double.Parse(v[2 * i], CultureInfo.InvariantCulture), double.Parse(v[2 * i + 1], CultureInfo.InvariantCulture));
                return p;
            }
        }
    }
}
