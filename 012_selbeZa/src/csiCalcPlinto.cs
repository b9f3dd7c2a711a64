/*
 * Checks a rectangular footing under a centred column load and keeps both inputs and results in
 * the base class's named-variable store. The settable properties write geometry, load, soil limit
 * and reinforcement into that store. recalc reads them back through the same getters and writes
 * five Verifica strings and six numbers, which the read-only properties then return. Results
 * therefore match the inputs only as of the last recalc call. init fills in defaults for an unset
 * soil limit, cover and plan sides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcPlinto : csiCalcObject
    {
        #region Categories
        /// <summary>
        /// The letter prefixes in the category titles make the property groups sort in this order
        /// when they are listed alphabetically.
        /// </summary>
        private const string catTerreno = "B) Terreno";
        private const string catGeometria = "C) Geometria plinto";
        private const string catCarichi = "D) Carichi";
        private const string catArmature = "E) Armature";
        private const string catRisultati = "F) Risultati";
        #endregion

        /// <summary>
        /// This constructor binds to index 0 and skips init, so the defaults for sigmat, Copr, L1
        /// and L2 are not applied; the other two constructors run init unless bInit is false.
        /// </summary>
        public csiCalcPlinto(csiComponent component): base(component, 0) { }
        public csiCalcPlinto(csiComponent component, int index) : base(component, index) { init(); }
        public csiCalcPlinto(csiComponent component, int index, bool bInit) : base(component, index) { if(bInit) init(); }
    
        public override void setDefault()
        {
            base.setDefault();
         }
        
        public override void init()
        {
            base.init();
            // Each default replaces only an unset value: sigmat and Copr are replaced when zero or
            // negative, but the plan sides only when exactly zero, so a negative side length
            // survives init.
            if (sigmat <= 0)          sigmat = 3.00;
            if (Copr <= 0)            Copr = 3.00;
            if (L1 == 0) L1 =  200.0;
            if (L2 == 0) L2 = 200.0;
        }

        public override int getIcon(int mode) { return 97; }

 
        public override string objectName() { return "CalcPlinto"; }
        public override int csiType() { return 3334; }
 
        /// <summary>
        /// Only Nome is hidden, whatever the current inputs are.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>();
            lst.Add("Nome");
            return lst.ToArray();
        }

        public override bool recalc(string name)
        {
            if (name.Equals("@create")) return true;

            // altezza del plinto
            double hplinto = (2.0 / 3.0) * (L1 - Lpil) / 2.0;
            // The footing counts as massive only if H exceeds two thirds of the overhang (L1 -
            // Lpil)/2 along the longer side; with L1 = 200 and Lpil = 40 the limit is (2/3) × 80 ≈
            // 53.3 cm, so H = 50 fails and H = 60 passes.
            if (H <= hplinto)
                setVar("Verifica1", "Il plinto non è massiccio. Aumentare l'altezza");
            else
                setVar("Verifica1", "OK");

            // verifica in pianta
            double areaplanta = (L1 / 100.0) * L2 / 100.0;
            // Self weight is plan area in m² × H/100 × 2500. For example, 2 m × 2 m with H =
            // 40 gives 4 × 0.4 × 2500 = 4000.
            double ppp = areaplanta * H / 100.0 * 2500;
            // Self weight is added for the soil pressure and the bar force, but the required plan
            // area below uses Ng alone.
            double scarico = Ng + ppp;
            // Ng in daN divided by sigmat in daN/cm² gives cm², compared with L1 × L2 in cm²; for
            // Ng = 40000 and sigmat = 3 the plan needs at least 13333 cm², which 200 × 200 = 40000
            // satisfies.
            double anecessaria = Ng / sigmat;
            if (L1 * L2 < anecessaria)
                setVar("Verifica2", "Le dimensioni del plinto non sono sufficienti.");
            else setVar("Verifica2", "OK");
            // calcolo del momento flettente rispetto all'asse del pilastro
            double momento = (scarico / 8.0) * (L1-Lpil)/(H-Copr);
            // verifica terreno
            double sigmaterreno = scarico / (L1 * L2);
            // Because scarico includes self weight, this check can fail while Verifica2 passes;
            // for example 40000 + 4000 daN over 40000 cm² gives 1.1 daN/cm² against a limit of 3.
            if (sigmaterreno > sigmat)
                setVar("Verifica3", "La sigma sul terreno è eccessiva");
            else setVar("Verifica3", "OK");

            // momento is the total load over 8 times the overhang L1 - Lpil divided by the lever H
            // - Copr; with 44000 daN, L1 = 200, Lpil = 40, H = 60, Copr = 3 it is 5500 × 160 / 57
            // ≈ 15439, and with sigma_acc = 2000 Afmin ≈ 7.72 cm². If H equals Copr the double
            // division gives infinity rather than throwing.
            double Afmin = momento / sigma_acc;
            // Diameters are stored in mm and divided by 10, so the area is in cm² like Afmin: 10
            // bars of 12 mm give 10 × π × 1.2² / 4 ≈ 11.31 cm².
            double areaferri1 = Nferri1 * Math.PI * Math.Pow(Dferri1 / 10.0, 2.0) / 4.0;
            if (areaferri1 < Afmin)
                setVar("Verifica4", "I ferri principali sono insufficienti");
            else
                setVar("Verifica4", "OK");

            double areaferri2 = Nferri2 * Math.PI * Math.Pow(Dferri2 / 10.0, 2.0) / 4.0;
            // Secondary bars pass when their total area is at least 20% of the main bars: with
            // 11.31 cm² of main steel they need 2.26 cm², which 3 bars of 10 mm (≈ 2.36 cm²) meet.
            if (areaferri2 < 0.20 * areaferri1)
                setVar("Verifica5", "I ferri secondari sono insufficienti");
            else
                setVar("Verifica5", "OK");

            // risultati
            setVar("Afmin", Afmin);
            // This is the only place these values are written, which is how the read-only result
            // properties get their numbers; N holds the load including self weight, and T holds
            // the value computed as momento.
            setVar("SupBase", areaplanta);
            setVar("Pp", ppp);
            setVar("N", scarico);
            setVar("T", momento);
            setVar("sforzot", sigmaterreno);

            return true;
        }

        #region Public Properties

        /// <summary>
        /// sigmat, in daN/cm², is the limit used by both the plan-size check and the soil-pressure
        /// check in recalc.
        /// </summary>
        [SdM(uSdM.daN_cmq, uSdM.daN_cmq)]
        [DisplayName("Carico limite"), Description("Carico limite del terreno"), Category(catTerreno)]
        public double sigmat
        {
            get { return getVarD("sigmat"); }
            set { setVarRange("sigmat", value); }
        }

        [SdM(uSdM.daN_cmq, uSdM.daN_cmq)]
        [DisplayName("Sigma limite"), Description("Sigma limite dell'acciaio"), Category(catArmature)]
        public double sigma_acc
        {
            get { return getVarD("sigma_acc"); }
            set { setVarRange("sigma_acc", value); }
        }

        /// <summary>
        /// The plan sides are in cm; recalc converts them to metres only for the self weight. The
        /// Range attribute sets 50 to 1000 cm on both sides.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Lunghezza maggiore"), Description("Lunghezza maggiore del plinto"), Category(catGeometria)]
        [Range("[50;1000]")]
        public double L1
        {
            get { return getVarD("L1"); }
            set { setVarRange("L1", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Lunghezza minore"), Description("Lunghezza minore del plinto"), Category(catGeometria)]
        [Range("[50;1000]")]
        public double L2
        {
            get { return getVarD("L2"); }
            set { setVarRange("L2", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Altezza"), Description("Altezza del plinto"), Category(catGeometria)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        /// <summary>
        /// Lpil shortens only the overhang along L1; L2 plays no part in the overhang or in the bar
        /// force.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Larghezza pilastro"), Description("Larghezza del pilastro lungo la base maggiore del plinto"), Category(catGeometria)]
        public double Lpil
        {
            get { return getVarD("Lpil"); }
            set { setVar("Lpil", value); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie"), Description("Superficie di base del plinto"), Category(catGeometria)]
        public double SupBase
        {
            get { return getVarD("SupBase"); }
        }

        [SdM(uSdM.daN, uSdM.daN)]
        [DisplayName("Peso proprio"), Description("Peso proprio del plinto"), Category(catGeometria)]
        public double Pp
        {
            get { return getVarD("Pp"); }
        }

        /// <summary>
        /// Ng is the only load input; N is Ng plus the self weight that recalc computes.
        /// </summary>
        [SdM(uSdM.daN, uSdM.daN)]
        [DisplayName("Forza centrata"), Description("Forza centrata permanente"), Category(catCarichi)]
        public double Ng
        {
            get { return getVarD("Ng"); }
            set { setVar("Ng", value); }
        }

        [SdM(uSdM.daN, uSdM.daN)]
        [DisplayName("Carico totale"), Description("Carico totale"), Category(catCarichi)]
        public double N
        {
            get { return getVarD("N"); }
        }

        /// <summary>
        /// Copr shortens the lever H - Copr used for the bar force, so a larger cover raises Afmin.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro"), Description("Copriferro"), Category(catArmature)]
        public double Copr
        {
            get { return getVarD("Copr"); }
            set { setVar("Copr", value); }
        }
        /// <summary>
        /// Count and diameter together give the main bar area that recalc compares with Afmin, and
        /// that area also sets the minimum for the secondary bars.
        /// </summary>
        [DisplayName("Numero ferri base maggiore"), Description("Numero ferri lungo la base maggiore"), Category(catArmature)]
        public int Nferri1
        {
            get { return getVarI("Nferri1"); }
            set { setVar("Nferri1", value); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro ferri base maggiore"), Description("Diametro ferri lungo la base maggiore"), Category(catArmature)]
        public double Dferri1
        {
            get { return getVarI("Dferri1"); }
            set { setVar("Dferri1", value); }
        }
        [DisplayName("Numero ferri base minore"), Description("Numero ferri lungo la base minore"), Category(catArmature)]
        public int Nferri2
        {
            get { return getVarI("Nferri2"); }
            set { setVar("Nferri2", value); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro ferri base minore"), Description("Diametro ferri lungo la base minore"), Category(catArmature)]
        public double Dferri2
        {
            get { return getVarI("Dferri2"); }
            set { setVar("Dferri2", value); }
        }

        /// <summary>
        /// T is the value recalc computes as momento, the same value that is divided by sigma_acc
        /// to give Afmin.
        /// </summary>
        [SdM(uSdM.daN, uSdM.daN)]
        [DisplayName("Sforzo di taglio"), Description("Sforzo di taglio"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double T
        {
            get { return getVarD("T"); }
        }

        [SdM(uSdM.cmq, uSdM.cmq)]
        [DisplayName("Area di ferro minima"), Description("Area di ferro minima"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Afmin
        {
            get { return getVarD("Afmin"); }
        }

        [SdM(uSdM.daN_cmq, uSdM.daN_cmq)]
        [DisplayName("Sforzo sul terreno"), Description("Sforzo sul terreno"), Category(catTerreno), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double sforzot
        {
            get { return getVarD("sforzot"); }
        }

        /// <summary>
        /// Each verdict holds either OK or a message written by recalc, and keeps whatever was
        /// stored before until recalc runs.
        /// </summary>
        [DisplayName("Verifica plinto massiccio"), Description("Verifica plinto massiccio"), Category(catRisultati)]
        public string Verifica1 { get { return getVarS("Verifica1"); } }
        [DisplayName("Verifica dimensioni"), Description("Verifica dimensioni"), Category(catRisultati)]
        public string Verifica2 { get { return getVarS("Verifica2"); } }
        [DisplayName("Verifica sigma terreno"), Description("Verifica sigma terreno"), Category(catRisultati)]
        public string Verifica3 { get { return getVarS("Verifica3"); } }
        [DisplayName("Verifica armature principali"), Description("Verifica armature principali"), Category(catRisultati)]
        public string Verifica4 { get { return getVarS("Verifica4"); } }
        [DisplayName("Verifica armature secondarie"), Description("Verifica armature secondarie"), Category(catRisultati)]
        public string Verifica5 { get { return getVarS("Verifica5"); } }

        #endregion

        #region Converters

        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            { return null;}
        }
        #endregion
    }
}
