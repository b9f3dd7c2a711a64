// The design of the footing (csiPlinto): its soil, the column actions (loads linked to the footing: Posizione "N" vertical
// downward, "T" horizontal along the footing's length, "M" moment in that plane; kN, kNm), its bars, and the global checks
// of each footing combination (NTC 2018 §6.4.2: overturning, sliding, bearing capacity) with the combination's partial factors.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using NTC18;

namespace selbeZa
{
    public class csiProgettoPlinto : csiObject
    {
        const double gammaCls = 25; // kN/m³

        public csiProgettoPlinto(csiComponent component) : base(component, 0) { }
        public csiProgettoPlinto(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "ProgettoPlinto"; }
        public override int csiType() { return eTypeObj.OT_PROGETTO_PLINTO; }
        public override bool isSingle() { return true; }

        public csiPlinto getPlinto()
        {
            return (csiPlinto)component.getObject(eTypeObj.OT_PLINTO, 1);
        }

        /// <summary>Opens the footing's loads; a new load starts linked to the footing.</summary>
        public void VisualizzaCarichi()
        {
            csiPlinto parent = getPlinto();
            csiObject data = component.getObject(136);
            if (data != null && parent != null)
            {
                data.createDataRow(false);
                data.init();
                data.setDefault();
                data.setVar("Link", parent.getLink());
                component.setDefaultObject(data);
            }

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 136;
            cmd.title = "Carichi";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 147;
            cmd.bRO = true;
            component.switchCommand(cmd);
        }

        /// <summary>Opens the footing's bars, at the bottom and top of the footing in the two directions.</summary>
        public void VisualizzaArmature()
        {
            csiPlinto parent = getPlinto();
            csiFerroCA data = (csiFerroCA)component.getObject(eTypeObj.OT_FERROCA);
            if (data != null && parent != null)
            {
                data.createDataRow(false);
                data.init();
                data.setDefault();
                data.Link = parent.getLink();
                component.setDefaultObject(data);
            }
            csiFerroCA.setTipoFerri(new string[] { "diritto", "sagomato" });
            csiFerroCA.setPosizioni(new string[] { "InferioreX", "InferioreY", "SuperioreX", "SuperioreY" });

            csiActionCommand cmd = new csiActionCommand(component, parent);
            cmd.cmd = 54;
            cmd.ot_type = eTypeObj.OT_FERROCA;
            cmd.bRO = true;
            if (parent != null) cmd.link = parent.getLink();
            cmd.title = "Armature";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 1077;
            component.switchCommand(cmd);
        }

        static double parametro(csiParameter.ParametersList par, string name)
        {
            csiParameter p = par.Find(x => x.name == name);
            return p != null ? p.value : 1;
        }

