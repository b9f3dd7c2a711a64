// The masonry building model ("edimur"): building, levels, floors, fixed nodes, walls with their openings and piers, slabs, the building's
// calculation settings and seismic options. Its calculation is the linear static analysis of NTC 2018 §7.3.3.2 with rigid
// floors (the settings' only choice): base shear Fh = Sd(T1)·W·λ, floor forces Fi = Fh·zi·Wi/Σzj·Wj, each floor's shear
// shared among its piers by stiffness; then each pier is checked in its plane (EdiMur, §7.8.2.2). kN, m.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace selbeZa
{
    public partial class csiEdiMod : csiComponent
    {
        const string nonAssegnato = "(non assegnato)";
        const double gammaM = 2.0;  // masonry at the seismic limit states (NTC 2018 §7.8.1.1)
        const double psi2 = 0.3;    // variable loads in the seismic combination (Tab. 2.5.I, residential)

        public csiEdiMod(string path) : base(path, "") { }

        /// <summary>
        /// createDataSet runs last, after every prototype of this model and of csiStruttura2D has
        /// been registered.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiEdificio(this));
            registerObject(new csiLivello(this));
            registerObject(new csiPiano(this));
            registerObject(new csiVanoScala(this));
            registerObject(new csiFiloFisso(this));
            registerObject(new csiMuro(this));
            registerObject(new csiAperturaMuro(this));
            registerObject(new csiSettoMurario(this));
            registerObject(new csiSettoApertura(this));
            registerObject(new csiSolaio(this));
            registerObject(new csiCampoSolaioLC(this));
            registerObject(new csiCalcoloEdificio(this));
            registerObject(new csiNTC18Sisma(this));
            registerObject(new csiVano(this));
            registerObject(new csiAperturaVano(this));
            csiStruttura2D.registerObjects(this);
            createDataSet();
        }

        /// <summary>
        /// The main object is the building, type 408, at index 1.
        /// </summary>
        public override csiObject getMainObject() { return getObject(408, 1); }

        /// <summary>
        /// Gives each wall the slab fields of its floor that lie just past its left and right faces (at mid-length).
        /// </summary>
        public void AssegnaSolaiAiMuri()
        {
            foreach (csiMuro muro in getObjects(401))
            {
                point3D[] p = muro.loadCoords(0);
                if (p == null || p.Length < 2) continue;
                // A wall with fewer than two points, or with zero plan length, is skipped and
                // keeps its current slab names.
                double dx = p[1].x - p[0].x, dy = p[1].y - p[0].y, L = Math.Sqrt(dx * dx + dy * dy);
                if (L == 0) continue;
                double mx = (p[0].x + p[1].x) / 2, my = (p[0].y + p[1].y) / 2;
                // The offset is half of Spessore/100 plus 0.05. For example, Spessore 30 gives d =
                // 0.15 + 0.05 = 0.20.
                double d = muro.Spessore / 100 / 2 + 0.05;
                // (nx, ny) is the wall's left-hand normal scaled to d. For a wall from (0,0) to
                // (4,0) with d 0.20, the test points are (2, 0.20) on the left and (2, −0.20) on
                // the right.
                double nx = -dy / L * d, ny = dx / L * d;
                string sx = nonAssegnato, ds = nonAssegnato;
                // Only slab fields (type 404) whose "Solaio" matches what
                // csiSolaio.getSolaioByMuro gives for the wall's floor are tested. If several
                // contain a point, the last one wins; if none does, the side stays "(non
                // assegnato)".
                foreach (csiObject sol in getObjects(404, "Solaio", csiSolaio.getSolaioByMuro(this, muro.Piano)))
                {
                    point3D[] c = sol.loadCoords(0);
                    // A field with fewer than three vertices encloses no area and is skipped.
                    if (c == null || c.Length < 3) continue;
                    if (geometry.isPointInArea(c, mx + nx, my + ny)) sx = sol.getVarS("Nome");
                    if (geometry.isPointInArea(c, mx - nx, my - ny)) ds = sol.getVarS("Nome");
                }
                muro.SolaioSx = sx;
                muro.SolaioDx = ds;
                addMessage("Muro " + muro.Nome + ": solaio sx " + sx + ", solaio dx " + ds);
            }
        }

        /// <summary>A slab field's load on its wall in the seismic combination: (G1 + G2 + ψ2·Qk)·area·share.</summary>
        static double caricoSolaio(csiCampoSolaio s, double perc)
        {
            // For example, G1 4, G2 2 and Qk 2 kN/m² on 20 m² with a 50% share give (4 + 2 +
            // 0.6)·20·0.5 = 66 kN. A missing field gives 0.
            return s == null ? 0 : (s.G1 + s.G2 + psi2 * s.Qk) * s.getSuperficie() * perc / 100;
        }

        public List<csiObjectMsgLink> calculateEdimur(int mode)
        {
            clearMessages();
            csiCalcoloEdificio calc = (csiCalcoloEdificio)getObject((int)csiOType.oCalcoloEdificio, 1);
            if (calc == null)
            {
                addError("Parametri di calcolo dell'edificio non presenti");
                return messages;
            }
            // calcAutomatic and recalc run first, so Sd_SLV, lambda and T1 are read after they are
            // updated.
            calc.calcAutomatic();
            calc.recalc("");
            double Sd = calc.Sd_SLV;
            // A lambda that is zero or negative is taken as 1.
            double lambda = calc.lambda > 0 ? calc.lambda : 1;
            addMessage("T1=" + calc.T1.ToString("0.###") + " Sd(T1)=" + Sd.ToString("0.###") + "g");

            // piers of each wall from its openings, with the wall's masonry, loads and (cracked) stiffness
            const double cm = 1, fc = 1, rf = 0.5;
            // alfa holds each pier's wall angle in plan (radians, from Atan2) and muri holds its
            // wall, both keyed by pier ID. Only piers entered here take part in the steps below.
            Dictionary<int, double> alfa = new Dictionary<int, double>();
            Dictionary<int, csiMuro> muri = new Dictionary<int, csiMuro>();
            foreach (csiMuro muro in getObjects(401))
            {
                csiObject piano = getObject(400, "Nome", muro.Piano);
                // The wall's floor is made current before makeSetti runs. If the floor is not
                // found, the current floor is left as it was.
                if (piano != null) setCurrentObject(400, piano.ID);
                muro.makeSetti(cm, fc, rf);
                point3D[] p = muro.loadCoords(0);
                // A wall without two points gets angle 0, so its piers count as lying along x.
                double a = p != null && p.Length >= 2 ? Math.Atan2(p[1].y - p[0].y, p[1].x - p[0].x) : 0;
                double Lm = muro.getLunghezza(0);
                double qs = caricoSolaio(muro.getSolaioSx(), muro.SolaioSxPerc), qd = caricoSolaio(muro.getSolaioDx(), muro.SolaioDxPerc);
                foreach (csiSettoMurario s in getObjects(3084, "Muro", muro.Nome, "Piano", muro.Piano, true))
                {
                    s.Tipologia = muro.Tipologia;
                    s.checkMateriali(cm, fc, rf);
                    // Slab loads are shared among the piers by length. A 5 m wall with a 2 m pier
                    // and qs 66 kN gives Qsx = 26.4 kN; a wall of zero length gives 0.
                    s.setVar("Qsx", Lm > 0 ? qs * s.Lp / Lm : 0);
                    s.setVar("Qdx", Lm > 0 ? qd * s.Lp / Lm : 0);
                    alfa[s.ID] = a;
                    muri[s.ID] = muro;
                }
                muro.calc(cm, fc, rf, csiSetto.mu);
            }
            List<csiSettoMurario> setti = getObjects(3084).Cast<csiSettoMurario>().Where(s => muri.ContainsKey(s.ID)).ToList();

            // floor weights, forces and shears
            List<csiPiano> piani = getObjects(400).Cast<csiPiano>().OrderBy(p => p.getQuotaSuperiore()).ToList();
            if (piani.Count == 0)
            {
                addError("Piani non presenti");
                return messages;
            }
            // z0, the lowest floor's bottom level, is the base from which each height zi is
            // measured.
            double z0 = piani.Min(p => p.getQuotaInferiore());
            Dictionary<string, double> W = new Dictionary<string, double>();
            foreach (csiPiano p in piani)
                W[p.Nome] = setti.Where(s => s.Piano == p.Nome).Sum(s => s.Q + s.P + s.GG + s.Qsx + s.Qdx + s.Qb);
            double Wtot = W.Values.Sum();
            double Fh = Sd * Wtot * lambda;
            // zW is Σ zj·Wj, with each floor's height taken at its top level.
            double zW = piani.Sum(p => (p.getQuotaSuperiore() - z0) * W[p.Nome]);
            Dictionary<string, double> Ts = new Dictionary<string, double>();
            double Tcum = 0;
            // Floors are walked from the top down, so Ts at each floor is its own force plus the
            // forces of all floors above. For example, zi 3 and 6 m, Wi 1000 kN each and Fh 300
            // give zW 9000, F 200 at the top and 100 below, so Ts is 200 and 300.
            for (int i = piani.Count - 1; i >= 0; i--)
            {
                csiPiano p = piani[i];
                // If zW is 0 (every floor at the base, or no weight), no forces are applied.
                double F = zW > 0 ? Fh * (p.getQuotaSuperiore() - z0) * W[p.Nome] / zW : 0;
                Tcum += F;
                Ts[p.Nome] = Tcum;
                // Ws stores the weight as a mass: kN·1000/9.81 gives kg.
                p.setVar("Ws", W[p.Nome] * 1000 / 9.81);
                p.setVar("Fs", F);
                p.setVar("Ts", Tcum);
            }
            addMessage("W=" + Wtot.ToString("0.##") + " kN Fh=" + Fh.ToString("0.##") + " kN");

            // each pier's share of its floor's shear in x and y, and its in-plane check
            double impegno = 0;
            foreach (csiPiano p in piani)
            {
                List<csiSettoMurario> sp = setti.Where(s => s.Piano == p.Nome).ToList();
                // Kx and Ky are the floor's stiffness projected on x and y: the sums of K·cos²α
                // and K·sin²α over its piers.
                double Kx = sp.Sum(s => s.getVarD("K") * Math.Pow(Math.Cos(alfa[s.ID]), 2));
                double Ky = sp.Sum(s => s.getVarD("K") * Math.Pow(Math.Sin(alfa[s.ID]), 2));
                foreach (csiSettoMurario s in sp)
                {
                    double K = s.getVarD("K"), ca = Math.Cos(alfa[s.ID]), sa = Math.Sin(alfa[s.ID]);
                    // Vx and Vy give each pier its share of Ts in proportion to its part of Kx or
                    // Ky. A direction with no stiffness gives 0.
                    double Vx = Kx > 0 ? Ts[p.Nome] * K * ca * ca / Kx : 0;
                    double Vy = Ky > 0 ? Ts[p.Nome] * K * sa * sa / Ky : 0;
                    s.setVar("Vx", Vx);
                    s.setVar("Vy", Vy);
                    // V, which goes to the check, is the larger of the two directions, using |cos
                    // α| and |sin α| instead of their squares. For a pier along x (α 0) it is
                    // Ts·K/Kx, and the y term is 0.
                    double V = Math.Max(Kx > 0 ? Ts[p.Nome] * K * Math.Abs(ca) / Kx : 0, Ky > 0 ? Ts[p.Nome] * K * Math.Abs(sa) / Ky : 0);

                    csiMuro muro = muri[s.ID];
                    EdiMur.TipoMuratura mur = new EdiMur.TipoMuratura(muro.Tipologia, 0, muro.getParamDTipologia("ps"), muro.fm, muro.tau0, muro.E, muro.G);
                    EdiMur.SettoMurario set = new EdiMur.SettoMurario(s.ID, s.L, s.t);
                    // All three heights take the pier's H. Loads and shear go into index 1 of the
                    // EdiMur arrays, and the results are read from index 0.
                    set.h = set.h1 = set.h2 = s.H;
                    set.Nt[1] = s.Q + s.P;
                    set.N2d[1] = s.Qsx + s.Qdx;
                    set.Nbalc[1] = s.Qb;
                    set.V[1] = V;
                    EdiMur.verificaSettoNelPiano(EdiMur.combinazione.sismica_SLV, ref set, mur, gammaM);
                    s.setVar("Ned1", set.Ned[0]);
                    s.setVar("Ved1", set.Ved[0]);
                    s.setVar("Med1", set.Med[0]);
                    s.setVar("Mu1", set.Mu[0]);
                    s.setVar("Vu1", set.Vt[0]);
                    s.setVar("Impegno1", set.TSF[0]);
                    // impegno keeps the highest utilisation over all piers. The building is
                    // "Verificato" only if that value is at most 1.
                    impegno = Math.Max(impegno, set.TSF[0]);
                    addMessage("Setto " + s.Nome + ": Ned=" + set.Ned[0].ToString("0.##") + " Ved=" + V.ToString("0.##") + " Impegno=" + set.TSF[0].ToString("0.##") + " " + set.verifiche[0]);
                }
            }
            calc.setVar("Impegno1", impegno);
            calc.setVar("Verifica", impegno <= 1 ? "Verificato" : "Non verificato");
            return messages;
        }

        // The masonry model's exchange file (.mur): the model's tables written as XML with their schema, and read back
        // over the tables it holds.
        public void ExportEdiMur(string filename)
        {
            // The whole data set is written, together with its schema.
            data.WriteXml(filename, XmlWriteMode.WriteSchema);
            addMessage("Esportato " + filename);
        }

        public void ImportEdiMur(string filename)
        {
            DataSet d = new DataSet();
            d.ReadXml(filename, XmlReadMode.ReadSchema);
            foreach (DataTable t in d.Tables)
            {
                // Each table in the file empties the model's table of the same name before
                // merging, so its rows replace the ones held instead of adding to them. Tables
                // absent from the file are left untouched, and tables new to the model are added
                // along with their schema.
                if (data.Tables.Contains(t.TableName)) data.Tables[t.TableName].Clear();
                data.Merge(t, false, MissingSchemaAction.Add);
            }
            // The model is marked modified and its views are refreshed after the merge.
            setModified(true);
            UpdateViews(0);
        }
    }
}
