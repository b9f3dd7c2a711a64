/*
 * Defines stored objects that describe views of a model, each keeping its values as named
 * variables read with getVarS, getVarI or getVarD and written with setVar. csiVista places a named
 * view of another object in a CAD drawing. It records which element to show (by type name and ID),
 * plus a view type, view mode, position, scale and rotation. Its draw method inserts a marker
 * block, defines a named view and draws the target object inside it. Setting Elemento or ViewType
 * cascades into Nome, ViewType and ViewMode through static choice lists shared by every csiVista,
 * which the nested converter also hands to the property grid as dropdowns. csiOpenViewInfo,
 * csiDataListInfo, csiDataEditInfo, csiChartInfo and csiCadInfo hold window position and size, an
 * associated object type and display options for other kinds of views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Linq;
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// Vista
    /// </summary>
    public class csiVista : csiObject
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        public csiVista(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiVista(csiComponent component, int index) : base(component, index)
        {
            // Unlike the single-argument constructor, which add uses, this one runs init at once,
            // so zero scales become 1 and the shared element list is filled.
            init();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        public csiVista(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // bInit lets the caller decide whether init runs; with false, the scales and the
            // shared element list stay as the base constructor leaves them.
            if (bInit) init();
        }

        /// <summary>
        /// Only ViewMode is cleared here; its setter just stores the value and triggers nothing,
        /// unlike the Elemento and ViewType setters.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            ViewMode = "";
        }

        public override void init()
        {
            // The base init runs first, so the scale checks below see whatever values it loads or
            // sets.
            base.init();

            // A zero scale is replaced by 1, the factor later passed to addView; for example
            // scala_x 0 and scala_y 2.5 become 1 and 2.5.
            if (scala_x == 0) scala_x = 1;
            if (scala_y == 0) scala_y = 1;
            // The element list is static, so it is filled once, from the component of the first
            // csiVista whose init runs, and then reused by every later instance and by the
            // property grid converter.
            if (_ListofElementi == null)
                _ListofElementi = component.getRegisters(1);// 1=stradale
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto che sarà utilizzato nel path della chiave
        /// </summary>
        /// <returns></returns>
        public override string objectName() { return "Vista"; }

        /// <summary>
        /// Restituisce il nome della lista a cui l'oggetto appartiene
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "Viste"; }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return 909; }// structures.h

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // Throws InvalidCastException if the source is not a csiVista.
            csiVista csiObjT = (csiVista)csiObj;

            // Order matters here. The Elemento setter overwrites Nome, ViewType and ViewMode with
            // the first entries of freshly built lists, and the ViewType setter overwrites
            // ViewMode again. Nome, ViewType and ViewMode are therefore copied after them, so they
            // end up equal to the source's values. IDElemento, X and Y are not copied in this
            // method.
            Elemento = csiObjT.Elemento;
            Nome = csiObjT.Nome;
            scala_x = csiObjT.scala_x;
            scala_y = csiObjT.scala_y;
            rotZ = csiObjT.rotZ;
            ViewType = csiObjT.ViewType;
            ViewMode = csiObjT.ViewMode;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiCheck getCheck(checkMode mode)
        {
            // No validation is done for a view: every mode yields the true check.
            return csiCheck.getTrue();
        }
        public override void removeFromDraw(IEdsDrawView view)
        {
            // Removes both the drawing link registered under this type and ID and the named view
            // created in draw. The cast requires the view to also be an IEdsCADView, otherwise it
            // throws InvalidCastException.
            view.removeLink(csiType(), ID);
            ((IEdsCADView)view).removeView(Nome);
        }

        // COMMANDS ///////////////////////////////////////////////////////////////////////////////////////////
        public static string parentLink = "";
        /// <summary>
        /// Creates and registers a new view in one call. The single-argument constructor skips
        /// init, so scalaX and scalaY are stored exactly as passed, including 0.
        /// </summary>
        public static csiVista add(csiComponent component, string Link, string Elemento,int IDElemento, string Nome, string ViewType, string ViewMode, double X, double Y, double scalaX, double scalaY, double rotZ)
        {
            csiVista view = new csiVista(component);

            // The data row is created before setDefault and the assignments below, all of which
            // store their values through setVar.
            view.createDataRow();

            view.setDefault();

            view.Link = Link;
            // Elemento is assigned before Nome, ViewType and ViewMode because its setter replaces
            // those three with defaults from the shared lists. The later assignments then put back
            // the caller's values. IDElemento is not touched by that cascade.
            view.Elemento = Elemento;
            view.IDElemento = IDElemento;
            view.Nome = Nome;
            view.ViewType = ViewType;
            view.ViewMode = ViewMode;
            view.X = X;
            view.Y = Y;
            view.scala_x = scalaX;
            view.scala_y = scalaY;
            view.rotZ = rotZ;

            // The view is handed to the component only after every field has been set, so it is
            // registered with its final values.
            component.addNewObject(view);

            return view;
        }

        /// <summary>
        /// Adds one "Sezione" view for each object the component returns for type code 484, laying
        /// them out in a row. x starts at 0 and grows by dx=25 while y stays 0, so three objects
        /// get views at (0,0), (25,0) and (50,0). Each view takes the static parentLink as its link
        /// and the object's objectName, ID and getName as Elemento, IDElemento and Nome.
        /// </summary>
        private void insertSezioniTracciato()
        {
            double x = 0;
            double y = 0;
            double dx = 25;
            double dy = 0;
            csiObject[] list = component.getObjects(484);
            // A null list adds nothing, and so does an empty array.
            if (list != null)
                foreach (csiObject obj in list)
                {
                    // Scale 1 and rotation 0 are stored as given. The ViewType "Sezione" triggers
                    // onChangeViewType inside add, but add then assigns ViewMode "" last, so each
                    // new view ends with an empty mode.
                    add(component, parentLink, obj.objectName(), obj.ID, obj.getName(), "Sezione", "", x, y, 1, 1, 0);
                    x += dx;
                    y += dy;
                }
        }

        /// <summary>
        /// Commands are keyed by title, which is how ExecuteAction finds one by name;
        /// Dictionary.Add throws ArgumentException if a title repeats. Each call builds a fresh
        /// dictionary.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();

            // DataEditAction: apri vista DataEdit
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14; //"edit_db_16.png";
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            // Besides cmd, this command sets cmd_cad and drawmode, which the first command leaves
            // unset, and it is flagged for the CAD and data edit views.
            cmd.cmd = 17;
            cmd.cmd_cad = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Aggiorna";
            cmd.icon = 1087; //"cad_vista.png"
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.drawmode = 1;
            cmds.Add(cmd.title, cmd);

            // getExt's result is compared exactly with "road"; any other extension leaves the
            // dictionary with only the two commands above.
            if (getExt().Equals("road"))
            {

                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                // The code is derived rather than fixed: two commands are already in the
                // dictionary, so cmd becomes 3.
                cmd.cmd = cmds.Count + 1;
                cmd.title = "Sezioni tracciato";
                cmd.bDataListView = true;
                cmd.icon = 287;//"section.png";
                cmd.bListAction = true;
                cmd.bNoObjAction = true;
                cmds.Add(cmd.title, cmd);
            }

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command table is rebuilt so that component.getCommandKey can translate the
            // numeric action into a title. Only "Sezioni tracciato" is handled here; every other
            // key goes to the base class.
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (cmdKey.Equals("Sezioni tracciato"))
            {
                insertSezioniTracciato();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        /// <summary>
        /// Maps a view type name to the draw mode number used in draw: "Pianta" 0, "3D" 1,
        /// "Profilo" 2, "Sezione" 3. The comparison is exact and case-sensitive, and any other
        /// text, including "", also gives 0, the same as "Pianta".
        /// </summary>
        int getViewTypeI(string viewType)
        {
            if (viewType == "Pianta") return 0;
            if (viewType == "3D") return 1;
            if (viewType == "Profilo") return 2;
            if (viewType == "Sezione") return 3;
            return 0;
        }

        /// <summary>
        /// Maps the mode names "Modello" to 1, "Definizione profili" to 2, "Verifica idraulica" to
        /// 3 and "Verifica statica" to 4. Every other name, such as "Default", gives 0.
        /// </summary>
        int getViewModeI(string viewType)
        {
            if (viewType == "Modello") return 1;
            if (viewType == "Definizione profili") return 2;
            if (viewType == "Verifica idraulica") return 3;
            if (viewType == "Verifica statica") return 4;
            return 0;
        }

        /// <summary>
        /// Gives the view types allowed for an element type code: 5026 allows only "Profilo", 484
        /// only "Sezione", and every other code only "Pianta". Each result holds exactly one name,
        /// so the dropdown has a single choice.
        /// </summary>
        string[] getViewTypes(int ot_type)
        {
            if (ot_type == 5026) return new string[] { "Profilo" };
            if (ot_type == 484) return new string[] { "Sezione" };
            return new string[] { "Pianta" };
        }

        /// <summary>
        /// Runs after Elemento is stored. When the name resolves to a positive type code, the
        /// shared name list is refilled with the "Nome" values of objects of that type, and the
        /// first name and the first view type become the current Nome and ViewType. A name that
        /// does not resolve leaves all lists and fields unchanged.
        /// </summary>
        void onChangeElemento()
        {
            int csiType = component.getCsiTypeByName(Elemento);
            if (csiType > 0)
            {
                _ListofNomi = component.fillStringList(_ListofNomi, csiType, "Nome", false);
                csiObject obj = component.getObject(csiType);
                if (obj != null)
                {
                    // The view type list is replaced only when the component has an object for
                    // this type. Otherwise the list left by an earlier call, possibly from another
                    // csiVista, stays in place and its first entry is applied below.
                    _ListofViewType = getViewTypes(csiType);

                }
                if (_ListofNomi != null && _ListofNomi.Length > 0)
                    this.Nome = _ListofNomi[0];
                // Setting ViewType here fires onChangeViewType, so one Elemento change also resets
                // ViewMode. Trace: an Elemento resolving to 484 gives ViewType "Sezione", whose
                // setter then fills the mode list from that object.
                if (_ListofViewType != null && _ListofViewType.Length > 0)
                    this.ViewType = _ListofViewType[0];
            }
        }

        /// <summary>
        /// Rebuilds the mode list for the current Elemento and ViewType, then selects its first
        /// entry. The list starts as the single entry "Default" and is replaced only when the
        /// element type resolves, an object of that type exists and its getViewMode returns at
        /// least one name. This method therefore never leaves ViewMode empty.
        /// </summary>
        void onChangeViewType()
        {
            _ListofViewMode = new string[] { "Default" };
            int csiType = component.getCsiTypeByName(Elemento);
            if (csiType > 0)
            {
                csiObject obj = component.getObject(csiType);
                if (obj != null)
                {
                    // The stored view type name is turned into its number, for example "Profilo"
                    // into 2, before the object is asked for the modes it supports in that view.
                    int csiViewType = getViewTypeI(ViewType);
                    List<string> viewModes = obj.getViewMode(csiViewType);
                    if (viewModes != null && viewModes.Count > 0) _ListofViewMode = viewModes.ToArray();
                }
            }
            if (_ListofViewMode != null && _ListofViewMode.Length > 0)
                this.ViewMode = _ListofViewMode[0];
        }

        /// <summary>
        /// 
        /// </summary>
        public static string[] _ListofElementi = null;
        /// <summary>
        /// 
        /// </summary>
        public static string[] _ListofNomi = null;
        /// <summary>
        /// 
        /// </summary>
        public static string[] _ListofViewType = null;
        /// <summary>
        /// 
        /// </summary>
        public static string[] _ListofViewMode = null;

        // PROPERTIES ///////////////////////////////////////////////////////////////////////////////////////////
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true here and from GetStandardValuesExclusive makes the property grid show
            /// a dropdown that accepts only listed values.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Picks the shared list by the name of the property being edited, so the four
                // dropdowns show whatever init or the last onChange call stored. A property with
                // any other name gets null.
                if (context.PropertyDescriptor.Name.Equals("Elemento")) return new StandardValuesCollection(csiVista._ListofElementi);

                if (context.PropertyDescriptor.Name.Equals("Nome")) return new StandardValuesCollection(csiVista._ListofNomi);

                if (context.PropertyDescriptor.Name.Equals("ViewType")) return new StandardValuesCollection(csiVista._ListofViewType);

                if (context.PropertyDescriptor.Name.Equals("ViewMode")) return new StandardValuesCollection(csiVista._ListofViewMode);

                return null;
            }
        }

        [DisplayName("Elemento")]
        [Description("Elemento")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Elemento
        {
            get { return (getVarS("Elemento")); }
            set
            {
                // The value is stored before onChangeElemento runs, because that method reads
                // Elemento back to find the type.
                setVar("Elemento", value);
                onChangeElemento();
            }
        }

        [DisplayName("Nome")]
        [Description("Nome elemento")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Nome
        {
            get { return (getVarS("Nome")); }
            set { setVar("Nome", value); }
        }

        /// <summary>
        /// Hidden from the property grid; draw combines it with the type code of Elemento to find
        /// the target object.
        /// </summary>
        [Description("ID dell'elemento")]
        [Category("A) Generale")]
        [Browsable(false)]
        public int IDElemento
        {
            get { return (getVarI("IDElemento")); }
            set { setVar("IDElemento", value); }
        }

        /// <summary>
        /// The stored value is a view type name such as "Pianta" or "Sezione"; it is converted to a
        /// number only in draw, through getViewTypeI.
        /// </summary>
        [DisplayName("Tipo di vista")]
        [Description("Tipo di vista 0=2D 1=3D 2=Profilo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string ViewType
        {
            get { return (getVarS("ViewType")); }
            set
            {
                // Stored first, since onChangeViewType reads ViewType back to pick the modes.
                setVar("ViewType", value);
                onChangeViewType();
            }
        }
        
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione che dipende dalla vista")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string ViewMode
        {
            get { return (getVarS("ViewMode")); }
            set { setVar("ViewMode", value); }
        }

        /// <summary>
        /// X and Y are relative to the CAD view's global origin, as set by setLocation, and draw
        /// uses them directly as the position of both the marker block and the named view.
        /// </summary>
        [Description("X")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            get { return (getVarD("X")); }
            set { setVar("X", value); }
        }

        [Description("Y")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get { return (getVarD("Y")); }
            set { setVar("Y", value); }
        }

        /// <summary>
        /// Passed to addView as the view's X factor; init turns 0 into 1, while add stores whatever
        /// it is given.
        /// </summary>
        [DisplayName("Scala X")]
        [Description("ScalaX")]
        [Category("C) Geometria")]
        public double scala_x
        {
            get { return (getVarD("scala_x")); }
            set { setVar("scala_x", value); }
        }

        [DisplayName("Scala Y")]
        [Description("ScalaY")]
        [Category("C) Geometria")]
        public double scala_y
        {
            get { return (getVarD("scala_y")); }
            set { setVar("scala_y", value); }
        }

        /// <summary>
        /// Kept in degrees: draw passes it unchanged to addBlock3d and converts it to radians for
        /// addView.
        /// </summary>
        [DisplayName("Rotazione")]
        [Description("rotZ")]
        [Category("C) Geometria")]
        public double rotZ
        {
            get { return (getVarD("rotZ")); }
            set { setVar("rotZ", value); }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <param name="req"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            // Converts an absolute picked point into coordinates relative to the view's global
            // origin; a pick at X=1050 with global.x=1000 stores X=50. Z, req and index are not
            // used, and the call always reports success.
            csiRifInfo global = mode.cadView().getGlobal();
            this.X = X-global.x;
            this.Y = Y-global.y;
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // Shifts the marker by dx and dy. If an object is found under the name Elemento + "."
            // + Nome, it is removed from the view and this view is redrawn at its new place;
            // otherwise nothing is redrawn.
            X += dx;
            Y += dy;
            csiObject obj = csiObjectLink.getCsiObjectByName(component, Elemento + "." + Nome);
            if (obj != null)
            {
                obj.removeFromDraw(mode.view);
                redraw(mode);
            }
        }

        /// <summary>
        /// Visualizza il valore
        /// </summary>
        /// <param name="mode"></param>
        public override void draw(csiDrawMode mode)
        {
            IEdsCADView dwg = mode.cadView();

            int csiType = component.getCsiTypeByName(Elemento);
            // The target is looked up by a link string made of the type code, a dot and the ID: an
            // Elemento resolving to 484 with IDElemento 7 gives "484.7". If nothing matches,
            // nothing at all is drawn, not even the marker.
            csiObject obj = csiObjectLink.getCsiObject(component, csiType.ToString() + "." + IDElemento.ToString());

            if (obj != null)
            {
                // The marker goes on this view's own layer, created in fucsia if needed. The
                // previous layer is saved so it can be restored once the marker is placed.
                string layerName = getLayerName(mode);
                dwg.addLayer(layerName, csiColor.fucsia, 0, true);
                string layerOld = mode.view.changeLayer(layerName);

                dwg.setTooltip("Vista " + Nome);
                ((IEdsDrawView)dwg).setLink(getLink());

                // 2D         
                dwg.setColor(csiColor.byLayer);
                // The marker is the block file "vista" plus extView, taken from the component's
                // block folder. It is placed at X, Y with Z 0, unscaled, rotated by rotZ, and tied
                // to this object's link.
                dwg.addBlock3d(X, Y, 0, component.getBlocksPath() + "vista" + extView, 1, 1, rotZ, getLink(), false);
                
                // The previous layer is restored before the named view and its content are drawn.
                dwg.changeLayer(layerOld);

                // Definisce la vista per effettuare lo zoom
                dwg.addView(Nome, X, Y, rotZ*Math.PI/180, scala_x, scala_y);

                // The named view is defined at X, Y with rotZ converted from degrees to radians
                // (90 becomes about 1.5708) and with the two scales. Its content is drawn only if
                // startView succeeds, and endView is called only in that case.
                if (dwg.startView(Nome))
                {
                    // An empty ViewType leaves mode's draw settings as the caller passed them.
                    // Otherwise the type name sets drawmode, "Sezione" giving 3, and a non-empty
                    // ViewMode sets viewmode, "Modello" giving 1. viewmodeName is copied even when
                    // ViewMode is empty. These changes stay on mode after draw returns.
                    if (!ViewType.Equals(""))
                    {
                        mode.drawmode = getViewTypeI(ViewType);
                        mode.viewmodeName = this.ViewMode;
                        if (!ViewMode.Equals(""))
                            mode.viewmode = getViewModeI(ViewMode);
                    }
                    // The target object draws itself inside the named view, using the adjusted
                    // mode.
                    obj.draw(mode);

                    dwg.endView();
                }
            }
        }
        /// <summary>
        /// Extension appended to "vista" to form the marker block's file name.
        /// </summary>
        public const string extView = ".dwg";

    }

    /// <summary>
    /// 
    /// </summary>
    public class csiOpenViewInfo : csiObject
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        public csiOpenViewInfo(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiOpenViewInfo(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto che sarà utilizzato nel path della chiave
        /// </summary>
        /// <returns></returns>
        public override string objectName() { return "OpenViewInfo"; }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return 228; }// structures.h

        // Properties
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int objType
        {
            // Every value of this record, including the window bounds X, Y, Height and Width, is
            // an integer or string stored under its own property name, with no converter or check.
            get { return (getVarI("objType")); }
            set { setVar("objType", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int objID
        {
            get { return (getVarI("objID")); }
            set { setVar("objID", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string editor
        {
            get { return (getVarS("editor")); }
            set { setVar("editor", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int X
        {
            get { return (getVarI("X")); }
            set { setVar("X", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int Y
        {
            get { return (getVarI("Y")); }
            set { setVar("Y", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int Height
        {
            get { return (getVarI("Height")); }
            set { setVar("Height", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int Width
        {
            get { return (getVarI("Width")); }
            set { setVar("Width", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string filename
        {
            get { return (getVarS("filename")); }
            set { setVar("filename", value); }
        }
    }

    /// <summary>
    /// 
    /// </summary>
    public class csiDataListInfo : csiObject
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        public csiDataListInfo(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiDataListInfo(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName() { return "DataListInfo"; }

        /// <summary>
        /// Restituisce il nome della lista a cui l'oggetto appartiene
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "DataListInfo"; }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return 302; }//structures.h

        /// <summary>
        /// 
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            // A null source leaves this object unchanged.
            if (csiObj == null) return;

            // The source must be a csiDataListInfo. For any other type the cast gives null and
            // the next line throws NullReferenceException.
            csiDataListInfo obj = csiObj as csiDataListInfo;

            // Values are written straight through setVar, including "parent", which is declared
            // outside this class. base.copyFrom is not called, so only these nine variables come
            // from the source.
            setVar("parent", obj.parent);
            setVar("objType", obj.objType);
            setVar("filtro", obj.filtro);
            setVar("ordinamento", obj.ordinamento);

            setVar("campi", obj.campi);

            setVar("X", obj.X);
            setVar("Y", obj.Y);
            setVar("Height", obj.Height);
            setVar("Width", obj.Width);
        }

        /// <summary>
        /// The parameters share the property names, so "this." is needed to reach the properties;
        /// each value is stored through its setter.
        /// </summary>
        public void setBound(int X, int Y, int Width, int Height)
        {
            this.X = X;
            this.Y = Y;
            this.Width = Width;
            this.Height = Height;
        }

        // Properties
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Oggetto a cui la vista DATALIST è associata")]
        [Category("A) Generale")]
        [Browsable(false)]
        public int objType
        {
            get { return (getVarI("objType")); }
            set { setVar("objType", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Vista dell'oggetto")]
        [Category("A) Generale")]
        public string Vista
        {
            // Derived, not stored: the component is asked for the object registered under objType,
            // and that object's objectName is returned. There is no fallback, so objType must
            // resolve through component.getObject.
            get { return (component.getObject(objType).objectName()); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Filtro della lista")]
        [Category("A) Generale")]
        public string filtro
        {
            get { return (getVarS("filtro")); }
            set { setVar("filtro", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Ordinamento della lista")]
        [Category("A) Generale")]
        public string ordinamento
        {
            get { return (getVarS("ordinamento")); }
            set { setVar("ordinamento", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Campi colonna da visualizzare")]
        [Category("W) Visualizzazione")]
        public string campi
        {
            get { return (getVarS("campi")); }
            set { setVar("campi", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Posizione X della finestra")]
        [Category("W) Visualizzazione")]
        public int X
        {
            get { return (getVarI("X")); }
            set { setVar("X", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Posizione Y della finestra")]
        [Category("W) Visualizzazione")]
        public int Y
        {
            get { return (getVarI("Y")); }
            set { setVar("Y", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Altezza della finestra")]
        [Category("W) Visualizzazione")]
        public int Height
        {
            get { return (getVarI("Height")); }
            set { setVar("Height", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Larghezza della finestra")]
        [Category("W) Visualizzazione")]
        public int Width
        {
            get { return (getVarI("Width")); }
            set { setVar("Width", value); }
        }
    }

    /// <summary>
    /// 
    /// </summary>
    public class csiDataEditInfo : csiObject
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        public csiDataEditInfo(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiDataEditInfo(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// False is stored explicitly, but the getter applies its own reading of the stored text,
        /// described there.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            ProprietàEstese = false;
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName() { return "DataEditInfo"; }

        /// <summary>
        /// Restituisce il nome della lista a cui l'oggetto appartiene
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "DataEditInfo"; }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return 303; }//structures.h

        /// <summary>
        /// Same bounds update as csiDataListInfo.setBound, through the four property setters.
        /// </summary>
        public void setBound(int X, int Y, int Width, int Height)
        {
            this.X = X;
            this.Y = Y;
            this.Width = Width;
            this.Height = Height;
        }

        // Properties
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Oggetto a cui la vista DATAEDIT è associata")]
        [Category("A) Generale")]
        [Browsable(false)]
        public int objType
        {
            get { return (getVarI("objType")); }
            set { setVar("objType", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Vista dell'oggetto")]
        [Category("A) Generale")]
        public string Vista
        {
            get
            {
                // Same derived lookup as csiDataListInfo.Vista: the name comes from the object the
                // component returns for objType.
                return (component.getObject(objType).objectName());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Posizione X della finestra")]
        [Category("W) Visualizzazione")]
        public int X
        {
            get { return (getVarI("X")); }
            set { setVar("X", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Posizione Y della finestra")]
        [Category("W) Visualizzazione")]
        public int Y
        {
            get { return (getVarI("Y")); }
            set { setVar("Y", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Altezza della finestra")]
        [Category("W) Visualizzazione")]
        public int Height
        {
            get { return (getVarI("Height")); }
            set { setVar("Height", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Larghezza della finestra")]
        [Category("W) Visualizzazione")]
        public int Width
        {
            get { return (getVarI("Width")); }
            set { setVar("Width", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Visualizza prorpietà estese")]
        [Category("W) Visualizzazione")]
        public bool ProprietàEstese
        {
            get
            {
                // The raw text is read first: empty or "0" gives true, and any other text is
                // interpreted by getVarB.
                string val = getVarS("ProprietàEstese");
                if (val.Equals("") || val.Equals("0")) return true;
                return (getVarB("ProprietàEstese"));
            }
            set { setVar("ProprietàEstese", value); }
        }
    }



    /// <summary>
    /// 
    /// </summary>
    public class csiChartInfo : csiObject
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        public csiChartInfo(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiChartInfo(csiComponent component, int index) : base(component, index)
        {
            // init is overridden below with an empty body, so this call does nothing for
            // csiChartInfo.
            init();
        }

        /// <summary>
        /// Empty override: base.init is not called, so whatever the base class would set up there
        /// is skipped for charts.
        /// </summary>
        public override void init()
        {
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName() { return "ChartInfo"; }

        /// <summary>
        /// Restituisce il nome della lista a cui l'oggetto appartiene
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "ChartInfo"; }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return 307; }//structures.h

        // Properties
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Oggetto a cui la vista Chart è associata")]
        [Category("A) Generale")]
        [Browsable(false)]
        public int objType
        {
            get { return (getVarI("objType")); }
            set { setVar("objType", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Vista dell'oggetto")]
        [Category("A) Generale")]
        public string Vista
        {
            get
            {
                return (component.getObject(objType).objectName());
            }
        }

        /// <summary>
        /// Chart kinds offered for Tipo; the first entry, "Punti", is the fallback passed to
        /// getCheckString.
        /// </summary>
        public static string[] _ListofChart = new string[] { "Punti", "XY", "Barre", "Torta" };
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only Tipo gets a list; any other property that uses this converter gets null.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(csiChartInfo._ListofChart);

                return null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Tipo di grafico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // getCheckString receives "Punti" as its default, while the setter stores any text
            // without checking it against the list.
            get { return (getCheckString("Tipo", _ListofChart[0])); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Titolo")]
        [Category("A) Generale")]
        public string Titolo
        {
            get { return (getVarS("Titolo")); }
            set { setVar("Titolo", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("AsseX")]
        [Category("A) Generale")]
        public string AsseX
        {
            get { return (getVarS("AsseX")); }
            set { setVar("AsseX", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("AsseY")]
        [Category("A) Generale")]
        public string AsseY
        {
            get { return (getVarS("AsseY")); }
            set { setVar("AsseY", value); }
        }



    }



    /// <summary>
    /// 
    /// </summary>
    public class csiCadInfo : csiObject
    {
        /// <summary>
        /// Category labels for the property grid. The letter prefix makes the grid's alphabetical
        /// category order A, F, G, L, S, T, W. The attributes in this file spell the same texts as
        /// literals.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catFiltro = "F) Filtro";
        public const string catGriglia = "G) Griglia";
        public const string catLayer = "L) Layer";
        public const string catSnap = "S) Snap";
        public const string catCarattere = "T) Carattere";
        public const string catVisualizzazione = "W) Visualizzazione";

        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        public csiCadInfo(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiCadInfo(csiComponent component, int index) : base(component, index)
        {
            // init is overridden below with an empty body, so this call does nothing for
            // csiCadInfo.
            init();
        }

        /// <summary>
        /// Empty, and base.init is not called, as in csiChartInfo.
        /// </summary>
        public override void init()
        {
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName() { return "CadInfo"; }

        /// <summary>
        /// Restituisce il nome della lista a cui l'oggetto appartiene
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "CadInfo"; }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return 301; }//structures.h

        /// <summary>
        /// Restituisce l'estensione del file quando si usa il browser per definire una variabile
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public override string getOpenDialogFilter(string varname)
        {
            // Returns the same file dialog filter for every varname, in the usual
            // "description|patterns" form, listing .dwg and .dxf.
            return "Disegni cad|*.dwg;*.dxf";
        }

        /// <summary>
        /// Same bounds update as the other setBound methods, through the four property setters.
        /// </summary>
        public void setBound(int X, int Y, int Width, int Height)
        {
            this.X = X;
            this.Y = Y;
            this.Width = Width;
            this.Height = Height;
        }

        /// <summary>
        /// Static choice lists for quality and layer modes. This class's converter returns null for
        /// every property, so it does not hand these lists to the property grid.
        /// </summary>
        public static string[] _ListofQualityMode = new string[] { "Normale", "Bozza" };
        public static string[] _ListofLayerMode = new string[] { "Standard", "Elemento", "Tipologia", "Tags", "Unico" };


        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base class commands and adds one to them; object.Equals(cmds, null)
            // is simply a null test. If the base already has the title "Proprietà vista", Add
            // throws ArgumentException.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();

            //  Per effettuare il DataEdit Apertura finestra DataEdit
            csiActionCommand cmd = new csiActionCommand(component, this);
            // cmd 118 targets this object's type and ID and is flagged for the data edit view
            // only.
            cmd.cmd = 118;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà vista";
            cmd.icon = 35; //"setting.png";
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            return cmds;
        }


        // Properties
        public static IEdsCADView cadView = null;

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // No property gets a list from this converter, since it returns null for every
                // context.
                return null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Classe a cui la vista CAD è associata")]
        [Category("A) Generale")]
        [Browsable(false)]
        public int objType
        {
            get { return (getVarI("objType")); }
            set { setVar("objType", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Vista dell'oggetto")]
        [Category("A) Generale")]
        public string Vista
        {
            // Same derived lookup as the other Vista properties; objType must resolve through
            // component.getObject.
            get { return (component.getObject(objType).objectName()); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Sottovista dell'oggetto")]
        [Category("A) Generale")]
        public string Sottovista
        {
            get { return (getVarS("Sottovista")); }
            set { setVar("Sottovista", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Visualizza i riferimenti")]
        [Category("W) Visualizzazione")]
        public bool Riferimenti
        {
            get
            {
                // Same raw-text rule as ProprietàEstese: empty or "0" reads as true, and anything
                // else goes through getVarB.
                string val = getVarS("Riferimenti");
                if (val.Equals("") || val.Equals("0")) return true;
                return (getVarB("Riferimenti"));
            }
            set { setVar("Riferimenti", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Posizione X della finestra")]
        [Category("W) Visualizzazione")]
        public int X
        {
            get { return (getVarI("X")); }
            set { setVar("X", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Posizione Y della finestra")]
        [Category("W) Visualizzazione")]
        public int Y
        {
            get { return (getVarI("Y")); }
            set { setVar("Y", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Altezza della finestra")]
        [Category("W) Visualizzazione")]
        public int Height
        {
            get { return (getVarI("Height")); }
            set { setVar("Height", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Larghezza della finestra")]
        [Category("W) Visualizzazione")]
        public int Width
        {
            get { return (getVarI("Width")); }
            set { setVar("Width", value); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [Description("Vista libera")]
        [Category("W) Visualizzazione")]
        public int VistaLibera
        {
            // Stored as a plain integer, with no list or converter attached.
            get { return (getVarI("VistaLibera")); }
            set { setVar("VistaLibera", value); }
        }
    }
}
