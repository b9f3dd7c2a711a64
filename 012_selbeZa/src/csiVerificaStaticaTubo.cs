// A static check of a sewer pipe (type 3124), placed at a vertex of a collector by its link; the sewer network's
// "Verifiche statiche" prepares one per collector. The first record holds the settings the checks take: the soil's
// unit weight, the traffic wheel load and the pipes' allowable load.
using System;

namespace selbeZa
{
    public class csiVerificaStaticaTubo : csiObject
    {
        public csiVerificaStaticaTubo(csiComponent component) : base(component, 0) { }

        public csiVerificaStaticaTubo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "VerificaStaticaTubo"; }

        public override int csiType() { return 3124; }

        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        /// <summary>Cover over the pipe crown (m) at the checked vertex.</summary>
        public double Ricoprimento { get { return getVarD("Ricoprimento"); } set { setVar("Ricoprimento", value); } }

        /// <summary>Unit weight of the backfill (kN/m³).</summary>
        public double gamma { get { return getVarD("gamma"); } set { setVar("gamma", value); } }

        /// <summary>Traffic load of a wheel on the ground (kN).</summary>
        public double P { get { return getVarD("P"); } set { setVar("P", value); } }

        /// <summary>Load the pipe bears (kN per metre of pipe); 0 takes the settings' value.</summary>
        public double Qamm { get { return getVarD("Qamm"); } set { setVar("Qamm", value); } }

        /// <summary>Width of the pipe's section (m), from the collector's typology.</summary>
        public double B { get { return getVarD("B"); } }

        /// <summary>Soil load on the pipe (kN/m).</summary>
        public double Qt { get { return getVarD("Qt"); } }

        /// <summary>Traffic load on the pipe (kN/m).</summary>
        public double Qm { get { return getVarD("Qm"); } }

        /// <summary>Total load on the pipe (kN/m).</summary>
        public double Q { get { return getVarD("Q"); } }

        /// <summary>"soddisfatta" when the check passes.</summary>
        public string Verifica { get { return getVarS("Verifica"); } set { setVar("Verifica", value); } }

        public override void setDefault()
        {
            gamma = 18;
            P = 100;
        }

        /// <summary>
        /// The loads on the pipe at the cover r over its crown, per metre: the soil prism over it, Qt = γ·r·B, and a wheel
        /// load P spread in the ground after Boussinesq with the impact factor 1 + 0.3/r, Qm = (1 + 0.3/r)·3P/(2π·r²)·B.
        /// The check holds when Qt + Qm does not pass the load the pipe bears. γ, P and that load are the settings'
        /// (first record) where the check has none.
        /// </summary>
        public override bool recalc(string name)
        {
            if (ID == 1) return true;
            csiVerificaStaticaTubo s = component.getObject(csiType(), 1) as csiVerificaStaticaTubo;
            double g = gamma > 0 ? gamma : s == null ? 0 : s.gamma;
            double p = P > 0 ? P : s == null ? 0 : s.P;
            double qa = Qamm > 0 ? Qamm : s == null ? 0 : s.Qamm;
            csiElement k = csiObjectLink.getCsiObject(component, Link) as csiElement;
            csiTipologia t = k == null ? null : k.getTipologia();
            csiForma2D f = t == null ? null : t.Forma2D;
            double b = f == null ? 0 : f.Tipo.StartsWith("Circolare") ? Math.Max(f.getLunghezza(uSdM_L.m), f.getAltezza(uSdM_L.m)) : f.getLunghezza(uSdM_L.m);
            double r = Ricoprimento;
            setVar("B", b);
            setVar("Qt", g * r * b);
            setVar("Qm", r > 0 ? (1 + 0.3 / r) * 3 * p / (2 * Math.PI * r * r) * b : 0);
            setVar("Q", Qt + Qm);
            if (b == 0) Verifica = "sezione non assegnata";
            else if (r <= 0) Verifica = "ricoprimento nullo";
            else if (qa <= 0) Verifica = "carico ammissibile non assegnato";
            else Verifica = Q <= qa ? "soddisfatta" : "non soddisfatta";
            return true;
        }
    }
}
