/*
 * Models an isolated column footing, optionally with a socket and piles, as a single project
 * object under the terrain object. Geometry and soil data are stored as named variables and
 * exposed as property-grid properties; the pile and socket groups are hidden while their boolean
 * switch is off. Drawing dispatches on the draw mode: plan and sections, a 3D block model, or a
 * section view picked from a ViewOption. The load, reinforcement and calculate commands go to the
 * project object returned by getProgetto. The two reports run the same template pipeline on a Word
 * template chosen by index. init must run before anything that reads the terrain or the soil list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Footing object. Its values live in the component's data row, and each property reads or
    /// writes a variable of the same name.
    /// </summary>
    public class csiPlinto : csiElement
    {

        /// <summary>
        /// The letter prefixes make the property grid's alphabetical category sort show general
        /// data first, then soil, geometry, results and checks.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catTerreno = "B) Caratteristiche terreno";
        private const string catGeometria = "C.1) Geometria";
        private const string catGeometriaBicchiere = "C.2) Geometria bicchiere";
        private const string catGeometriaPali = "C.3) Geometria pali";
        private const string catRisultati = "R) Risultati";
        private const string catVerifiche = "V) Verifiche";

        private Muro muro = null;

        /// <summary>
        /// Cached by getGlobalCoords from getProgetto. Other methods call getProgetto directly
        /// rather than reading this field.
        /// </summary>
        private csiProgettoPlinto progetto = null;

        /// <summary>
        /// Set only by init. getRif and getZo dereference it, so they need an instance built
        /// through a constructor that runs init.
        /// </summary>
        private csiTerritorio territorio = null;

        public bool bCalculate = false;

        /// <summary>
        /// Builds the object without init, so territorio stays null and no coordinates are loaded.
        /// </summary>
        public csiPlinto(csiComponent component)
            : base(component)
        { }

        public csiPlinto(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller defer init, for instance when the data row does not exist yet.
        /// </summary>
        public csiPlinto(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Resolves the terrain object, makes sure two stored coordinates exist, and refills the
        /// soil name list shared by all instances.
        /// </summary>
        public override void init()
        {
            // Terrain object with index 1. Later terrain lookups (getRif, getZo) all go through
            // this reference.
            territorio = (csiTerritorio)component.getObject(eTypeObj.OT_TERRITORIO, 1);

            coords = loadCoords(0);
            // A missing or one-point coordinate set is replaced by the default pair (0,0) and
            // (1000,0) and written back, so later loads find two points.
            if (coords == null || coords.Length < 2)
            {
                coords = new point3D[2];
                coords[0] = new point3D(0, 0);
                coords[1] = new point3D(1000, 0);
                saveCoords(0, coords);
            }

            // _ListofTerreni is static, so every init overwrites the list for all footings. It is
            // passed in so fillStringList can reuse or replace it.
            _ListofTerreni = component.fillStringList(_ListofTerreni, eTypeObj.OT_TERRENO, "Nome", "Categoria", "Terreni", true);

        }

        /// <summary>
        /// Resets the stored variables through the base class, then rewrites the same default
        /// two-point coordinates that init uses.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            coords = new point3D[2];
            coords[0] = new point3D(0, 0, 0);
            coords[1] = new point3D(1000, 0, 0);
            saveCoords(0, coords);

        }

        /// <summary>
        /// Returning true, together with getCheck, keeps one footing per project.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Builds the hidden-property list fresh on every call. Toggling Pali or Bicchiere
        /// therefore changes which groups the grid shows the next time it asks.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> prop = new List<string>(base.getHideProperties());
            prop.AddRange(new string[] { csiVarName.Piano, csiVarName.X, csiVarName.Y, csiVarName.Z, "X2", "Y2", csiVarName.rotZ, csiVarName.Tipologia, csiVarName.Stile });
            // With Pali false, all five pile properties disappear, including NumPali and its
            // drop-down.
            if (!Pali) prop.AddRange(new string[] { "NumPali", "DiamPali", "IntPali", "LungPali", "RicPali" });
            if (!Bicchiere) prop.AddRange(new string[] { "LungBic", "LargBic", "SpessInfBic", "SpessSupBic", "AltBic" });

            return prop.ToArray();
        }

        public override string objectName()
        {
            return "Plinto";
        }

        public override int csiType()
        {
            return (int)eTypeObj.OT_PLINTO;
        }

        public override int getIcon(int mode)
        {
            return (int)eResourceIcon.ICON_PLINTO;
        }

        public override string getName()
        {
            return Nome;
        }

        /// <summary>
        /// The footing is always drawn from the local origin, whatever coordinates are stored.
        /// </summary>
        public override point3D getBasePoint()
        {
            return new point3D();
        }

        public override int csiParent()
        {
            return (int)eTypeObj.OT_TERRITORIO;
        }

        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override object getDefaultClass(string tipo)
        {
            return "Muri esterni";
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            return "Muro " + Nome;
        }

        /// <summary>
        /// Refuses insertion as soon as any object of this type exists. The count covers all rows
        /// of the type, not only this one.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (component.getDataCount(csiType()) > 0) return csiCheck.getFalse("Impossibile inserire più di un muro in questa versione");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Offers the five named view modes only for draw mode 0. Every other draw mode gets null.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            if (drawmode != 0) return null;
            List<string> viewmodes = new List<string>();
            viewmodes.Add("Modello");
            viewmodes.Add("Armature");
            viewmodes.Add("Ver.Locale");
            viewmodes.Add("Ver.Strutturale");
            viewmodes.Add("Ver.Globale");
            return viewmodes;
        }

        /// <summary>
        /// A ViewOption is created only for document views, and a new one on each call. Other view
        /// types get null, so draw mode 2 has no options object from here.
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            if (view.getTypeView() == (int)eViewingType.eViewDocument) return new ViewOption(component, this);

            return null;
        }

        /// <summary>
        /// Returns a copy of the point unchanged, since footing coordinates are already global. It
        /// also refreshes the cached progetto field as a side effect.
        /// </summary>
        public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            point3D res = new point3D(pt.x, pt.y, pt.z);
            progetto = getProgetto();
            return res;
        }

        public override bool view3D()
        {
            return true;
        }

        /// <summary>
        /// Creates the data row for object index 0 of this type, fills defaults, sets Nome to the
        /// object's ID, then sends an edit command to the requesting view.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            base.newGraphObject(req);

            csiActionCommand csiCmd = new csiActionCommand();
            csiCmd.cmd = eCommandBarCode.CB_EDIT_OBJECT;
            csiCmd.target = req.view;
            csiCmd.csiObj = component.getObject(csiType(), 0);
            csiCmd.csiObj.createDataRow();
            csiCmd.csiObj.setDefault();
            csiCmd.csiObj.setVar(csiVarName.Nome, csiCmd.csiObj.getVarI(csiVarName.ID));
            csiCmd.ot_type = csiType();
            csiCmd.component = component;
            // A non-null result from switchCommand makes this method return false. A null result
            // returns true.
            if (!object.Equals(component.switchCommand(req.view, csiCmd), null)) return false;
            return true;
        }

        /// <summary>
        /// Ground level is taken at the origin whatever x and y are passed.
        /// </summary>
        public double getZo(double x, double y)
        {
            return getZo();
        }

        public double getZo()
        {
            // Terrain height at (0,0) in centimetres. The trailing false is passed to the terrain
            // object unchanged.
            return territorio.getZ(0, 0, uSdM.cm, false);
        }

        public double getH(double x, double y)
        {
            return 0;
        }

        /// <summary>
        /// Returns the 1-based position of a bar among the reinforcement bars that share this
        /// footing's link and the bar's Posizione, or 0 when there is none. Example: matching bars
        /// with IDs 7, 9 and 12 give 2 for the bar with ID 9.
        /// </summary>
        public int getNumFerro(csiFerroCA ferro) {
            csiObject[] ferri = component.getObjects(eTypeObj.OT_FERROCA, "Link", getLink(), "Posizione", ferro.Posizione, false);
            if (!object.Equals(ferri, null))
            {
                for (int i = 1; i <= ferri.Length; i++)
                {
                    csiFerroCA f = (csiFerroCA)ferri[i - 1];
                    if (f.ID == ferro.ID) return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Project object with index 1. The cast yields null when no such object exists.
        /// </summary>
        public csiProgettoPlinto getProgetto()
        {
            return (csiProgettoPlinto)component.getObject(eTypeObj.OT_PROGETTO_PLINTO, 1);
        }

        /// <summary>
        /// Adds four commands to the base set. The dictionary is keyed by title, and Add throws on
        /// a title the base set already uses.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();

            csiActionCommand p = new csiActionCommand(component, this);
            p.bSend2obj = true;
            // The code is computed before the Add, so each command sent to this object gets the
            // next free number after those already in the dictionary. ExecuteAction maps the
            // number back to the title.
            p.cmd = cmds.Count + 1;
            p.ot_type = csiType();
            p.objID = ID;
            p.icon = (int)eResourceIcon.ICON_DESIGN;
            p.title = "Carichi";
            p.bDataEditView = true;
            p.bCADView = true;
            p.bRO = true;
            p.bDataTreeView = false;
            cmds.Add(p.title, p);

            p = new csiActionCommand(component, this);
            // Unlike the other three, this command is not sent to this object. It switches the
            // editor to project object 1.
            p.cmd = eCommandBarCode.CB_SWITCH_OBJECT;
            p.ot_type = (int)eTypeObj.OT_PROGETTO_PLINTO;
            p.objID = 1;
            p.icon = (int)eResourceIcon.ICON_DESIGN_OBJ;
            p.title = "Progetto";
            p.bDataEditView = true;
            p.bCADView = true;
            cmds.Add(p.title, p);

            p = new csiActionCommand(component, this);
            p.bSend2obj = true;
            p.cmd = cmds.Count + 1;
            p.ot_type = csiType();
            p.objID = ID;
            p.icon = (int)eResourceIcon.ICON_ARMATURE;
            p.title = "Armature";
            p.bDataEditView = true;
            p.bCADView = true;
            p.bRO = true;
            p.bDataTreeView = false;
            cmds.Add(p.title, p);

            p = new csiActionCommand(component, this);
            p.bSend2obj = true;
            p.cmd = cmds.Count + 1;
            p.ot_type = csiType();
            p.objID = ID;
            p.icon = (int)eResourceIcon.ICON_CALCULATE_ACTION;
            p.title = "Calcola";
            p.bCADView = true;
            p.bDataTreeView = false;
            cmds.Add(p.title, p);

            return cmds;
        }

        /// <summary>
        /// Rebuilds the command set to turn the action number into its title. The recalc code is
        /// checked first because it is not one of the numbered commands. The method always returns
        /// false.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (action == eCommandBarCode.CB_RECALC)
            {
                recalc(param3);
            }
            else if (key.Equals("Carichi"))
            {
                // getProgetto can return null, so this branch checks before showing the loads.
                csiProgettoPlinto prog = getProgetto();
                if (prog != null) prog.VisualizzaCarichi();
            }
            else if (key.Equals("Armature"))
            {
                csiProgettoPlinto prog = getProgetto();
                if (prog != null) prog.VisualizzaArmature();
            }
            else if (key.Equals("Calcola"))
            {
                // Calculation errors are shown to the user as a message instead of propagating out
                // of the command handler.
                try {
                    getProgetto().calculate();
                } catch (Exception ex)
                {
                    csiActionCommand.ShowMessage(component, this, ex.Message);
                }
            }
            return false;
        }
        /// <summary>
        /// Switches the socket property group on or off through getHideProperties.
        /// </summary>
        [DisplayName("Bicchiere")]
        [Description("Plinto con bicchiere")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Bicchiere
        {
            get { return getVarB("Bicchiere"); }
            set { setVar("Bicchiere", value); }
        }
        /// <summary>
        /// Switches the pile property group on or off through getHideProperties.
        /// </summary>
        [DisplayName("Pali")]
        [Description("Plinto su pali")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Pali
        {
            get { return getVarB("Pali"); }
            set { setVar("Pali", value); }
        }
        /// <summary>
        /// Footing extent along x. The plan, the X-X section and the 3D block all use it, and it
        /// also sets the horizontal offset between drawings.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza base del plinto")]
        [Category(catGeometria)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza")]
        [Description("Larghezza base del plinto")]
        [Category(catGeometria)]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }
        /// <summary>
        /// Footing depth used for the section outlines and the height of the middle 3D block.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore")]
        [Description("Spessore plinto")]
        [Category(catGeometria)]
        public double Spessore
        {
            get { return getVarD("Spessore"); }
            set { setVar("Spessore", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Risega")]
        [Description("Risega plinto")]
        [Category(catGeometria)]
        public double Risega
        {
            get { return getVarD("Risega"); }
            set { setVar("Risega", value); }
        }
        /// <summary>
        /// Column extent along x. The drawings always centre it on the footing.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza pilastro")]
        [Description("Lunghezza del pilastro")]
        [Category(catGeometria)]
        public double LungPil
        {
            get { return getVarD("LungPil"); }
            set { setVar("LungPil", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza pilastro")]
        [Description("Larghezza del pilastro")]
        [Category(catGeometria)]
        public double LargPil
        {
            get { return getVarD("LargPil"); }
            set { setVar("LargPil", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Dx pilastro")]
        [Description("Dx pilastro")]
        [Category(catGeometria)]
        public double DxPil
        {
            get { return getVarD("DxPil"); }
            set { setVar("DxPil", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Dy pilastro")]
        [Description("Dy pilastro")]
        [Category(catGeometria)]
        public double DyPil
        {
            get { return getVarD("DyPil"); }
            set { setVar("DyPil", value); }
        }
        /// <summary>
        /// Added on every side of the 3D base block, so that block is Lunghezza + 2·Lmagrone long.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Sporgenza magrone")]
        [Description("Sporgenza magrone")]
        [Category(catGeometria)]
        public double Lmagrone
        {
            get { return getVarD("Lmagrone"); }
            set { setVar("Lmagrone", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza magrone")]
        [Description("Altezza magrone")]
        [Category(catGeometria)]
        public double Hmagrone
        {
            get { return getVarD("Hmagrone"); }
            set { setVar("Hmagrone", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza base del bicchiere")]
        [Category(catGeometriaBicchiere)]
        public double LungBic
        {
            get { return getVarD("LungBic"); }
            set { setVar("LungBic", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza")]
        [Description("Larghezza di base del bicchiere")]
        [Category(catGeometriaBicchiere)]
        public double LargBic
        {
            get { return getVarD("LargBic"); }
            set { setVar("LargBic", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore inferiore")]
        [Description("Spessore inferiore del bicchiere")]
        [Category(catGeometriaBicchiere)]
        public double SpessInfBic
        {
            get { return getVarD("SpessInfBic"); }
            set { setVar("SpessInfBic", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore superiore")]
        [Description("Spessore superiore del bicchiere")]
        [Category(catGeometriaBicchiere)]
        public double SpessSupBic
        {
            get { return getVarD("SpessSupBic"); }
            set { setVar("SpessSupBic", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza")]
        [Description("Altezza del bicchiere")]
        [Category(catGeometriaBicchiere)]
        public double AltBic
        {
            get { return getVarD("AltBic"); }
            set { setVar("AltBic", value); }
        }
        /// <summary>
        /// Stored as text and limited by objStringConverter to the values in _ListofNumPali.
        /// </summary>
        [DisplayName("Posizione")]
        [Description("Posizione dei pali")]
        [Category(catGeometriaPali)]
        [TypeConverter(typeof(objStringConverter))]
        public string NumPali
        {
            get
            {
                // When the stored value is missing or not valid, the first list entry, "1", is
                // returned.
                return getCheckString("NumPali", _ListofNumPali[0]);
            }
            set
            {
                setVar("NumPali", value);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Diametro")]
        [Description("Diametro dei pali")]
        [Category(catGeometriaPali)]
        public double DiamPali
        {
            get { return getVarD("DiamPali"); }
            set { setVar("DiamPali", value); }
        }
        /// <summary>
        /// Written through setVarRange rather than setVar, together with a Range attribute of
        /// [0.1;1]. The same holds for IntPali and RicPali.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.1;1]")]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(catGeometriaPali)]
        public double LungPali
        {
            get { return getVarD("LungPali"); }
            set { setVarRange("LungPali", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.1;1]")]
        [DisplayName("Interasse")]
        [Description("Interasse pali")]
        [Category(catGeometriaPali)]
        public double IntPali
        {
            get { return getVarD("IntPali"); }
            set { setVarRange("IntPali", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Range("[0.1;1]")]
        [DisplayName("Ricoprimento")]
        [Description("Ricoprimento pali")]
        [Category(catGeometriaPali)]
        public double RicPali
        {
            get { return getVarD("RicPali"); }
            set { setVarRange("RicPali", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota posa")]
        [Description("Quota di posa")]
        [Category(catTerreno)]
        public double QuotaPosa
        {
            get
            {
                return getVarD("QuotaPosa");
            }
            set
            {
                setVar("QuotaPosa", value);
            }
        }
        /// <summary>
        /// Holds the name of a soil-survey object. find fills it from a selection list of
        /// OT_SONDAGGIO objects, and Falda looks it up by that name.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Terreno di fondazione")]
        [Description("Terreno di fondazione")]
        [Category(catTerreno)]
        public string Terreno
        {
            get
            {
                return getVarS("Terreno");
            }
            set
            {
                setVar("Terreno", value);
            }
        }
        /// <summary>
        /// Read-only and derived on every read. It finds the survey whose Nome equals Terreno and
        /// reports its water-table depth Zw when that survey has one. Otherwise the text is
        /// "Assente".
        /// </summary>
        [Description("Caratteristiche della falda")]
        [Category(catTerreno)]
        public string Falda
        {
            get
            {
                string falda = "Assente";
                csiSondaggio sondaggio = (csiSondaggio)component.getObject(eTypeObj.OT_SONDAGGIO, csiVarName.Nome, Terreno);
                if (!object.Equals(sondaggio, null)) if (sondaggio.Falda) falda = "Falda a profondità " + sondaggio.Zw.ToString() + " metri";

                // The derived text is also stored through setVarS, and the value that call returns
                // is what the getter hands back.
                return setVarS("Falda", falda);
            }
        }
        public override bool recalc(string name)
        {

            return false;
        }


        public bool checkCalcolo(ViewOption options)
        {
            return true;
        }

        /// <summary>
        /// The base lookup runs first. If it changed the value, its result wins. Otherwise
        /// "Terreno" and "tipoQ" open a selection list, and cancelling returns an empty string,
        /// which clears the field.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            string res = base.find(sender, varname, value);
            if (!res.Equals(value)) return res;
            else if (varname.Equals("Terreno")) {
                csiSondaggio t = (csiSondaggio)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", eTypeObj.OT_SONDAGGIO, "", true);
                if (!object.Equals(t, null)) return t.Nome;
                return "";
            }
            else if (varname.Equals("tipoQ"))
            {
                csiCondizioneCarico c = (csiCondizioneCarico)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", eTypeObj.OT_CONDIZIONECARICO, "", true);
                if (!object.Equals(c, null)) return c.Nome;
                return "";
            }
            return value;
        }

        /// <summary>
        /// Builds the template path from the output folder, the model extension minus its first
        /// character and the index. Index 2, for example, gives "object.Template.2.docx" in that
        /// folder. Only indices 1 and 2 print anything, and the method returns an empty string in
        /// every case.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand csiCmd = new csiActionCommand(component, this);
            string rootTemplateFolder = component.getOutputPath();
            string templateName = rootTemplateFolder + component.getModelExt().Substring(1) + "\\" + "object.Template." + index.ToString() + ".docx";

            switch (index)
            {
                case 1:
                    csiCmd.PrintProcess(title, printRelazioneCalcolo, templateName, mode);
                    break;
                case 2:
                    // The type-usage data is refreshed before the materials report, so its tables
                    // reflect the current model.
                    component.UpdateUtilizzoTipologie();
                    csiCmd.PrintProcess(title, printRelazioneMateriali, templateName, mode);
                    break;
            }

            return "";

        }

        /// <summary>
        /// Fills the calculation report from the template, then copies the result to a file named
        /// after the active project. The return value is that path, the temporary output when
        /// copying or deleting fails, or an empty string when the template cannot be opened.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            csiPrintDocument doc = new csiPrintDocument(component, objectName(), 1);
            // Mode 0 uses the configured viewing format, defaulting to pdf. Any other mode uses
            // the editing format, defaulting to docx.
            if (mode == 0) doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string fileoutput = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + doc.formatExt;

            if (doc.open(template, component.getOutputPath() + "muro\\", null))
            {

                // Each stage reports its progress value before it runs. Conditional blocks are
                // resolved before blocks and tables are expanded, and text conversion and trimming
                // run last on the expanded document.
                doc.setProcess(30);
                doc.testConditionalBlocks();

                doc.setProcess(50);
                doc.expandBlocks();

                doc.setProcess(60);
                doc.expandTables(true);

                doc.setProcess(80);
                doc.convertText();
                doc.trim();

                doc.setProcess(100);
                doc.close();

                try
                {
                    // Overwrites any earlier report with the same name. The temporary file is
                    // deleted only after the copy has succeeded.
                    File.Copy(doc.getOutput(), fileoutput, true);
                    File.Delete(doc.getOutput());
                    return fileoutput;
                }
                catch
                {
                    return doc.getOutput();
                }
            }
            // The progress label and a value of 100 tell the print process that it has ended
            // without a document.
            component.printProcessLabel = "Impossibile creare il documento";
            component.printProcess = 100;

            return "";
        }

        /// <summary>
        /// Same pipeline as the calculation report, but the temporary output path is returned as
        /// it is, or an empty string when the template cannot be opened.
        /// </summary>
        public string printRelazioneMateriali(string template, int mode)
        {
            csiPrintDocument doc = new csiPrintDocument(component, "ImpiantoScaricoAcqueMeteoriche", 1);
            if (mode == 0) doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (!doc.open(template))
            {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
            doc.setProcess(30);
            doc.testConditionalBlocks();

            doc.setProcess(50);
            doc.expandBlocks();

            doc.setProcess(60);
            doc.expandTables(true);

            doc.setProcess(80);
            doc.convertText();
            doc.trim();

            doc.setProcess(100);
            doc.close();
            return doc.getOutput();
        }

        /// <summary>
        /// Loads the coordinates for the current draw mode and draws on this object's own layer.
        /// The previous layer is restored at the end.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            coords = loadCoords(mode.drawmode);
            // Nothing is drawn, and the layer is left unchanged, when no coordinates are stored
            // for this draw mode.
            if (coords == null) return;
            csiObject ObjG = component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldlayer = mode.view.changeLayer(getLayerName(mode));

            if (mode.drawmode == 0)
            {
                drawPlanimetria(mode);
            }
            else if (mode.drawmode == 1) {
                draw3D(mode);
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen)
            {
                // Draw mode 2 expects the view's option object to be a ViewOption. The view mode
                // overwrites Vista, and mode 1 also turns every display flag on. Any other mode
                // keeps the Vista chosen in the grid.
                ViewOption options = (ViewOption)mode.viewObjectOptions;
                if (mode.viewmode == 1) { options.Vista = "Sezione"; options.viewFondazione = true; options.viewTerreno = true; options.viewCarichi = true; options.viewRiempimento = true; options.viewMisure = true; }
                else if (mode.viewmode == 2) options.Vista = "Armature";
                else if (mode.viewmode == 3) options.Vista = "Ver.Locale";
                else if (mode.viewmode == 4) options.Vista = "Ver.Strutturale";
                else if (mode.viewmode == 5) options.Vista = "Ver.Globale";

                if (options.Vista.Equals("Sezione")) drawSezione(mode,options);
                if (options.Vista.Equals("Armature")) drawArmature(mode, options);
                if (options.Vista.Equals("Ver.Locale")) drawVLocale(mode, options);
                if (options.Vista.Equals("Ver.Strutturale")) drawVStrutturale(mode, options);
                if (options.Vista.Equals("Ver.Globale")) drawVGlobale(mode, options);
            }

            mode.view.changeLayer(oldlayer);
        }

        /// <summary>
        /// Draws three figures side by side by moving the global origin. The plan sits at 0,
        /// section X-X at 2·Lunghezza and section Y-Y at 4·Lunghezza, and the origin is reset at
        /// the end.
        /// </summary>
        public void drawPlanimetria(csiDrawMode mode) {
            double textsize = 0.05;
            IEdsCADView o = mode.cadView();
            csiColor color = csiColor.foreground;
            o.setTooltip(getTooltip(mode));
            o.setGlobal(0, 0, 1, 0);
            o.setLink(getLink());

            o.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
            o.addText(Lunghezza / 2, Larghezza * 1.5, "PIANTA", textsize);
            o.addRectangle(csiColor.grey, "SOLIDO", 0, 0, Lunghezza, Larghezza, 0);
            // The column rectangle is centred. With Lunghezza 2 and LungPil 0.4 it starts 0.8 from
            // the edge.
            o.addRectangle(csiColor.black, "//", Lunghezza / 2 - LungPil / 2, Larghezza / 2 - LargPil / 2, LungPil, LargPil, 0);

            o.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
            o.setMisure(1, 2);
            o.misureH(0, -1.2, Lunghezza, new double[] { Lunghezza });
            // Dimension chain of setback, column and setback, which adds up to the full length.
            // For the example above it reads 0.8, 0.4, 0.8.
            o.misureH(0, -1.5, Lunghezza, new double[] { Lunghezza / 2 - LungPil / 2, LungPil, Lunghezza / 2 - LungPil / 2 });
            o.misureV(-1, 0, Larghezza, new double[] { Larghezza });
            o.misureV(-1.3, 0, Larghezza, new double[] { Larghezza / 2 - LargPil / 2, LargPil, Larghezza / 2 - LargPil / 2 });

            o.setGlobal(Lunghezza * 2, 0, 1, 0);
            o.addText(Lunghezza / 2, Larghezza * 1.5, "SEZIONE X-X", textsize);
            // The section outline runs along the base, up one side and across the top, with a
            // 0.1-high column stub rising between the two setback points.
            o.polylineStart(csiColor.red, "//", 8);
            o.polylineAdd(0, 0);
            o.polylineAdd(Lunghezza, 0);
            o.polylineAdd(Lunghezza, Spessore);
            o.polylineAdd(Lunghezza - (Lunghezza / 2 - LungPil / 2), Spessore);
            o.polylineAdd(Lunghezza - (Lunghezza / 2 - LungPil / 2), Spessore + 0.1);
            o.polylineAdd(Lunghezza / 2 - LungPil / 2, Spessore + .1);
            o.polylineAdd(Lunghezza / 2 - LungPil / 2, Spessore);
            o.polylineAdd(0, Spessore);
            o.polylineEnd(true);

            o.misureH(0, 0, -.5, new double[] { (Lunghezza - LungPil) / 2, LungPil, (Lunghezza - LungPil) / 2 });
            o.misureH(0, 0, -1, new double[] { Lunghezza });
            o.misureV(Lunghezza, 0, .5, new double[] { Spessore });

            o.setGlobal(Lunghezza * 4, 0, 1, 0);
            // The Y-Y title and offsets still use Lunghezza, while the outline uses Larghezza.
            o.addText(Lunghezza / 2, Larghezza * 1.5, "SEZIONE Y-Y", textsize);
            o.polylineStart(csiColor.red, "//", 8);
            o.polylineAdd(0, 0);
            o.polylineAdd(Larghezza, 0);
            o.polylineAdd(Larghezza, Spessore);
            o.polylineAdd(Larghezza - (Larghezza / 2 - LargPil / 2), Spessore);
            o.polylineAdd(Larghezza - (Larghezza / 2 - LargPil / 2), Spessore + 0.1);
            o.polylineAdd(Larghezza / 2 - LargPil / 2, Spessore + .1);
            o.polylineAdd(Larghezza / 2 - LargPil / 2, Spessore);
            o.polylineAdd(0, Spessore);
            o.polylineEnd(true);

            o.misureH(0, 0, -.5, new double[] { (Larghezza - LargPil) / 2, LargPil, (Larghezza - LargPil) / 2 });
            o.misureH(0, 0, -1, new double[] { Larghezza });
            o.setGlobal(0, 0, 1, 0);
        }

        /// <summary>
        /// Draws the two sections only, with section Y-Y placed at 3·Lunghezza. When viewCarichi is
        /// set, the load overlay is added before the origin is reset.
        /// </summary>
        public void drawSezione(csiDrawMode mode, ViewOption options) {
            IEdsCADView o = mode.cadView();
            double textsize = 0.1;
            csiColor color = csiColor.foreground;
            o.setTooltip(getTooltip(mode));
            o.setLink(getLink());

            o.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
            o.setGlobal(0, 0, 1, 0);
            o.addText(Lunghezza / 2, Larghezza * 1.5, "SEZIONE X-X", textsize);
            o.polylineStart(csiColor.red, "//", 8);
            o.polylineAdd(0, 0);
            o.polylineAdd(Lunghezza, 0);
            o.polylineAdd(Lunghezza, Spessore);
            o.polylineAdd(Lunghezza - (Lunghezza / 2 - LungPil / 2), Spessore);
            o.polylineAdd(Lunghezza - (Lunghezza / 2 - LungPil / 2), Spessore + 0.1);
            o.polylineAdd(Lunghezza / 2 - LungPil / 2, Spessore + .1);
            o.polylineAdd(Lunghezza / 2 - LungPil / 2, Spessore);
            o.polylineAdd(0, Spessore);
            o.polylineEnd(true);

            o.misureH(0, 0, -.5, new double[] { (Lunghezza - LungPil) / 2, LungPil, (Lunghezza - LungPil) / 2 });
            o.misureH(0, 0, -1, new double[] { Lunghezza });
            o.misureV(Lunghezza, 0, 1, new double[] {Spessore});

            o.setGlobal(Lunghezza * 3, 0, 1, 0);
            o.addText(Lunghezza / 2, Larghezza * 1.5, "SEZIONE Y-Y", textsize);
            o.polylineStart(csiColor.red, "//", 8);
            o.polylineAdd(0, 0);
            o.polylineAdd(Larghezza, 0);
            o.polylineAdd(Larghezza, Spessore);
            o.polylineAdd(Larghezza - (Larghezza / 2 - LargPil / 2), Spessore);
            o.polylineAdd(Larghezza - (Larghezza / 2 - LargPil / 2), Spessore + 0.1);
            o.polylineAdd(Larghezza / 2 - LargPil / 2, Spessore + .1);
            o.polylineAdd(Larghezza / 2 - LargPil / 2, Spessore);
            o.polylineAdd(0, Spessore);
            o.polylineEnd(true);

            o.misureH(0, 0, -.5, new double[] { (Larghezza - LargPil) / 2, LargPil, (Larghezza - LargPil) / 2 });
            o.misureH(0, 0, -1, new double[] { Larghezza });

            if (options.viewCarichi) drawSezioneCarichi(mode, options);
  

            o.setGlobal(0, 0, 1, 0);

        }

        public void drawSezionePlinto(csiDrawMode mode, ViewOption options) { 
        }

        public void drawSezioneCarichi(csiDrawMode mode, ViewOption options) { 
        }

        /// <summary>
        /// Draws a line with a row of ticks under it, for a soil layer. The segment is split into
        /// step parts, and each part draws a slanted tick dropping spess. Example: (0,0)–(2,1) with
        /// step 4 gives delta 0.5 and slope 0.5, so the first tick runs from (0,0) to (0.5,−0.1).
        /// When x2 equals x1, the slope division gives a non-finite double.
        /// </summary>
        public void drawStrato(IEdsCADView cadView, double x1, double y1, double x2, double y2, int step, double spess) {
            double delta = (x2 - x1) / step;
            double ang = (y2 - y1) / (x2 - x1);
            cadView.addLine(x1, y1, x2, y2);
            for (int i = 1; i <= step; i++)
                cadView.addLine(x1 + (i - 1) * delta, y1 + (i - 1) * delta * ang, x1 + i * delta, y1 + (i - 1) * delta * ang - spess);
        }

        public void drawVLocale(csiDrawMode mode, ViewOption options) { 
        }

        public void drawVStrutturale(csiDrawMode mode, ViewOption options) { 
        }

        public void drawVGlobale(csiDrawMode mode, ViewOption options) { 
        }

        public void drawArmature(csiDrawMode mode, ViewOption options) { 
        }

        /// <summary>
        /// Stacks three boxes: the base block widened by Lmagrone on every side, the footing on top
        /// of it, and a centred column block of height 1. The colour in effect before the call is
        /// restored.
        /// </summary>
        public void draw3D(csiDrawMode mode) {
            IEdsCADView o = mode.cadView();
            csiColor oldcol = o.setColor(csiColor.white);
            o.addRectangle3D(0, 0, 0, Lunghezza + 2 * Lmagrone, Larghezza + 2 * Lmagrone, Hmagrone, 0);
            o.setColor(csiColor.grey);
            o.addRectangle3D(Lmagrone, Lmagrone, Hmagrone, Lunghezza, Larghezza, Spessore, 0);
            o.setColor(csiColor.white);
            // Column position is footing offset plus setback. With Lmagrone 0.1, Lunghezza 2 and
            // LungPil 0.4 it starts at 0.1 + 0.8 = 0.9.
            o.addRectangle3D(Lmagrone + (Lunghezza - LungPil) / 2, Lmagrone + (Larghezza - LargPil) / 2, Hmagrone + Spessore, LungPil, LargPil, 1, 0);
            o.setColor(oldcol);
        }

        /// <summary>
        /// Makes the grid show a closed drop-down for the properties it knows. For any other
        /// property it returns null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("NumPali")) return new StandardValuesCollection(_ListofNumPali);
                else if (context.PropertyDescriptor.Name.Equals("TerrenoMonte")) return new StandardValuesCollection(_ListofTerreni);
                else if (context.PropertyDescriptor.Name.Equals("TerrenoValle")) return new StandardValuesCollection(_ListofTerreni);
                return null;
            }
        }
        /// <summary>
        /// Allowed values for NumPali. The first entry is the default that the NumPali getter falls
        /// back to.
        /// </summary>
        public static string[] _ListofNumPali = new string[] { "1", "2", "4", "5", "6", "8", "9" };
        public static string[] _ListofTerreni = null;

        /// <summary>
        /// Display settings for the document view. draw reads Vista and the view flags from it to
        /// choose what to draw in draw mode 2.
        /// </summary>
        public class ViewOption {
            private csiComponent component = null;
            private csiPlinto plinto = null;

            public bool viewFondazione = true;
            public bool viewTerreno = true;
            public bool viewCarichi = true;
            /// <summary>
            /// These flags start true. viewRiempimento is an auto-property that starts false until
            /// view mode 1 sets it.
            /// </summary>
            public bool viewMisure = true;

            public ViewOption(csiComponent component, csiPlinto plinto)
            {
                this.component = component;
                this.plinto = plinto;
                Vista = "Sezione";
                Inviluppo = true;
                DiagrammaPressioni = true;
                DiagrammaMomenti = true;
                DiagrammaTagli = true;
                // The static combination list is refilled on each construction, so every
                // ViewOption shares the latest list.
                _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, eTypeObj.OT_COMBINAZIONE, "Nome", false);
            }
            /// <summary>
            /// Offers the combination names as a closed list for Combinazione and the view names
            /// for Vista. For other properties it returns null.
            /// </summary>
            private class objStringConverter : StringConverter
            {
                public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
                {
                    return true;
                }

                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }

                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    if (context.PropertyDescriptor.Name.Equals("Combinazione")) return new StandardValuesCollection(_ListofCombinazioni);
                    else if (context.PropertyDescriptor.Name.Equals("Vista")) return new StandardValuesCollection(_ListofViste);
                    return null;
                }
            }
            [Description("Vista della sezione")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(ViewOption.objStringConverter))]
            public string Vista { get; set; }
            [Description("Visualizza diagramma pressioni")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaPressioni { get; set; }
            [Description("Visualizza diagramma momenti")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaMomenti { get; set; }
            [Description("Visualizza diagramma tagli")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaTagli { get; set; }
            [Description("Visualizza inviluppo")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool Inviluppo { get; set; }
            [Description("Combinazione")]
            [Category("D) Calcolo")]
            [TypeConverter(typeof(ViewOption.objStringConverter))]
            public string Combinazione { get; set; }
            /// <summary>
            /// Set together with the other flags when view mode 1 is selected in draw.
            /// </summary>
            [Description("Visualizza il riempimento del muro")]
            [Category("W) Visualizzazione")]
            public bool viewRiempimento { get; set; }
            public static string[] _ListofViste = new string[] { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale" };
            /// <summary>
            /// Shared by all ViewOption instances and refilled by each constructor.
            /// </summary>
            public static string[] _ListofCombinazioni = null;
        }
    }
}
