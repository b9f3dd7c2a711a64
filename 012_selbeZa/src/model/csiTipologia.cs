// A typology (type 208): the archive entry elements take their shape and parameters from. Its members come with the domain classes.
using System.Collections.Generic;
using System;
using System.Globalization;

namespace selbeZa
{
    public partial class csiTipologia : csiObject
    {
        /// <summary>The elements that take a typology (object name -> archive category), as the components register them.</summary>
        public static Dictionary<string, string> elementi = new Dictionary<string, string>();

        public csiTipologia(csiComponent component) : base(component, 0) { }

        public csiTipologia(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Tipologia"; }

        public override string objectListName() { return "Tipologie"; }

        public override int csiType() { return (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA; }

        // A typology's data: name, the element it is for, its parameters, and the cross-section (2D) and body (3D) shapes read from its variables.
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

        public string Elemento { get { return getVarS("Elemento"); } set { setVar("Elemento", value); } }

        public double getParameter(string name) { return getVarD(name); }

        public string getParameterS(string name) { return getVarS(name); }

        /// <summary>The cross-section: null when the typology names no shape ("Forma2D").</summary>
        public csiForma2D Forma2D { get { return getVarS("Forma2D").Equals("") ? null : new csiForma2D(this); } }

        public csiForma3D Forma3D { get { return getVarS("Forma3D").Equals("") ? null : new csiForma3D(this); } }

        // A typology's price data (unit and cost) and whether the model uses it (set by csiComponent.UpdateUtilizzoTipologie).
        public bool Utilizzata { get { return getVarB("Utilizzata"); } }

        public string Udm { get { return getVarS("Udm"); } set { setVar("Udm", value); } }

        public double Costo { get { return getVarD("Costo"); } set { setVar("Costo", value); } }

        // A typology's weight per unit length (kg/m, for profiles).
        public double Peso { get { return getVarD("Peso"); } }

        // csiTipologia: the category the typologies' list was last filtered on, kept while the program runs so the next list
        // opens on it.
        public static string _defaultFilter = "";

        // The parameters a typology lists ("Nome=Valore;Nome=Valore"): setting the list also gives each value to the
        // typology's variable of that name, where getParameter reads it.
        public string Parametri { get { return getVarS("Parametri"); } set { setVar("Parametri", value); setParametri(this, value); } }

        internal static void setParametri(csiObject o, string parametri)
        {
            foreach (string p in (parametri ?? "").Split(';'))
            {
                string[] nv = p.Split('=');
                if (nv.Length != 2 || nv[0].Equals("")) continue;
                double d;
                if (double.TryParse(nv[1], NumberStyles.Float, CultureInfo.InvariantCulture, out d)) o.setVar(nv[0], d);
                else o.setVar(nv[0], nv[1]);
            }
        }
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