        /// <summary>
        /// Per combination, on the footing's base (B along the length, L across): weights Gm = 25·B·L·s and Ppt = γt·(B·L -
        /// column)·(D - s); in a seismic analysis the inertias kh·W horizontal and ±kh/2·W vertical (sismica+ downward);
        /// N = N + W(1 ± kv), T = T + kh·W, M at the base = M + T·s + inertias × their heights; pressures from e = M/N (trapezoid,
        /// triangle past B/6). Overturning: Rd = N·B/2 against Ed = |M|; sliding: Rd = N·tanφ against Ed = T; bearing: Rd = qlim·B'·L
        /// (B' = B - 2e) against Ed = N. Ed through γG1 unfavourable, Rd through γG1 favourable and γR. k = Rd/Ed.
        /// </summary>
        public bool calculate()
        {
            component.clearMessages();
            IsCalc = false;
            csiPlinto plinto = getPlinto();
            if (plinto == null) throw new ApplicationException("Plinto non presente");
            csiObject[] combs = component.getObjects(eTypeObj.OT_COMBINAZIONE);
            if (combs.Length == 0) throw new ApplicationException("Combinazioni non presenti");
            double B = plinto.Lunghezza, L = plinto.Larghezza, s = plinto.Spessore, D = plinto.QuotaPosa;
            if (B <= 0 || L <= 0 || s <= 0) throw new ApplicationException("Dimensioni del plinto non assegnate");

            double N = 0, T = 0, M = 0;
            foreach (csiObject q in component.getObjects(136, "Link", plinto.getLink()))
            {
                if (q.getVarB("Disabilitato")) continue;
                string pos = q.getVarS("Posizione");
                if (pos == "N") N += q.getVarD("Valore");
                else if (pos == "T") T += q.getVarD("Valore");
                else if (pos == "M") M += q.getVarD("Valore");
            }

            double Gm = gammaCls * B * L * s;
            double hT = Math.Max(0, D - s);
            double Ppt = gamma_t * (B * L - plinto.LungPil * plinto.LargPil) * hT;
            double phiR = phi * Math.PI / 180;
            component.addMessage("Peso plinto: " + Gm.ToString("0.##") + " kN, peso terreno: " + Ppt.ToString("0.##") + " kN");

            foreach (csiCombinazionePlinto comb in combs)
            {
                comb.reset();
                if (comb.Disabilitato) continue;
                csiParameter.ParametersList par = comb.getParameters();
                SL.setGammaA(parametro(par, "G1_fav"), parametro(par, "G1_sfav"), 1, 1, 1, 1);
                SL.setGammaR(parametro(par, "TauBlk"), parametro(par, "RibBlk"), parametro(par, "QlimBlk"));

                double khc = comb.Analisi == "statica" ? 0 : kh;
                double kv = comb.Analisi == "sismica+" ? khc / 2 : (comb.Analisi == "sismica-" ? -khc / 2 : 0);
                double V = N + (Gm + Ppt) * (1 + kv);
                double H = T + khc * (Gm + Ppt);
                double Mb = M + T * s + khc * Gm * s / 2 + khc * Ppt * (s + hT / 2);
                double e = V > 0 ? Math.Abs(Mb) / V : 0;
                double q1, q2;
                if (e <= B / 6) { q1 = V / (B * L) * (1 + 6 * e / B); q2 = V / (B * L) * (1 - 6 * e / B); }
                else { q1 = e < B / 2 ? 2 * V / (3 * L * (B / 2 - e)) : double.PositiveInfinity; q2 = 0; }

                double Rd = 0, Ed = 0;
                if (comb.Verifica == "ribaltamento")
                {
                    Rd = SL.toRd(V * B / 2, SL.tA.favorevole, SL.dA.permanente, SL.tR.ribaltamento);
                    Ed = SL.toEd(Math.Abs(Mb), SL.tA.sfavorevole, SL.dA.permanente);
                }
                else if (comb.Verifica == "scorrimento")
                {
                    Rd = SL.toRd(V * Math.Tan(phiR), SL.tA.favorevole, SL.dA.permanente, SL.tR.scorrimento);
                    Ed = SL.toEd(Math.Abs(H), SL.tA.sfavorevole, SL.dA.permanente);
                }
                else if (comb.Verifica == "portanza")
                {
                    double Br = B - 2 * e;
                    double ql = Br > 0 ? Qlim.Qlim_BrinchHansen_Vesic_Beer2(gamma_t, D, phiR, coesione, Br, L, V, Math.Abs(H)) : -1;
                    Rd = ql > 0 ? SL.toRd(ql * 1000 * Br * L, SL.tR.carico_limite) : 0;
                    Ed = SL.toEd(V, SL.tA.sfavorevole, SL.dA.permanente);
                }
                else component.addWarning(comb.Nome + ": verifica " + comb.Verifica + " non eseguita");

                comb.setVar("Gm", Gm);
                comb.setVar("Ppt", Ppt);
                comb.setVar("InerziaGmH", khc * Gm);
                comb.setVar("InerziaPptH", khc * Ppt);
                comb.setVar("InerziaGmV", kv * Gm);
                comb.setVar("InerziaPptV", kv * Ppt);
                comb.setVar("Snv", V);
                comb.setVar("Taglio", H);
                comb.setVar("QQ1", q1);
                comb.setVar("QQ2", q2);
                comb.setVar("Rd", Rd);
                comb.setVar("Ed", Ed);
                comb.setVar("k", Ed > 0 ? Rd / Ed : 0);
                component.addMessage(comb.Nome + " (" + comb.Verifica + "): Rd=" + Rd.ToString("0.##") + " Ed=" + Ed.ToString("0.##"));
            }
            IsCalc = true;
            return true;
        }

        [Browsable(false)]
        public bool IsCalc { get { return getVarB("IsCalc"); } set { setVar("IsCalc", value); } }

        [SdM(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico terreno"), Description("Peso specifico del terreno di fondazione"), Category("B) Terreno")]
        public double gamma_t { get { return getVarD("gamma_t"); } set { setVar("gamma_t", value); } }

        [DisplayName("Angolo di attrito"), Description("Angolo di attrito del terreno di fondazione [°]"), Category("B) Terreno")]
        public double phi { get { return getVarD("phi"); } set { setVar("phi", value); } }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Coesione"), Description("Coesione del terreno di fondazione"), Category("B) Terreno")]
        public double coesione { get { return getVarD("coesione"); } set { setVar("coesione", value); } }

        [DisplayName("kh"), Description("Coefficiente sismico orizzontale"), Category("C) Sisma")]
        public double kh { get { return getVarD("kh"); } set { setVar("kh", value); } }
    }
}
