// An opening pier (type 566): the steel frame of an opening in a wall, with two posts of n profiles fixed at both ends.
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiSettoApertura : csiSetto
    {
        public const double Es = 210000;
        public csiAperturaMuro ape;

        public csiSettoApertura(csiComponent component) : base(component, 0) { }

        public csiSettoApertura(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "SettoApertura"; }

        public override string objectListName() { return "SettiApertura"; }

        public override int csiType() { return 566; }

        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        public string Apertura { get { return getVarS("Apertura"); } set { setVar("Apertura", value); } }

        public double L { get { return getVarD("L"); } }

        public double H { get { return getVarD("H"); } }

        public double F { get { return getVarD("F"); } }

        public static csiSettoApertura add(csiComponent component, csiMuro muro, double x, double L, double H, csiAperturaMuro apertura)
        {
            csiSettoApertura s = (csiSettoApertura)component.getObject(566, 0);
            s.createDataRow();
            s.setDefault();
            s.Nome = component.getNextName(566, muro.Nome + "-A");
            s.Muro = muro.Nome;
            s.Piano = muro.getPiano();
            s.Apertura = apertura.getVarS("Nome");
            s.setVar("x", x);
            s.setVar("L", L);
            s.setVar("H", H);
            component.addNewObject(s);
            return s;
        }

        public csiAperturaMuro getApertura()
        {
            return component.getObject(639, "Nome", Apertura, "Piano", Piano) as csiAperturaMuro;
        }

        /// <summary>Yield strength fyk (MPa) of the opening's steel (base types archive) and Iy (cm⁴), Wply (cm³) of its profile.</summary>
        public void checkMateriali()
        {
            csiTipo acciaio = component.cmpTipiBase == null ? null : component.cmpTipiBase.getObject(262, "Nome", ape.Acciaio) as csiTipo;
            csiTipologia prof = component.getTipologia(ape.Profilato, true);
            setVar("fyk", acciaio == null ? 0 : acciaio.getParameter("fyk"));
            setVar("Iy", prof == null ? 0 : prof.getParameter("Iy"));
            setVar("Wply", prof == null ? 0 : prof.getParameter("Wply"));
        }

        /// <summary>Stiffness (t/m, as the masonry piers) of the two posts of n profiles fixed at both ends: 2·n·12·E·I/H³.</summary>
        public double calcKa()
        {
            if (H <= 0) return 0;
            double kNm = 2 * ape.numProfilati * 12 * Es * 1000 * getVarD("Iy") * 1e-8 / Math.Pow(H, 3);
            return kNm / 10;
        }

        /// <summary>Plastic moment (kNm) of one post: n·fyk·Wply.</summary>
        public double calcMe()
        {
            return ape.numProfilati * getVarD("fyk") * 1000 * getVarD("Wply") * 1e-6;
        }

        /// <summary>Shear (kN) at which both ends of both posts yield, 2·2·Me/H; sets the elastic and ultimate displacements (mm), Du = De·mu.</summary>
        public override double calcVt()
        {
            double K = calcKa(), Vt = H > 0 ? 4 * calcMe() / H : 0;
            De = K > 0 ? Vt / (K * 10) * 1000 : 0;
            Du = De * mu;
            return Vt;
        }

        public override double getVu() { return F; }

        /// <summary>Bilinear: elastic up to F at De, flat to Du, nothing past Du.</summary>
        public override double getV(double delta)
        {
            if (delta > Du) return 0;
            if (delta >= De) return F;
            return De > 0 ? F / De * delta : 0;
        }

        public override List<point2D> getVdPoints()
        {
            return new List<point2D> { new point2D(0, 0), new point2D(De, F), new point2D(Du, F) };
        }
    }
}
