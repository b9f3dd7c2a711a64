/*
 * Holds the ultimate-limit-state check at one point of one span of a steel floor, as a child of a
 * steel floor section. Its properties are read-only views of variables that fill writes from a
 * SolaioInAcciaio analysis. fill pairs the analysis forces with the section's design resistances
 * and leaves a verdict string. draw marks the point by its abscissa in the list and tree views.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Sezione alla quale si fanno le verifiche con i risultati dell'analisi strutturale del singolo solaio
    /// </summary>
    public class csiSezioneVerificaSolaioAcciaioSLU : csiObject
    {
        #region Constuctors

        /// <summary>
        /// Bare constructor that skips init, unlike the index overload.
        /// </summary>
        public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component) : base(component)
        {
        }
        
        public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        #endregion

        #region Overrides

        public override string objectName() { return "SezioneVerificaSolaioAcciaioSLU"; }
        public override string objectListName() { return "SezioniVerificaSolaiAcciaioSLU"; }
        public override int csiType() { return (int) c._ot_SezioneVerificaSolaioAcciaioSLU; }
        public override int getIcon(int mode) { return (int)csiImages2.Enum.Section; }
        public override int csiParent() { return (int)c._ot_SezioneSolaioAcciaio; }
        /// <summary>
        /// The parent is the steel floor section whose Nome equals this object's Sezione variable.
        /// </summary>
        public override string[] csiParentRelation() { return new string[] { "Sezione", "Nome" }; }
        
        #endregion


        const string catPosizione = "B) Posizione";
        const string catSezione = "C) Sezione";
        const string catCarichi = "D) Carichi";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
        const string catResistenza = "U) Resistenza";
        const string catVerifica = "V) Verifica";
        #region Properties

        /// <summary>
        /// Hidden in the grid; this is the key that ties the check to its section.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [RefKey((int)c.prp_Nome, "Sezione.Nome")]
        public string Sezione
        {
            get
            {
                return getVarS("Sezione");
            }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category(catPosizione)]
        public int Tratto
        {
            get { return getVarI("Tratto"); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [Description("Ascissa parziale del tratto")]
        [Category(catPosizione)]
        public double x
        {
            get { return getVarD("x"); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Base della sezione di verifica")]
        [Category(catSezione)]
        public double Base
        {
            get { return getVarD("Base"); }
        }
        
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Altezza totale della sezione di verifica")]
        [Category(catSezione)]
        public double H
        {
            get { return getVarD("H"); }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Carico distribuito")]
        [Category(catCarichi)]
        public double Q
        {
            get { return getVarD("Q"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [Description("Momento flettente del calcolo elastico")]
        [Category(catSollecitazioni)]
        public double M
        {
            get { return getVarD("M"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [Description("Taglio di calcolo elastico")]
        [Category(catSollecitazioni)]
        public double T
        {
            get { return getVarD("T"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Mrd")]
        [Description("Resistenza di calcolo a flessione")]
        [Category(catResistenza)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mrd
        {
            get { return getVarD("Mrd"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Vrd")]
        [Description("Resistenza di calcolo a taglio")]
        [Category(catResistenza)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vrd
        {
            get { return getVarD("Vrd"); }
        }

        [Description("Verifica sigma<=fmt tau<=fvd")]
        [Category(catVerifica)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
        #endregion
        #region Public Methods

        public csiSezioneSolaioAcciaio getSezione()
        {
            csiSezioneSolaioAcciaio sez = (csiSezioneSolaioAcciaio)component.getObject((int)c._ot_SezioneSolaioAcciaio, "Nome", this.Sezione);
            if (!object.Equals(sez, null)) return sez;
            // A Sezione name that matches no section falls back to the component's current steel
            // floor section.
            return (csiSezioneSolaioAcciaio)component.getCurrentObject2((int)c._ot_SezioneSolaioAcciaio);
        }

        public csiProgettoSolaioAcciaio getProgetto()
        {
            // Project settings are taken from the object at index 1 of that type.
            return (csiProgettoSolaioAcciaio)component.getObject((int)c._ot_ProgettoSolaioAcciaio, 1);
        }

        public void fill(SolaioInAcciaio solaio, int t, double x)
        {
            csiSezioneSolaioAcciaio sez = getSezione();
            // Nothing is written without a section and the typology of its profile.
            if (sez == null) return;
            csiTipologia tip = component.getTipologia(sez.Profilato, false);
            if (tip == null) return;

            // Uses only the first safety factor that the section returns for the ultimate limit
            // state.
            double ggmo = sez.getGammaMatSLU()[0];
            double Wb = tip.getParameter("Wply");
            double Av = tip.getParameter("Avz");

            // A null result for span t at abscissa x leaves every stored value as it was.
            verStruct vs = solaio.getVerificaSLU(t, x);
            if (!object.Equals(vs, null))
            {
                // Posizione e geometria
                setVar("Tratto", t);
                setVar("x", Math.Round(x, 2));
                // Width and height of the analysed profile, rounded to two decimals.
                setVar("Base", Math.Round(((sezStructProfilato)vs.sez).profilato.getb(), 2));
                setVar("H", Math.Round(((sezStructProfilato)vs.sez).profilato.geth(), 2));

                // Carichi
                setVar("Q", Math.Round(solaio.getQ(t), 2));

                // Sollecitazioni calcolo elastico
                setVar("M", Math.Round(vs.My, 2));
                setVar("T", Math.Round(vs.T, 2));
                // Plastic bending resistance Wply * fyk / gamma with unit scaling. Example: Wply
                // 100, fyk 235, gamma 1.05 give 100*1000*235/1.05/1e6 ≈ 22.38.
                setVar("Mrd", Wb * 1000.0 * sez.fyk / ggmo / 1000000.0);
                // Shear resistance Avz * fyk / (gamma * √3) with unit scaling. Example: Avz 10,
                // fyk 235, gamma 1.05 give 10*23500/1.8187/1000 ≈ 129.2.
                setVar("Vrd", Av * (sez.fyk * 100.0) / (ggmo * Math.Sqrt(3.0)) / 1000.0);

                // Mrd and Vrd must be stored before this point, because the comparisons read them
                // back through their properties. M and T are rounded, while the resistances are
                // not.
                string check = "";
                if (M > Mrd) check += "M>Mrd";
                // Both failures give "M>Mrd T>Trd". A shear failure alone gives " T>Trd" with a
                // leading space.
                if (T > Vrd) check += " T>Trd";
                if (check.Equals("")) check = "sezione verificata";
                setVar("Verifica", check);
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Disegno delle sezioni di verifica
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        public override void draw(csiDrawMode mode)
        {
            csiObject pout = component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);

            // changeLayer returns the previous layer, which is restored at the end so that later
            // drawing is not put on this layer.
            string prevlayer = mode.view.changeLayer(getLayerName(mode));
            if (mode.drawmode == csiDrawTreeMode.drawList)
            {
                // LIST VIEW
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip("X=" + x.ToString("0.##"));
                // The list view places the marker at x as stored.
                mode.cadView().addCircle(x, 0, 1);
            }
            else if (mode.drawmode == csiDrawTreeMode.drawCAD)
            {
                // DRAW CAD VIEW
            }
            else if (mode.drawmode == csiDrawTreeMode.drawTree && mode.bShowChildreen)
            {
                // TREE VIEW
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip("X=" + ExtStrings.ToString(x, 2) + " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));
                // The tree view scales x by 100 before placing the marker, and its tooltip also
                // shows M and T.
                mode.cadView().addCircle(x*100, 0, 1);
            }

            mode.view.changeLayer(prevlayer);
        }

        #endregion
    }
    
}
