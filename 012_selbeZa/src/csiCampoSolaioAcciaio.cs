/*
 * Describes a steel-beam floor bay as a single object whose section data and self-weight are read
 * from its tipologia and from the steel profile that the tipologia names under "profilato".
 * getPesoProprio, getDimDrawSezione and the Profilato property all follow that same two-step
 * lookup. Position and inclination fields are hidden from the editor. Piano and rotZ are also
 * dropped from the hidden fields and from the list columns when the extension is "solacc".
 * createAnalisiCarichi rebuilds a fixed sequence of elementary load items. drawSezioneTrasversale
 * outlines the bay as a rectangle whose length comes from the geometry of the current draw mode.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
namespace selbeZa
{
    public class csiCampoSolaioAcciaio : csiCampoSolaio
    {
        /// <summary>
        /// The one-argument constructor does not call init(); add() depends on this and prepares
        /// the object itself. The index constructors call init() either always or only when bInit
        /// is true.
        /// </summary>
        public csiCampoSolaioAcciaio(csiComponent component) : base(component) { }
        public csiCampoSolaioAcciaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCampoSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index)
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

        public override string objectName() { return "CampoSolaioAcciaio"; }
        public override string objectListName() { return "CampoSolaioAcciaio"; }
        public override string getName() { return Nome; }
        public override int csiType() { return 559; }
        public override bool isSingle() { return true; }
        public override int getIcon(int mode)
        {
            return 1341;
        }
        public override string[] getHideProperties()
        {
            // Coordinate and inclination fields are hidden in every case. With extension "solacc",
            // Piano and rotZ are hidden as well, which is the same case in which
            // checkActionCommand leaves them out of the list columns.
            List<string> lst = new List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "InclX", "InclY", "H", "E", "X", "Y", "Z", "XLog", "YLog", "ZLog" });
            if (getExt() == "solacc") lst.AddRange(new string[] { "Piano", "rotZ" });
            return lst.ToArray();
        }

        #region calcoli
        public override double getLuce(uSdM_L u)
        {
            // The span is the first dimension that calcDim gives for the coordinates of draw mode
            // 0. When no dimensions can be computed it is 0, and the unit argument is not used.
            double[] dims = geometry.calcDim(loadCoords(0));
            if (dims != null) return dims[0];
            return 0;
        }

        public override double getPesoProprio()
        {
            // 0.2 is returned unchanged when there is no tipologia, when the profile named by
            // "profilato" cannot be found, or when trave_It is not positive.
            double res = 0.2;
            double Interasse;
            csiTipologia t = getTipologia();
            if (object.Equals(t, null)) return res;
            csiTipologia tProf = component.getTipologia(t.getParameterS("profilato"), true);
            if (object.Equals(tProf, null)) return res;
            // trave_It is divided by 100 before use. Example: profile Peso 20 and trave_It 100
            // give Interasse 1.0, so the result is 20 * 9.81 / 1000 / 1.0 = 0.1962.
            Interasse = t.getParameter("trave_It") / 100;
            if ( Interasse > 0)
                res = tProf.Peso * 9.81 / 1000 / Interasse;
            return res;
        }

        public override void createAnalisiCarichi(string tipo)
        {
            // The existing items tied to the default link are cleared first, and the items below
            // are then added in order with that same link: paving, bedding mortar, the optional
            // hollow-tile and lightweight-concrete layers, and plaster.
            component.clearData(199, "Link", csiCaricoElementare.LinkDefault);
            csiTipologia t = getTipologia();
            csiCaricoElementare.add(component, "pavimentazione", 0.4, csiCaricoElementare.LinkDefault);
            csiCaricoElementare.add(component, "malta di allettamento 2cm a 19kN/mc", 0.38, csiCaricoElementare.LinkDefault);

            if (t != null)
            {
                // tavelloni
                double altezza_tavelloni = t.getParameter("tav_h");
                // The tile and concrete layers are added only when the tipologia has a positive
                // tav_h, so a tipologia without tav_h gives just the four fixed items.
                if (altezza_tavelloni > 0)
                {
                    // tav_ps and cls_ps are divided by 100, and the height is divided by 100 again
                    // in the load. Example: tav_h 4 and tav_ps 800 give ps 8 and a load of 4 / 100
                    // * 8 = 0.32.
                    double ps_tavelloni = t.getParameter("tav_ps") / 100;
                    double ps_cls = t.getParameter("cls_ps") / 100;

                    csiCaricoElementare.add(component, "tavelloni " + altezza_tavelloni.ToString() + "cm a " + ps_tavelloni.ToString() + "kN/mc", altezza_tavelloni / 100 * ps_tavelloni, csiCaricoElementare.LinkDefault);
                    // The concrete height is the section's larghezza in cm minus the tile height.
                    // Example: 20 − 4 = 16 cm. When the tiles fill the whole height, or more, no
                    // concrete item is added.
                    double altezza_cls_alleggerito = t.Forma2D.getLarghezza(uSdM_L.cm) - altezza_tavelloni;
                    if (altezza_cls_alleggerito > 0)
                        csiCaricoElementare.add(component, "cls alleggerito " + altezza_cls_alleggerito.ToString() + "cm a " + ps_cls.ToString() + "kN/mc", altezza_cls_alleggerito / 100 * ps_cls, csiCaricoElementare.LinkDefault);
                }
            }
            csiCaricoElementare.add(component, "intonaco 1.5cm a 19kN/mc", 0.285, csiCaricoElementare.LinkDefault);
        }

        /// <summary>
        /// Order: width in metres, raw trave_It, length in metres, 0. Returns null without a
        /// tipologia.
        /// </summary>
        public override double[] getDimCalcSezione()
        {
            csiTipologia t = getTipologia();
            if (t == null) return null;
            double[] res = { t.Forma2D.getLarghezza(uSdM_L.m), t.getParameter("trave_It"), t.Forma2D.getLunghezza(uSdM_L.m), 0 };
            return res;
        }
        /// <summary>
        /// Returns null without a tipologia or a profile. Sizes come from the profile, and tav_h is
        /// the fifth entry.
        /// </summary>
        public override double[] getDimDrawSezione()
        {
            csiTipologia t = getTipologia();
            if (t == null) return null;
            // This is the same profile lookup as in getPesoProprio. The drawn sizes describe the
            // profile, while spacing and tile height come from the bay's own tipologia.
            csiTipologia tProf = component.getTipologia(t.getParameterS("profilato"), true);
            if (tProf == null) return null;
            double[] res = { tProf.Forma2D.getLarghezza(uSdM_L.m), t.getParameter("trave_It"), tProf.Forma2D.getLunghezza(uSdM_L.m), 0, t.getParameter("tav_h") };
            return res;
        }
        #endregion

        public static csiCampoSolaioAcciaio add(csiComponent component)
        {
            // The order matters here: the data row is created before setDefault fills it, and only
            // then is the object registered with the component.
            csiCampoSolaioAcciaio solaio = new csiCampoSolaioAcciaio(component);
            solaio.createDataRow();
            solaio.setDefault();
            component.addNewObject(solaio);
            return solaio;
        }

        #region Commands
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    // In "solacc" mode Piano and rotZ are left out of the columns, to match
                    // getHideProperties. Commands other than cmd 1 with mode 0 are returned
                    // unchanged.
                    if (getExt()=="solacc")
                            ac.columns = "Nome;Tipologia;G1;G2;Qk";
                    else
                            ac.columns = "Nome;Piano;rotZ;Tipologia;G1;G2;Qk";
                }
            }
            return ac;
        }
        #endregion

        #region Proprietà Dim
        [System.ComponentModel.DisplayName("Profilato")]
        [System.ComponentModel.Description("Profilato")]
        [System.ComponentModel.Category("C) Geometria")]
        public string Profilato
        {
            // Each getter here passes the tipologia's current value to setVarS or setVarD under
            // the property's own name, and returns what that call gives back.
            get { return setVarS("Profilato", getParamSTipologia("profilato")); }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Interasse travi")]
        [System.ComponentModel.Description("Interasse travi")]
        [System.ComponentModel.Category("C) Geometria")]
        public double TraveIt
        {
            get { return setVarD("TraveIt", getParamDTipologia("trave_It")); }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Larghezza travi")]
        [System.ComponentModel.Description("Larghezza travi")]
        [System.ComponentModel.Category("C) Geometria")]
        public double TraveB
        {
            // TraveB takes the section's lunghezza in metres and TraveH takes its larghezza in cm,
            // which is the same pairing that getDimCalcSezione uses for positions 2 and 0.
            get { return setVarD("TraveB", getTipologia().Forma2D.getLunghezza(uSdM_L.m)); }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Altezza travi")]
        [System.ComponentModel.Description("Altezza travi")]
        [System.ComponentModel.Category("C) Geometria")]
        public double TraveH
        {
            get { return setVarD("TraveH", getTipologia().Forma2D.getLarghezza(uSdM_L.cm)); }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Altezza tavelloni")]
        [System.ComponentModel.Description("Altezza degli eventuali tavelloni")]
        [System.ComponentModel.Category("C) Geometria")]
        public double tav_h
        {
            get { return setVarD("tav_h", getParamDTipologia("tav_h")); }
        }
        [System.ComponentModel.DisplayName("Peso specifico tavelloni")]
        [System.ComponentModel.Description("Peso specifico eventuali tavelloni")]
        [System.ComponentModel.Category("C) Geometria")]
        public double tav_ps
        {
            get { return setVarD("tav_ps", getParamDTipologia("tav_ps")); }
        }
        [System.ComponentModel.DisplayName("Peso specifico calcestruzzo")]
        [System.ComponentModel.Description("Peso specifico eventuale calcestruzzo")]
        [System.ComponentModel.Category("C) Geometria")]
        public double cls_ps
        {
            get { return setVarD("cls_ps", getParamDTipologia("cls_ps")); }
        }        
        #endregion

        #region Drawing
        public override void drawSezioneTrasversale(csiDrawMode mode)
        {
            csiRifInfo r = getRif();
            // Length is the first dimension computed for the current draw mode, or 0 when none can
            // be computed.
            double[] xl = geometry.calcDim(loadCoords(mode.drawmode));
            double len = xl != null ? xl[0] : 0;

            mode.view.setTooltip(objectName() + Nome);
            mode.view.setLink(csiType(), ID);
            // The pen width read here is restored after the outline, so later drawing on the view
            // uses the width that was in effect before this call.
            double w = mode.cadView().getPenWidth();
            mode.cadView().polyline3DStart(csiColor.byLayer, "VUOTO", 4);
            // The corners run counter-clockwise from x0 = r.x + getX. Example: x0 2, len 5 and H
            // 0.3 give (2,0), (7,0), (7,0.3), (2,0.3), and polyline3DEnd(true) closes the shape
            // back to the start.
            mode.cadView().polyline3DAdd(r.x + getX(mode.drawmode) + 0, 0, 0);
            mode.cadView().polyline3DAdd(r.x + getX(mode.drawmode) + len, 0, 0);
            mode.cadView().polyline3DAdd(r.x + getX(mode.drawmode) + len, H, 0);
            mode.cadView().polyline3DAdd(r.x + getX(mode.drawmode) + 0, H, 0);
            mode.cadView().polyline3DEnd(true);
            mode.cadView().setPenWidth(w);
        }
        #endregion
    }
}
