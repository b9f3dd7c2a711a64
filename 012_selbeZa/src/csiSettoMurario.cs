/*
 * Keeps one masonry pier as a set of named numeric variables held by the base class, read through
 * getVarD and written through setVar or setVarD, and shows them as grouped, unit-tagged properties
 * for a property grid and data tables. add obtains and registers a new record with its length,
 * height and tributary length. checkMateriali and checkCarichi then fill strengths, moduli and
 * loads from the typology of the pier or of its wall. Both must run before A, N, sigma, Vt, Vpf,
 * Vu or Mu are read, since those are recomputed on every read and stored back through setVarD.
 * calcKm, calcVt, calcMu, getV and getVdPoints turn these values into a stiffness, two failure
 * shears and a three-point shear-displacement curve. The drawing methods build tooltips, a 2D axis
 * and a 3D wall coloured by the utilisation value of the active view mode, plus a loads sketch in
 * draw mode 11, which is reached through the "Pesi e carichi" command that getCommands adds for
 * "edimur" files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace selbeZa
{
    //
    //  SettoMurario
    //
    public class csiSettoMurario : csiSetto
    {
        /// <summary>
        /// Category names for the five groups of verification results. When categories are sorted
        /// alphabetically, their prefixes, like "B)" and "C)" on the other categories, set the
        /// order in which the groups appear.
        /// </summary>
        public const string catVerifichePiano = "V.1) Verifiche a pressoflessione e taglio nel piano";
        public const string catVerificheFuoriPiano = "V.2) Verifiche a pressoflessione fuori dal piano";
        public const string catVerificheDeformazioni = "V.3) Verifiche deformazioni e rigidezze";
        public const string catVerificheLocali = "V.4) Verifiche locali";
        public const string catVerificheFondazioni = "V.5) Verifiche in fondazione";

        //  inizializzazione
        public csiSettoMurario(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Runs init after the base constructor has received the component and index. The
        /// one-argument constructor passes index 0 and skips init, and the three-argument one lets
        /// the caller decide.
        /// </summary>
        public csiSettoMurario(csiComponent component, int index) : base(component, index) { init(); }
        public csiSettoMurario(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        /// <summary>
        /// Both overrides only delegate, so defaults and initial values come from the base class;
        /// add calls setDefault right after createDataRow.
        /// </summary>
        public override void setDefault() { base.setDefault(); }
        public override void init() { base.init();
        }

        /// <summary>
        /// The returned name starts every tooltip and is the key for the style lookup in
        /// getShape2D, which also compares it with stile.Elemento before using the style's plan
        /// colour.
        /// </summary>
        public override string objectName()
        {
            return "SettoMurario";
        }
        public override string objectListName()
        {
            return "SettiMurari";
        }

        /// <summary>
        /// add requests an object with the literal code 3084 and casts the result to this class, so
        /// that number and this one must stay equal; commands and drawing links also carry this
        /// value.
        /// </summary>
        public override int csiType()
        {
            return 3084;
        }
        /// <summary>
        /// Same icon index whatever the mode.
        /// </summary>
        public override int getIcon(int mode) { return 128; }

        /// <summary>
        /// Starts with objectName, a dot and Nome, then adds lines only when mode.viewmodeName
        /// equals one of six exact names. Any other name, including view modes that getShape2D and
        /// getShape3D recognise by substring, gives only the header line.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string txt = objectName() + "." + Nome;
            if (mode.viewmodeName == "Geometria setti")
            {
                txt += "\r\n" + String.Format("L={0:0.##} A={1:0.##}", L, A);
                txt += "\r\n" + String.Format("Kx={0:0.##} Ky={1:0.##}", Kx, Ky);
                txt += "\r\n" + String.Format("Peso={0:0.##} Q={1:0.##}", GG, Q);
                // The floor-load line appears only when at least one of Qsx, Qdx and Qb is
                // nonzero, so piers without those loads get a shorter tooltip.
                if((Qsx != 0)|| (Qdx != 0) || (Qb != 0)) txt += "\r\n" + String.Format("Qsx={0:0.##} Qdx={1:0.##} Qb={2:0.##}", Qsx, Qdx, Qb);
            }
            else if (mode.viewmodeName == "Verifiche nel piano")
            {
                txt += "\r\n" + String.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned1, Med1, Ved1);
                txt += "\r\n" + String.Format("Impegno={0:0.##}", Impegno1);
            }
            else if (mode.viewmodeName == "Verifiche fuori piano")
            {
                txt += "\r\n" + String.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned2, Med2, Ned2);
                txt += "\r\n" + String.Format("Impegno={0:0.##}", Impegno2);
            }
            else if (mode.viewmodeName == "Verifiche deformazioni")
            {
                // Displacements and the ratio use seven decimals; under the 0.## pattern used
                // elsewhere a value such as 0.0012345 would print as 0.
                txt += "\r\n" + String.Format("Ved={0:0.##} dx={1:0.#######} dy={2:0.#######} r={3:0.#######}", Ved3, dx_SLD, dy_SLD, r);
                txt += "\r\n" + String.Format("Impegno={0:0.##}", Impegno3);
            }
            else if (mode.viewmodeName == "Verifiche locali")
            {
                txt += "\r\n" + String.Format("agDLV={0:0.##} agCLV={1:0.##}", ag_DLV, ag_CLV);
                txt += "\r\n" + String.Format("Impegno={0:0.##}", Impegno4);
            }
            else if (mode.viewmodeName == "Verifiche terreno")
            {

                txt += "\r\n" + String.Format("Ndf={0:0.##} SxT={1:0.##} SyT={2:0.##}", Ndf_sism, SxT_sism, SyT_sism);
                txt += "\r\n" + String.Format("Impegno={0:0.##}", Impegno5);
            }
            return txt;
        }

        /// <summary>
        /// Returns the base list plus names hidden for this extension and floor: P unless the
        /// extension is "apevani"; the five Impegno values and Ned1, Med1, Ved1 unless it is
        /// "edimur"; and B and Lt unless isPrimoPiano(Piano) holds. Extensions are compared
        /// case-sensitively with Equals.
        /// </summary>
        public override string[] getHideProperties()
        {
            // Copies the base array into a new list, so the additions below leave whatever the
            // base returned unchanged.
            List<string> list = new List<string>( base.getHideProperties() );
            // semplifica per Vani
            if (!getExt().Equals("apevani"))
            {
                list.AddRange(new String[] { "P" });
            }
            if (!getExt().Equals("edimur"))
            {
                list.AddRange(new String[] { "Impegno1", "Impegno2", "Impegno3", "Impegno4", "Impegno5", "Ned1", "Med1", "Ved1" });
            }
            if (!isPrimoPiano(Piano))
            {
                list.AddRange(new String[] { "B", "Lt" });
            }
            return list.ToArray();
        }

        /// <summary>
        /// Length is stored by add. With t it gives A; it is squared in calcMu and calcKm and is
        /// the divisor of H in calcVt.
        /// </summary>
        [SdMAttribute(uSdM.m,uSdM.ft)]
        [DisplayName("Lunghezza"), Description("Lunghezza del setto")]
        [Category("B) Geometria"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double L { get { return getVarD("L"); } }
        /// <summary>
        /// Height is stored by add. It divides 2*Mu in Vpf and is cubed in the denominator of
        /// calcKm.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza"), Description("Altezza del setto")]
        [Category("B) Geometria"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double H { get { return getVarD("H"); } }
        /// <summary>
        /// Thickness is derived on every read from the wall's Spessore divided by 100 (30 gives
        /// 0.3) and stored back with setVarD. Without a wall it becomes 0, which makes A, sigma and
        /// Vt zero.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore"), Description("Spessore del setto")]
        [Category("B) Geometria"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double t
        {
            get
            {
                csiMuro muro = getMuro();
                if (muro != null) return setVarD("t", getMuro().Spessore/100);
                return setVarD("t", 0);
            }
        }
        /// <summary>
        /// Lf and Bf are the only geometry values here with setters; the foundation pressure
        /// descriptions below divide N by Bf*Lf.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza fondazione"), Description("Lunghezza della fondazione")]
        [Category("B) Geometria"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Lf
        {
            get { return getVarD("Lf");}
            set { setVar("Lf", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Larghezza fondazione"), Description("Larghezza fondazione")]
        [Category("B) Geometria"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Bf
        {
            get { return getVarD("Bf"); }
            set { setVar("Bf", value); }
        }
        /// <summary>
        /// Tributary length is stored by add; checkCarichi multiplies both muro.Q and the band
        /// weight by it.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza di pertinenza"), Description("Lunghezza di pertinenza del muro")]
        [Category("B) Geometria"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Lp { get { return getVarD("Lp"); } }
        /// <summary>
        /// Plan area L*t is recomputed on each read, so L=4 and t=0.3 give 1.2. It is the divisor
        /// in sigma and, scaled by 10000, the area term in calcKm.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area in pianta"), Description("Area in pianta del setto")]
        [Category("B) Geometria"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double A { get { return setVarD("A", L * t); } }

        /// <summary>
        /// In this class Q, P and GG are written only by checkCarichi. Qsx, Qdx and Qb are only
        /// read, for the tooltip and the draw-mode-11 sketch.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico muro"), Description("Carico totale sul muro")]
        [Category("C) Carichi"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Q { get { return getVarD("Q"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico solai sx"), Description("Carico dovuto ai solai di sinistra")]
        [Category("C) Carichi"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Qsx { get { return getVarD("Qsx"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico solai dx"), Description("Carico dovuto ai solai di destra")]
        [Category("C) Carichi"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Qdx { get { return getVarD("Qdx"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico balconi"), Description("Carico dovuto ai balconi")]
        [Category("C) Carichi"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Qb { get { return getVarD("Qb"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso proprio fascia"), Description("Peso proprio della fascia di piano")]
        [Category("C) Carichi"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double P { get { return getVarD("P"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso proprio maschio"), Description("Peso proprio del maschio murario: 1/2")]
        [Category("C) Carichi"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double GG { get { return getVarD("GG"); } }
        /// <summary>
        /// Axial force is the sum Q+P+GG, recomputed on each read. For example, 207.6+0+32.4 gives
        /// 240, which feeds sigma.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Sforzo normale"), Description("Sforzo normale")]
        [Category("C) Carichi"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double N { get { return setVarD("N", Q + P + GG); } }
        /// <summary>
        /// Vx, Vy and e1 are read-only wrappers over stored variables that nothing in this class
        /// writes.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Sforzo di taglio lungo x"), Description("Sforzo di taglio lungo x")]
        [Category("L) Forze sismiche"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Vx { get { return getVarD("Vx"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Sforzo di taglio lungo y"), Description("Sforzo di taglio lungo y")]
        [Category("L) Forze sismiche"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Vy { get { return getVarD("Vy"); } }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Eccentricità trasversale"), Description("Eccentricità trasversale dovuta ai carichi trasversale ed alle tolleranze di esecuzione")]
        [Category("C) Carichi"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double e1 { get { return getVarD("e1"); } }


        //  W R A P P E R   R E S I S T E N Z E
        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Resistenza a taglio"), Description("Resistenza media a taglio della muratura")]
        [Category("R) Resistenza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double tod { get { return getVarD("tod"); } }
        /// <summary>
        /// fd, like tod, is written by checkMateriali. calcMu scales fd by 1,000,000, and calcVt
        /// uses 1.5 times tod times 1000.
        /// </summary>
        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Resistenza a compressione"), Description("Resistenza media a compressione della muratura")]
        [Category("R) Resistenza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double fd { get { return getVarD("fd"); } }
        /// <summary>
        /// Returns N/A, or 0 when A is not positive, so a pier with zero length or no wall gets
        /// sigma 0 rather than a division by zero. N=240 and A=1.2 give 200.
        /// </summary>
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Tensione normale"), Description("Tensione normale al setto")]
        [Category("R) Resistenza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double sigma
        {
            get
            {
                double sigma = 0;
                if (A > 0)
                    sigma = N / A;

                return setVarD("sigma", sigma);
            }
        }
        /// <summary>
        /// Vt, Vpf, Vu and Mu recompute their whole chain on every read and store the results.
        /// Reading Vu therefore runs calcVt and calcMu and refreshes Vt, Mu and Vpf as well.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione tagliante"), Description("Azione tagliante")]
        [Category("R) Resistenza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Vt { get { return setVarD("Vt", calcVt()); } }

        /// <summary>
        /// Shear that causes flexural failure, 2*Mu/H; with Mu=423.53 and H=3 it is 282.35.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione tagliante pressoflessione"), Description("Azione tagliante che produce rottura per pressoflessione")]
        [Category("R) Resistenza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Vpf { get { return setVarD("Vpf", 2 * Mu / H); } }

        /// <summary>
        /// Takes the smaller of the two failure shears; with Vt=274.95 and Vpf=282.35, Vu is 274.95
        /// and shear governs.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio ultimo"), Description("Taglio ultimo")]
        [Category("R) Resistenza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Vu { get { return setVarD("Vu", Math.Min(Vt, Vpf)); } }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento ultimo"), Description("Momento ultimo")]
        [Category("R) Resistenza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Mu { get { return setVarD("Mu", calcMu()); } }
        /// <summary>
        /// Kx and Ky are only read here; calcKm returns its stiffness without storing it.
        /// </summary>
        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Kx"), Description("Kx")]
        [Category("K) Rigidezza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Kx { get { return getVarD("Kx"); } }
        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Ky"), Description("Ky")]
        [Category("K) Rigidezza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Ky { get { return getVarD("Ky"); } }
        /// <summary>
        /// E and G are written by checkMateriali; calcKm returns 0 when either is zero.
        /// </summary>
        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Modulo E"), Description("Modulo di elasticità normale")]
        [Category("K) Rigidezza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double E { get { return getVarD("E"); } }
        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Modulo G"), Description("Modulo di elasticità tangenziale")]
        [Category("K) Rigidezza"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double G { get { return getVarD("G"); } }

        //  V E R I F I C H E

        // Verifiche nel piano
        [DisplayName("L'/L"), Description("Zona compressa")]
        [Category(catVerifichePiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double B { get { return getVarD("B"); } }
        /// <summary>
        /// The verification results from here down are read-only in this class. The five Impegno
        /// values choose the colour bands in getShape2D and getShape3D, and they appear in the
        /// table columns set by checkActionCommand.
        /// </summary>
        [DisplayName("Ned"), Description("Valore dello sforzo normale")]
        [Category(catVerifichePiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Ned1 { get { return getVarD("Ned1"); } }
        [DisplayName("Ved"), Description("Valore del taglio")]
        [Category(catVerifichePiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Ved1 { get { return getVarD("Ved1"); } }
        [DisplayName("Med"), Description("Valore del momento")]
        [Category(catVerifichePiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Med1 { get { return getVarD("Med1"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio ultimo"), Description("Taglio ultimo")]
        [Category(catVerifichePiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Vu1 { get { return getVarD("Vu1"); } }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento ultimo"), Description("Momento ultimo")]
        [Category(catVerifichePiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Mu1 { get { return getVarD("Mu1"); } }
        [DisplayName("Impegno"), Description("Valore dell'impegno")]
        [Category(catVerifichePiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Impegno1 { get { return getVarD("Impegno1"); } }


        // Verifiche fuori piano
        [DisplayName("Accelerazione"), Description("Accelerazione di calcolo")]
        [Category(catVerificheFuoriPiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Sa2 { get { return getVarD("Sa2"); } }
        [SdMAttribute(uSdM.sec, uSdM.sec)]
        [DisplayName("Periodo proprio"), Description("Periodo proprio dell'elemento")]
        [Category(catVerificheFuoriPiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Ta2 { get { return getVarD("Ta2"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Forza sismica"), Description("Forza sismica per peso dell'elemento")]
        [Category(catVerificheFuoriPiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Fa2 { get { return getVarD("Fa2"); } }
        [DisplayName("Tensione normale"), Description("Tensione normale")]
        [Category(catVerificheFuoriPiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double So2 { get { return getVarD("So2"); } }
        [DisplayName("Ned"), Description("Valore dello sforzo normale")]
        [Category(catVerificheFuoriPiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Ned2 { get { return getVarD("Ned2"); } }
        [DisplayName("Med"), Description("Valore del momento")]
        [Category(catVerificheFuoriPiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Med2 { get { return getVarD("Med2"); } }
        [DisplayName("Momento resistente"), Description("Momento resistente")]
        [Category(catVerificheFuoriPiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Mu2 { get { return getVarD("Mu2"); } }
        [DisplayName("Impegno"), Description("Valore dell'impegno")]
        [Category(catVerificheFuoriPiano), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Impegno2 { get { return getVarD("Impegno2"); } }

        // Verifiche deformazioni
        [DisplayName("Spostamento dx"), Description("Spostamento dx SLD")]
        [Category(catVerificheDeformazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(6)]
        public double dx_SLD { get { return getVarD("dx_SLD"); } }
        [DisplayName("Spostamento dy"), Description("Spostamento dy SLD")]
        [Category(catVerificheDeformazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(6)]
        public double dy_SLD { get { return getVarD("dy_SLD"); } }
        [DisplayName("Rapporto s/h"), Description("Rapporto spostamento max su altezza")]
        [Category(catVerificheDeformazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(6)]
        public double r { get { return getVarD("r"); } }
        [DisplayName("Ved"), Description("Valore del taglio")]
        [Category(catVerificheDeformazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Ved3 { get { return getVarD("Ved3"); } }
        [DisplayName("Impegno"), Description("Valore dell'impegno")]
        [Category(catVerificheDeformazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Impegno3 { get { return getVarD("Impegno3"); } }

        // Verifica locali
        [DisplayName("Ta"), Description("Periodo proprio di oscillazione della lastra incernierata al centro")]
        [Category(catVerificheLocali), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Ta { get { return getVarD("Ta"); } }
        [DisplayName("K(Ta,T1)"), Description("Coeff. K(Ta,T1) come definito al C7.2.11 Circ.7/2019")]
        [Category(catVerificheLocali), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double K_tat1 { get { return getVarD("K_tat1"); } }
        [DisplayName("ag DLV"), Description("Domanda di accelerazione allo SLV ag*CSP, riferita al suolo")]
        [Category(catVerificheLocali), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double ag_DLV { get { return getVarD("ag_DLV"); } }
        [DisplayName("ag CLV"), Description("Capacità accelerazione di attivazione allo SLV")]
        [Category(catVerificheLocali), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double ag_CLV { get { return getVarD("ag_CLV"); } }
        [DisplayName("Impegno"), Description("Valore dell'impegno")]
        [Category(catVerificheLocali), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Impegno4 { get { return getVarD("Impegno4"); } }
        
        // Verifiche terreno
        [DisplayName("Pressione in fondazione"), Description("Pressione in fondazione nella combinazione fondamentale\nN/(Bf*Lf)")]
        [Category(catVerificheFondazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double SoT { get { return getVarD("SoT"); } }
        [DisplayName("Scarichi in fondazione"), Description("Scarichi in fondazione nella combinazione sismica")]
        [Category(catVerificheFondazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Ndf_sism { get { return getVarD("Ndf_sism"); } }
        [DisplayName("Pressione in fondazione"), Description("Pressione in fondazione nella combinazione sismica\nN/(Bf*Lf)")]
        [Category(catVerificheFondazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double So_sism { get { return getVarD("So_sism"); } }
        [DisplayName("Pressione lungo x"), Description("Pressione in fondazione dovuta al sisma lungo x\nMb|XG-x|/JGyf")]
        [Category(catVerificheFondazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Sx_sism { get { return getVarD("Sx_sism"); } }
        [DisplayName("Pressione lungo y"), Description("Pressione in fondazione dovuta al sisma lungo y\nMb|YG-y|/JGxf")]
        [Category(catVerificheFondazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Sy_sism { get { return getVarD("Sy_sism"); } }
        [DisplayName("Pressione totale lungo x"), Description("Pressione totale in fondazione dovuta al sisma lungo x\nMb|XG-x|/JGyf")]
        [Category(catVerificheFondazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double SxT_sism { get { return getVarD("SxT_sism"); } }
        [DisplayName("Pressione totale lungo y"), Description("Pressione totale in fondazione dovuta al sisma lungo y\nMb|YG-y|/JGxf")]
        [Category(catVerificheFondazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double SyT_sism { get { return getVarD("SyT_sism"); } }
        [DisplayName("Impegno"), Description("Valore dell'impegno\nMax[SoT;SxT;SyT]/qlim")]
        [Category(catVerificheFondazioni), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Impegno5 { get { return getVarD("Impegno5"); } }


        /// <summary>
        /// Adds five read-only table commands, modes 1 to 5, each keyed by its title, to whatever
        /// the base returns; checkActionCommand later maps the mode to the table's columns. For
        /// "edimur" files it also adds "Pesi e carichi" with draw mode 11, the only mode that draw
        /// handles itself.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> actionCommand = base.getCommands();
            // A null base result is replaced, so the Add calls below have a dictionary to write
            // into.
            if (actionCommand == null) actionCommand = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;
            // A new command object is built for each entry; if one instance were reused, every key
            // would point to the last configuration.
            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 1;
            ac.title = "Verifiche nel piano";
            ac.menu_group = "Tabelle";
            ac.icon = 1343;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            // Dictionary.Add throws if the same title is already present, so titles must not clash
            // with those the base registered.
            actionCommand.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 2;
            ac.title = "Verifiche fuori dal piano";
            ac.menu_group = "Tabelle";
            ac.icon = 1344;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            actionCommand.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 3;
            ac.title = "Verifiche deformazioni";
            ac.menu_group = "Tabelle";
            ac.icon = 1345;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            actionCommand.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 4;
            ac.title = "Verifiche locali";
            ac.menu_group = "Tabelle";
            ac.icon = 1346;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            actionCommand.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 5;
            ac.title = "Verifiche fondazione";
            ac.menu_group = "Tabelle";
            ac.icon = 1347;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            actionCommand.Add(ac.title, ac);


            if (getExt() == "edimur")
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Pesi e carichi";
                // Draw mode 11 sends this command to the branch of draw that sketches the loads.
                ac.drawmode = 11;
                ac.icon = 1058;
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                actionCommand.Add(ac.title, ac);
            }
            return actionCommand;
        }

        /// <summary>
        /// For table commands (cmd 1), sets the column list according to ac.mode and returns the
        /// same object. Other commands, and modes above 5, pass through with columns unchanged.
        /// Mode 0 lists loads for "edimur" files and geometry, resistances and moduli otherwise.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    if (getExt() == "edimur")
                        ac.columns = "Nome;Piano;Muro;L;A;Q;P;GG;Qs";
                    else
                        ac.columns = "Nome;Muro;L;H;K;De;Du;t;Lp;A;Q;P;GG;N;tod;fd;sigma;Vt;Vpf;Vu;Mu;E;G";
                }
                else if (ac.mode == 1) ac.columns = "Nome;Piano;Muro;Ned1;Ved1;Med1;Mu1;Vu1;Impegno1";
                else if (ac.mode == 2) ac.columns = "Nome;Piano;Muro;Impegno2";
                else if (ac.mode == 3) ac.columns = "Nome;Piano;Muro;dx_SLD;dy_SLD;r;Impegno3";
                else if (ac.mode == 4) ac.columns = "Nome;Piano;Muro;Impegno4";
                else if (ac.mode == 5) ac.columns = "Nome;Piano;Muro;Impegno5";
            }
            return ac;
        }
        /// <summary>
        /// Obtains an object of code 3084 from the component and casts it, gives it a new data row
        /// and defaults, and names and links it to the wall and floor when a wall is given. It then
        /// stores L, H and Lp and only after that registers it with addNewObject. Loads are not set
        /// here, so checkCarichi has to run before they are meaningful.
        /// </summary>
        public static csiSettoMurario add(csiComponent component, csiMuro muro, double x, double L, double H, double Lp)
        {
            csiSettoMurario s = (csiSettoMurario)component.getObject(3084, 0);
            // setDefault runs before the setVar calls below, so the given L, H and Lp are the
            // values that remain.
            s.createDataRow(); s.setDefault();

            String x_piano = component.getCurrentObjectName(400);
            
            // The name is set only when a current floor name is returned and a wall is given.
            if (x_piano != "" && muro != null) s.Nome = component.getNextNameF(s.csiType(), muro.Nome + "-", "Piano", x_piano);
            // Muro and Piano are copied only when a wall is given; otherwise the pier keeps the
            // defaults for them.
            if (muro != null) { s.Muro = muro.Nome; s.Piano = muro.getPiano(); }

            s.setVar("L", L);
            s.setVar("H", H);
            s.setVar("Lp", Lp);
            component.addNewObject(s);

            return s;
        }

        /// <summary>
        /// Derives design values from the pier's own typology: tau0, fm, E and G are each
        /// multiplied by cm and divided by fc, and E and G also by rf. For example, cm=1, fc=1.35
        /// and fm=2.7 give fd=2. Without a typology nothing is written and earlier values stay. The
        /// locals hide the properties of the same name, and the results are stored with setVarD.
        /// </summary>
        public void checkMateriali(double cm, double fc, double rf)
        {
            csiTipologia tipol = getTipologia();
            if (tipol != null)
            {
                double tod = cm * tipol.getParameter("tau0") / fc;
                double fd = cm * tipol.getParameter("fm") / fc;
                double E = cm * tipol.getParameter("E") / fc * rf;
                double G = cm * tipol.getParameter("G") / fc * rf;
                setVarD("tod", tod);
                setVarD("fd", fd);
                setVarD("G", G);
                setVarD("E", E);
            }
        }

        /// <summary>
        /// Computes loads from the wall's typology rather than the pier's: Q is muro.Q*Lp, P is
        /// ps*muro.hf*t*Lp and GG is half of L*H*t*ps. With ps=18, L=4, H=3 and t=0.3, GG =
        /// 4*3*0.3*18/2 = 32.4. Without a wall or wall typology, the stored loads are left
        /// unchanged.
        /// </summary>
        public void checkCarichi()
        {
            csiMuro muro = getMuro();
            if (muro != null)
            {
                // Reading this.t also refreshes the stored t from the wall.
                double t = this.t; // spessore setto
                csiTipologia tipol = muro.getTipologia();
                if (tipol != null)
                {
                    // Peso della muratura
                    double ps = tipol.getParameter("ps");
                    double _Q = muro.Q * Lp;
                    double P = ps * muro.hf * t * Lp;
                    double GG = L * H * t * ps / 2;
                    // setta peso proprio
                    setVar("Q", _Q);
                    setVar("P", P);
                    setVar("GG", GG);
                }
            }
        }
        /// <summary>
        /// Calcola rigidezza tagliante
        /// </summary>
        public override double calcKm(double cm, double fc, double rf)
        {
            // Stiffness G*A*E*L² / (H³*G + 1.2*H*E*L²), combining a bending term (H³*G) and a
            // shear term (1.2*H*E*L²). It uses moduli divided by 10, area in cm², lengths times
            // 100, and a final factor of 100. Returns 0 when H, G, E or L is zero, which also
            // keeps the denominator from being zero.
            double Kx = 0;
            if ((this.H == 0) || (this.G == .0) || (this.E == 0)) return Kx;

            double L = this.L;
            if (L == 0) return Kx;

            double _E = E / 10; // 1 t/cm² = 10 MPa
            double _G = G / 10; // 1 t/cm² = 10 MPa
            double _A = A * 10000; // cm² = A * 100²

            // Example: E=1500, G=500, L=4, H=3 and A=1.2 give _E=150, _G=50 and _A=12000. The
            // numerator is 50*12000*150*400² = 1.44e13 and the denominator is 300³*50 +
            // 1.2*300*150*400² = 9.99e9, so Kx ≈ 1441.4*100 ≈ 144144.
            Kx = ( _G * _A * _E * Math.Pow(L * 100, 2)) / (Math.Pow(H * 100, 3) * _G + 1.2 * (H * 100) * _E * Math.Pow(L * 100, 2)) * 100;

            return Kx;
        }

        // Formula di Turnsek-Cacovic 1971
        public override double calcVt()
        {
            // Cracking shear L*t*1.5*tod*1000/hl*sqrt(1+sigma/(1.5*tod*1000)), where hl is H/L
            // clamped to the range 1 to 1.5. It relies on t, sigma and tod, so checkCarichi and
            // checkMateriali must have run first.
            double Vt = 0;   // taglio di fessurazione

            // rapporto h/l
            double hl = H / L;
            // L=4 and H=3 give 0.75, raised to 1; H=7.5 gives 1.875, cut to 1.5. With L=0 and
            // positive H the ratio is infinite and is cut to 1.5, while the factor L still makes
            // Vt 0.
            if (hl < 1) hl = 1;
            else if (hl > 1.5) hl = 1.5;

            // tod=0.1 gives 150; with L=4, t=0.3, hl=1 and sigma=200, Vt =
            // 4*0.3*150*sqrt(1+200/150) ≈ 180*1.5275 ≈ 274.95.
            double secondo_termine = 1.5 * (tod * 1000); // resistenza media a taglio
            // Taglio di fessurazione
            Vt = L * t * secondo_termine / hl * Math.Sqrt(1 + sigma / (secondo_termine));

            return Vt;
        }
        /// <summary>
        /// Piecewise shear for a displacement: it rises linearly with slope Vu/De up to De, stays
        /// at Vu from De to Du inclusive, and is 0 beyond Du. De=0.002, Vu=274.95 and delta=0.001
        /// give 137.475. A negative delta stays on the linear branch and gives a negative value.
        /// </summary>
        public override double getV(double delta)
        {
            if (delta > Du) return 0;
            if (delta >= De && delta <= Du)
                return Vu;

            double B = Vu / De;
            return B * delta;
        }
        /// <summary>
        /// sigma times 1000 and fd times 1,000,000 enter sigma*L²*t/2*(1 - sigma/(0.85*fd)), and
        /// the result is divided by 1000. With sigma=200, fd=2, L=4 and t=0.3: 200000*16*0.15 =
        /// 480000, times 1-200000/1700000 ≈ 0.8824 is ≈ 423529, so Mu ≈ 423.53. sigma=0 gives 0,
        /// and the result turns negative once the scaled sigma exceeds 0.85 times the scaled fd.
        /// </summary>
        public override double calcMu()
        {
            double Mu = 0;              // momento di fessurazione
            double _fd = fd * 1000000;
            double _sigma = sigma*1000; // sforzo normale in kN/m²
            Mu =  _sigma * Math.Pow(L, 2) * t / 2 * (1 - _sigma / ( 0.85 * _fd));
            Mu /= 1000;

            return Mu;
        }
        /// <summary>
        /// The same curve as getV as three points (0,0), (De,Vu) and (Du,Vu); the drop to zero past
        /// Du is not in the list. Reading Vu recomputes the resistance chain.
        /// </summary>
        public override List<point2D> getVdPoints()
        {
            List<point2D> points = new List<point2D>();

            points.Add(new point2D(0, 0));
            points.Add(new point2D(De, Vu));
            points.Add(new point2D(Du, Vu));

            return points;
        }
        /// <summary>
        /// Each call recomputes Vu, and with it calcVt and calcMu.
        /// </summary>
        public override double getVu()
        {
            return this.Vu;
        }
        /// <summary>
        /// Builds the plan symbol: the axis between local offsets -L/2 and L/2 around (X, Y) at
        /// angle alfa, drawn as a multiline of width t, with an info block at its midpoint and a
        /// colour from the Impegno of the active view mode. Points are shifted so the first axis
        /// point becomes the origin, and the finished shape is translated back there.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            double t = this.t;
            csiColor color = csiColor.green;
            csiShape2D shape = new csiShape2D(this);
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            // Recupero Stile
            csiStile stile = component.getStile(Stile, objectName());
            csiTipologia tipologia = null;
            if (Tipologia != "" && !Tipologia.Equals("")) tipologia = component.getTipologia(Tipologia, false);

            // The style's plan colour replaces the default green only in draw mode 0 and only when
            // the style's Elemento matches this object kind.
            if (stile != null && stile.Elemento.Equals(objectName()))
            {
                if (mode.drawmode == 0)
                {
                    color = stile.ColoreLineaPianta;
                }
            }

            shape.color = color;
            //
            // Disegno solo l'asse
            //
            double x0 = 0, y0 = 0;
            double x1 = 0, y1 = 0;
            // alfa is converted from degrees to radians, and the two ends are obtained from the
            // offsets -L/2 and L/2 with a second offset of 0.
            EdiMur.TrasformaCoordinate(X, Y, alfa * Math.PI / 180, -L / 2, 0, ref x0, ref y0);
            EdiMur.TrasformaCoordinate(X, Y, alfa * Math.PI / 180, L / 2, 0, ref x1, ref y1);
            point3D[] pts_0 = { new point3D(x0, y0),new point3D(x1, y1) };

            // Imposto il colore
            bool bRes = false;
            double impegno = 0;
            string colore = "Standard";
            // The view mode name is matched by substring in this order and the first match wins. A
            // name that matches none leaves bRes false and the colour "Standard".
            if (mode.viewmodeName.Contains("nel piano"))
            {
                impegno = Impegno1;
                bRes = true;
            }
            else if (mode.viewmodeName.Contains("fuori piano"))
            {
                impegno = Impegno2;
                bRes = true;
            }
            else if (mode.viewmodeName.Contains("deformazioni"))
            {
                impegno = Impegno3;
                bRes = true;
            }
            else if (mode.viewmodeName.Contains("locali"))
            {
                impegno = Impegno4;
                bRes = true;
            }
            else if (mode.viewmodeName.Contains("terreno"))
            {
                impegno = Impegno5;
                bRes = true;
            }
            if ( bRes)
            {
                // Each band includes its upper bound: 0.4 is yellow, 0.55 orange and 1.0
                // "ColorCiano", while anything above 1.0 is black. Zero or negative values are
                // green.
                if (impegno <= 0.2) colore = "ColorGreen";
                else if (impegno <= 0.4) colore = "ColorYellow";
                else if (impegno <= 0.6) colore = "ColorOrange";
                else if (impegno <= 0.8) colore = "ColorFucsia";
                else if (impegno <= 1.0) colore = "ColorCiano";
                else colore = "ColorBlack";
            }
            // Each point is copied into a new object, so the shift below leaves pts_0 at its plan
            // coordinates for the final translate.
            point3D[] ptAsse_0 = new point3D[pts_0.Length];
            for (int an = 1; an <= ptAsse_0.Length; an++)
            {
                ptAsse_0[an - 1] = new point3D(pts_0[an - 1].x, pts_0[an - 1].y, pts_0[an - 1].z);
            }
            // Walks the copy backwards so the first point, used as the origin, is shifted last. In
            // forward order it would become (0,0) first and the second point would not move. For
            // example, (10,5) and (14,5) become (0,0) and (4,0).
            foreach (selbeZa.point3D point in ptAsse_0.Reverse())
            {
                point.x -= ptAsse_0[0].x;
                point.y -= ptAsse_0[0].y;
            }
            double zblocco = 0;
            double scala = 1;
            string layer_info = getLayerName(mode) + ".TESTI";
            // The angle from calcAngle is multiplied by 180/π to rotate the block in degrees.
            double ang = (geometry.calcAngle(ptAsse_0[0].x, ptAsse_0[0].y, ptAsse_0[1].x, ptAsse_0[1].y) * 180 / Math.PI);
            // The info block sits at the midpoint of the shifted axis, e.g. (2,0); zblocco adds no
            // offset and scala keeps scale 1.
            shape.addAuxiliaryBlock((ptAsse_0[0].x + ptAsse_0[1].x) / 2 + zblocco, (ptAsse_0[0].y + ptAsse_0[1].y) / 2 + zblocco, this.component.getBlocksPath() + "infoMuro.dwg", scala, scala, ang, layer_info);
            // The multiline is as wide as the pier's thickness. The translation that follows moves
            // the shape to the first plan point, plus rif's offset when rif is given.
            shape.setMultiline(colore, ptAsse_0, false, t, 0, "");

            // recupero la traslazione dell'asse
            if (rif != null) shape.translate(rif.x + pts_0[0].x, rif.y + pts_0[0].y);
            else shape.translate(pts_0[0].x, pts_0[0].y);

            return shape;
        }

        /// <summary>
        /// Returns null when the pier has no typology. Otherwise it lifts the two axis points to
        /// the lower level of the pier's floor and extrudes them with makeWallXY to thickness t and
        /// height H. It uses the same Impegno bands as getShape2D, but with acqua up to 1.0 and
        /// grey above.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tipol = getTipologia();
            if (tipol == null) return null;

            csiShape3D shape = new csiShape3D();

            // Trasformo il muro in due punti
            double x0 = 0, y0 = 0;
            double x1 = 0, y1 = 0;
            EdiMur.TrasformaCoordinate(X, Y, alfa * Math.PI / 180, -L / 2, 0, ref x0, ref y0);
            EdiMur.TrasformaCoordinate(X, Y, alfa * Math.PI / 180, L / 2, 0, ref x1, ref y1);
            point3D[] pts_0 = { new point3D(x0, y0), new point3D(x1, y1) };

            double z_p = 0;
            // Without a floor object the wall starts at level 0.
            csiPiano piano = (csiPiano)getObjPiano();
            if (piano != null)
                z_p = piano.getQuotaInferiore();

            // Traslo i punti in quota
            point3D[] pts = new point3D[pts_0.Length];
            for (int an = 1; an <= pts.Length; an++)
            {
                pts[an - 1] = new point3D(pts_0[an - 1].x, pts_0[an - 1].y, z_p + pts_0[an - 1].z );
            }


            // Starts with the foreground colour, replaced by the style's 3D colour when set, and
            // then by the band colour when the view mode names a check.
            shape.color = csiColor.foreground;
            // Estraggo il colore dal muro
            csiStile stile = component.getStile(Stile);
            if (stile != null)
            {
                if (stile.Colore3D != null) shape.color = stile.Colore3D;
            }
            // Imposto il colore
            bool bRes = false;
            double impegno = 0;
            if (mode.viewmodeName.Contains("nel piano"))
            {
                impegno = Impegno1;
                bRes = true;
            }
            else if(mode.viewmodeName.Contains("fuori piano"))
            {
                impegno = Impegno2;
                bRes = true;
            }
            else if (mode.viewmodeName.Contains("deformazioni"))
            {
                impegno = Impegno3;
                bRes = true;
            }
            else if (mode.viewmodeName.Contains("locali"))
            {
                impegno = Impegno4;
                bRes = true;
            }
            else if (mode.viewmodeName.Contains("terreno"))
            {
                impegno = Impegno5;
                bRes = true;
            }
            if(bRes)
            {
                if (impegno <= 0.2) shape.color = csiColor.green;
                else if (impegno <= 0.4) shape.color = csiColor.yellow;
                else if (impegno <= 0.6) shape.color = csiColor.orange;
                else if (impegno <= 0.8) shape.color = csiColor.fucsia;
                else if (impegno <= 1.0) shape.color = csiColor.acqua;
                else shape.color = csiColor.grey;
            }
            shape.makeWallXY(pts, t, H, 0, getLayerName(mode), null);
            // The wall is moved only when rif is given, by rif's offset plus getX, getY and getZ
            // for the draw mode.
            if (rif != null) shape.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));

            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);

            return shape;
        }

        /// <summary>
        /// Draws its own sketch only in draw mode 11, the mode of the "Pesi e carichi" command;
        /// every other mode goes to the base drawing.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (mode.drawmode != 11)
            {
                base.draw(mode);
                return;
            }

            IEdsCADView cad = mode.cadView();
            csiObject add_data = component.getDrawObject(mode.view);

            // Creates the pier's layer, switches to it and keeps the previous layer name in
            // layer0, so everything drawn until the end lands on the pier's layer.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string layer0 = mode.view.changeLayer(getLayerName(mode));

            // io non mi muovo
            cad.setLink(getLink()); cad.setTooltip(getTooltip(mode));
            // Elevation rectangle L by H at the origin, then a cross-section t by H placed at
            // 1.5*L. For L=4 and t=0.3 it spans x=6 to 6.3, so the two never overlap for positive
            // sizes.
            cad.addRectangle(csiColor.foreground, "VUOTO",0, 0,L, H, 0);
            // muro
            cad.setLink(getLink()); cad.setTooltip(getTooltip(mode));
            cad.addRectangle(csiColor.foreground, "VUOTO", 1.5*L, 0, t, H, 0);
            cad.addText(1.5 * L + t/2, H/2, String.Format("GG={0:0.##}", GG), 0.1);
            cad.addLine(1.5 * L + t / 2, H/2, 1.5 * L + t / 2, H / 2 - 0.5);
            cad.addBlock3d(1.5 * L + t / 2, H / 2 - 0.5,0, "VDDIM_DEFAULT", 0.1, 0.1, -Math.PI/2, "", false);

            // Slab loads are drawn only when nonzero: Qsx at the section's left edge and Qdx at
            // its right edge. Each has a line from 0.5 above the top down to H, with an arrow
            // block there.
            if (Qsx != 0)
            {
                cad.addText(1.5 * L - 0.5, H + 0.5, String.Format("Qsx={0:0.##}", Qsx), 0.1);
                cad.addLine(1.5 * L , H + 0.5, 1.5 * L, H);
                cad.addBlock3d(1.5 * L, H, 0, "VDDIM_DEFAULT", 0.1, 0.1, -Math.PI / 2, "", false);

            }

            if (Qdx != 0)
            {
                cad.addText(1.5 * L + t, H + 0.5, String.Format("Qdx={0:0.##}", Qdx), 0.1);
                cad.addLine(1.5 * L + t, H + 0.5 , 1.5 * L + t, H);
                cad.addBlock3d(1.5 * L + t, H , 0, "VDDIM_DEFAULT", 0.1, 0.1, -Math.PI / 2, "", false);
            }

            // The total load Q is labelled just below the top of the elevation rectangle at
            // midspan, with its arrow ending on the top edge.
            cad.addText(L/2, H - 0.1, String.Format("Q={0:0.##}", Q), 0.1);
            cad.addLine(L / 2, H + 0.5, L / 2, H);
            cad.addBlock3d(L / 2, H, 0, "VDDIM_DEFAULT", 0.1, 0.1, -Math.PI / 2, "", false);


            // Restores the layer that was active before this method.
            mode.view.changeLayer(layer0);

        }

        //  Classe di conversione
        #region CLASSE DI CONVERSIONE STRINGA=>OGGETTO
        private class objStringConverter: StringConverter
        {
            // Indicates this supports a standard set of values.
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            // Indicates this is an exclusive list
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            // Permit users to pick only values from the standard list
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
        #endregion
    }
}
