/*
 * Wraps a VectorDraw control so the rest of the program can create, open and save drawings and set
 * text, colour, fill and layer state on them. setDraw must run first, because every other call
 * goes through CsiDraw.ActiveDocument. createNewFile picks a template and hands it to createDraw,
 * which opens or creates the document, sets its limits and adds any raster or DEM image. onLoad
 * then applies or creates the per-type csiCadInfo record. Text, hatch and justification settings
 * are kept in fields and used by later addText, addMText and setFill calls. getFilterColor turns a
 * value into a class colour by using filterColorParameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.MenuSystem;
using VectorDraw.Professional.vdCommandLine;
using VectorDraw.Professional.EventArguments;
using VectorDraw.Professional.vdPublics;
using System.Runtime.InteropServices;
using selbeZa;
using VectorDraw.Generics;
using selbeZa.GIS;
using VectorDraw.Geometry;
using VectorDraw.Professional.Components;
using VectorDraw.Professional.vdPropertyGridCategory;

namespace lorveTro
{
    public partial class edsCADView : IEdsCADView, IEdsDrawView, IEdsView
    {
        /// <summary>
        /// Imports the user32 mouse_event function so the code can produce mouse button events. The
        /// MOUSEEVENTF constants below are its dwFlags bits, with a separate down flag and up flag
        /// for each button, so one click needs both.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(long dwFlags, long dx, long dy, long cButtons, long dwExtraInfo);

        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;

        /// <summary>
        /// These are the VectorDraw figure class names as strings. typeRect and typeRectangle both
        /// hold "vdRect", so they match the same figure type.
        /// </summary>
        public const string typeMText = "vdMText";
        public const string typeText = "vdText";
        public const string typeInsert = "vdInsert";
        public const string typeLine = "vdLine";
        public const string typePolyline = "vdPolyline";
        public const string typeMultiline = "vdMultiline";
        public const string typeCircle = "vdCircle";
        public const string typeArc = "vdArc";
        public const string typeEllipse = "vdEllipse";
        public const string typeRect = "vdRect";
        public const string typeDimension = "vdDimension";
        public const string typeImage = "vdImage";
        public const string typePoint = "vdPoint";
        public const string typeRectangle = "vdRect";
        public const string typeLayer = "vdLayer";
        public const string typeLeader = "vdLeader";
        public const string typeInfinityLine = "vdInfinityLine";
        public const string typePolyface = "vdPolyface";
        public const string type3DFace = "vd3DFace";

        private List<View> views = new List<View>();
        public string title = "";

        /// <summary>
        /// These are integer codes for kinds of drawing object. obj_NULL (0) means no object.
        /// </summary>
        private const int obj_NULL = 0;
        private const int obj_Line = 1;
        private const int obj_Polyline = 2;
        private const int obj_Circle = 3;
        private const int obj_Text = 4;
        private const int obj_Arc = 5;
        private const int obj_Insert = 6;
        private const int obj_PolyFace = 7;

        public bool bShowContainer = true;

        /// <summary>
        /// This is the host form. onLoad casts it with "as frmCAD" and reads bTmp, so it must be a
        /// frmCAD before onLoad runs, or that member access throws.
        /// </summary>
        private Form form;
        /// <summary>
        /// This is the main drawing control. Every document operation in this class goes through
        /// its ActiveDocument, so it is null until setDraw is called.
        /// </summary>
        private VectorDrawBaseControl CsiDraw;
        private VectorDrawBaseControl CsiDraw2;

        /// <summary>
        /// This is the source of configuration objects, the module path, the model extension and
        /// the layer prefix used by the create and load methods.
        /// </summary>
        public csiComponent component;
        public Dictionary<string, string> edsCommands;
        public csiObject csiObj;
        public csiObject csiObjDraw;
        public csiObject csiObjSel;
        public csiObject lastObject;
        public bool bSfondo;
        public bool bMap;
        /// <summary>
        /// This is the object type code. It is the key used to find the csiCadInfo record (object
        /// type 301, field "objType"). The value 113 makes createNewFile pass the territory raster
        /// and DEM files to createDraw.
        /// </summary>
        public int ot_type;
        public int objID;
        public string FileName;
        public bool bShowChildreen;
        public point3D currentPoint;
        public point3D selectPoint;
        public csiUndoList undoList;
        public csiRepeatCommand lastCommand;
        public csiCadInfo objCadInfo;
        public static frmEntityProperties frmProperties;

        /// <summary>
        /// A value of 1 makes createNewFile use the 3D prototypes. A value of 3 makes
        /// changeColorByStyle read the "schema" element type in place of "pianta".
        /// </summary>
        public int drawmode;
        public int viewmode;
        public string viewmodeName = "";
        public int qualitymode;
        public int curLayOut;
        public Dictionary<int, int> viewmodes;

        public bool bStart = true;

        public string curLayer = "0";

        /**
         * Filtri vista
         */
        private string labelFilter = "";

        private string elementFilter = "";
        private string fcFilter = "";
        /// <summary>
        /// This is a raster image that the class stores for DEM use.
        /// </summary>
        public vdImage activeRasterDEM;

        /// <summary>
        /// These are the global origin, rotation and scale. createDraw resets them to origin 0,0,0,
        /// angle 0 and scale 1 each time a drawing is made.
        /// </summary>
        private double GlobalOx;
        private double GlobalOy;
        private double GlobalOz;
        private double GlobalAlpha;
        private double GlobalScala = 1.0;

        private vdSelection _selset;

        private csiObject.csiNewObjectRequest import_req;
        private View activeView;
        public object csiViewOptionObject;

        /* Inizio proprietà speciali per form Progetti */
        public IEdsView view;
        private double[] point1;
        private double[] point2;
        private bool bComplete;
        private bool bCmdLoop;
        private bool bDrawing;
        private bool bSelectObject;
        public int activeObjType;

        /// <summary>
        /// This is the pending tooltip. addText and addMText copy it onto the new entity and then
        /// set it back to "", so a tooltip applies only to the next text created.
        /// </summary>
        private string tooltip = "";

        /// <summary>
        /// Verifica se l'ultimo comando è stato eseguito
        /// </summary>
        public bool bExecuteCommand;
        /// <summary>
        /// insertAlign and bRelCoords are public settings that the rest of the program can read and
        /// change.
        /// </summary>
        public int insertAlign;
        public bool bRelCoords;

        /// <summary>
        /// createDraw sets this to 10 when it builds a blank document.
        /// </summary>
        private short lastRGBIndex = (short)1;
        public int link_ot_type;
        public int link_index;
        public int link_model;
        public string activeJobType = "";

        /**
         * filterColor = factory color from object color
         */
        private FilterColorParameters filterColorParameters = new FilterColorParameters(false, null, "");

        public double cUnitsConvert = 1.0;

        private double PenWidth;
        private double curHatchScale = 1.0;
        private double curHatchAngle = 0.0;
        public double[,] Points;

        /// <summary>
        /// These are the measurement scale factor and the number of decimals. They start at 1.0 and
        /// 2.
        /// </summary>
        private double MisureFactor = 1.0;

        /// <summary>
        /// This is the hatch pattern name that setFill looks up when the brush is "PATTERN". It is
        /// set by setHatch.
        /// </summary>
        private string curHatchBlock;

        /// <summary>
        /// This is the default text height. addText and addMText use curTextHeight when they are
        /// called with h == 0.
        /// </summary>
        private double hCar = 1.0;
        private double curTextHeight = 1.0;
        /// <summary>
        /// This is the text rotation in degrees. addText and addMText convert it to radians, so 90
        /// becomes 1.5708. A value of 0 leaves the entity's own rotation untouched.
        /// </summary>
        private double Rotation;
        private HTextJustifyStyle HTextJustify = HTextJustifyStyle.left;
        private VTextJustifyStyle VTextJustify = VTextJustifyStyle.baseline;
        private int MisureDec = 2;

        /// <summary>
        /// These fields hold the state for placing beams: alignment, step, first and current
        /// points, length, angle and the block name.
        /// </summary>
        public int beamAlign;
        public double beamAlignX, beamAlignY, beamAlignStep, beamTick;
        public double[] beamFirstPoint;
        public double[] beamCurPoint;
        public double beamLen, beamAngle, beamRotation;
        public string beamBlock = "";
        public bool beamCancel;

        private int nPoints;
        vdFigure objSel;
        vdInsert eBlkIns;
        vdImage eImgIns;
        private vdPolyline ePolyline;
        private vdMultiline eMultiline;
        public vdInsert eBlkBeam;

        /// <summary>
        /// These are scratch coordinate arrays. addText and addMText declare their own local p1, so
        /// this field is not changed by them.
        /// </summary>
        private double[] p1 = new double[3];
        private double[] p2 = new double[3];
        private double[] p1_3D = new double[3];
        private double[] p = new double[3];
        
        private PenStyle curPenStyle;
        private double curLTScale = 1;
        /* Fine proprietà speciali per form Progetti */



        public string filename = "";

        /// <summary>
        /// LastDateFilename holds the last write time of the file, read right after save writes it.
        /// </summary>
        public bool bLoaded = false;
        public DateTime LastDateFilename;
        public bool bRegen;
        public int surfaceId;
        public bool bCmdRegen = false;
        public bool bCmdZoomExtend = false;
        public int MLalign;
        private int import_ot_type;
        private bool import_bClose;
        private bool import_bComplete;
        #region IEDSView

        /// <summary>
        /// The constructor sets up the undo list, an empty repeat command ("Nessuna", nothing) and
        /// empty command and view-mode maps. There is no drawing control yet, so setDraw must
        /// follow before any drawing call.
        /// </summary>
        public edsCADView(csiComponent component)
        {
            this.component = component;
            this.undoList = new csiUndoList(this.component, 1);
            this.lastCommand = new csiRepeatCommand("Nessuna", typeRepeatCommand.nothing, "");
            this.edsCommands = new Dictionary<string, string>();
            this.viewmodes = new Dictionary<int, int>();
        }
        #region IEdsDrawView

        /// <summary>
        /// This delegates with an empty template and no raster or DEM file, which gives a blank
        /// document.
        /// </summary>
        public void createDraw()
        {
            createDraw("", "", null, "", null);
        }

        /// <summary>
        /// This stores the two controls and the host form. Every later method depends on CsiDraw
        /// being set here.
        /// </summary>
        public void setDraw(VectorDrawBaseControl draw, VectorDrawBaseControl draw2, Form frm)
        {
            CsiDraw = draw;
            CsiDraw2 = draw2;
            form = frm;
        }

        /// <summary>
        /// The order matters here. OnViewLoad runs first. A temporary frmCAD stops right after
        /// that, skipping snap setup, the CAD-info record, file loading and the zoom.
        /// </summary>
        public void onLoad()
        {
            if (Log.bActive)
            {
                Log.add("->frmCad.Load()");
            }

            OnViewLoad();

            if ((form as frmCAD).bTmp) return;

            // The snap mode is read from configuration and defaults to "0" when the key is absent.
            int nSnapMode = System.Convert.ToInt32(csiConfig.getValue("CAD.OSnapMode", "0"));
            setOSSnap(nSnapMode);
            if (csiObjDraw != null)
            {
                // The view settings are stored per object type. This fetches the record of type
                // 301 whose objType equals ot_type.
                objCadInfo = (csiCadInfo)component.getObject(301, "objType",
                    ot_type.ToString());

                /**
                 * Default proprietà del CAD by objType
                 */
                if (objCadInfo == null)
                {
                    // When no record exists, a new one is filled with defaults, tagged with
                    // ot_type, and loaded from the current view by getData. It is then stored, so
                    // the next load of this type finds it and goes through setData instead.
                    objCadInfo = new csiCadInfo(component);
                    objCadInfo.createDataRow();
                    objCadInfo.setDefault();
                    objCadInfo.objType = ot_type;

                    this.getData(objCadInfo);
                    component.addNewObject(objCadInfo);
                }
                else
                {
                    setData(objCadInfo);
                }
            }

            // aggiorna il tree degli oggetti per la nuova vista
            component.updateDrawObjects();

            // carica il file
            if (component.getModelExt() == ".cad")
            {
                // Only ".cad" models reopen FileName here. Other models keep the document that
                // createDraw or loadExistentFile already loaded. After the extent zoom, IsModified
                // is cleared so that loading does not count as an edit.
                CsiDraw.ActiveDocument.Open(FileName);
            }

            // fit al rettangolo dei limiti
            zoom(ZoomMode.extend);
            // flag di inizializzazione modifica
            CsiDraw.ActiveDocument.IsModified = false;
        }

        /// <summary>
        /// Crea un disegno vuoto o forma un disegno da un prototipo 
        /// </summary>
        /// <param name="template"></param>
        public void createDraw(string template, string rasterFile, worldData worldData, string demFile, worldData demworldData)
        {
            // se non è specificato un prototipo crea un disegno vuoto
            if (template.Equals(""))
            {
                // When there is no template, a new document is built with a "Symbol" text style
                // added and STANDARD made the active text style.
                CsiDraw.ActiveDocument.New();
                CsiDraw.ActiveDocument.TextStyles.Add("Symbol").FontFile = "Symbol";
                CsiDraw.ActiveDocument.ActiveTextStyle = CsiDraw.ActiveDocument.TextStyles.FindName("STANDARD");
                bSfondo = false;
                lastRGBIndex = 10;
                objCadInfo = (csiCadInfo)component.getObject(301, "objType", ot_type.ToString());
            }
            else
            {
                // A template file is opened as the starting document. The path is used as given.
                CsiDraw.ActiveDocument.Open(template);
            }

            if (csiObjDraw != null)
            {
                // setto i limiti secondo il getBounds dell'oggetto relativo al disegno
                double[] limits = csiObjDraw.getBounds(getCsiDrawMode());
                // Limits are applied only when getBounds returns exactly four values, read as
                // xmin, ymin, xmax, ymax. For example, {0, 0, 500, 300} gives a Box from (0,0) to
                // (500,300).
                if (limits != null && limits.Length == 4)
                {
                    Box limitBox = new Box(new gPoint(limits[0], limits[1]), new gPoint(limits[2], limits[3]));
                    CsiDraw.ActiveDocument.ActiveLayOut.Limits = limitBox;
                }

                // aggiunge l'immagine raster
                if (!rasterFile.Equals("") && File.Exists(rasterFile) && worldData != null)
                {
                    // The raster goes on the drawing object's layer, and then the active layer is
                    // reset to "0". changeLayer does nothing for a missing or frozen layer, so in
                    // that case the image lands on whatever layer is active.
                    changeLayer(csiObjDraw.getLayerName(getCsiDrawMode()));
                    addRasterImage(rasterFile, worldData);
                    changeLayer("0");
                }

                // aggiunge l'immagine dem
                if (!demFile.Equals("") && File.Exists(demFile) && demworldData != null)
                {
                    // The DEM layer is the component prefix plus "DEM". It is created switched
                    // off. addLayer returns early if the layer already exists, so an existing DEM
                    // layer keeps its own colour and visibility.
                    addLayer(component.getPrefixLayer() + "DEM", csiColor.foreground, 0, false);
                    changeLayer(component.getPrefixLayer() + "DEM");
                    addRasterImage(demFile, demworldData);
                    changeLayer( "0" );
                }
            }
            // These resets run after every create or open, so no global transform, rotation,
            // selection or view-mode entry carries over from an earlier drawing.
            CsiDraw.ActiveDocument.EnableToolTips = true;
            GlobalOx = 0;
            GlobalOy = 0;
            GlobalScala = 1;
            GlobalAlpha = 0;
            objSel = null;
            Rotation = 0.0;
            viewmodes = new Dictionary<int, int>();
        }

        #region IEdsView

        /// <summary>
        /// Crea il disegno a seconda che si tratti di creazione o caricamento da file
        /// </summary>
        /// <returns></returns>
        private bool createNewFile()
        {
            // se si tratta di un nuovo disegno a partire da un prototipo
            if (csiObjDraw != null)
            {
                // The model prototype name embeds the extension. For example, ".cad" gives
                // "default.cad.dwg". In 3D mode (drawmode 1), both names become "default_3D.dwg".
                string prototype = "default.dwg";
                string prototypeModel = "default" + component.getModelExt() + ".dwg";

                if (drawmode == 1)
                {
                    prototype = "default_3D.dwg";
                    prototypeModel = "default_3D.dwg";
                }

                // cercare prima view.template, poi modello_object.template (es. dialogHorizontal.template) 
                // ed infine object.template (es. dialog.template)
                string template = csiObj.getViewName(getCsiDrawMode());
                // The first existing file wins, in this order: the template path from csiObj, then
                // the model prototype, then the generic prototype in "models", and finally the
                // view's own file path.
                if (File.Exists(template))
                {
                    filename = template;
                }
                else if (File.Exists(component.getModulePath() + "models\\" + prototypeModel))
                {
                    filename = component.getModulePath() + "models\\" + prototypeModel;
                }
                else if (File.Exists(component.getModulePath() + "models\\" + prototype))
                {
                    filename = component.getModulePath() + "models\\" + prototype;
                }
                else
                {
                    filename = csiObjDraw.getViewName(getCsiDrawMode());
                }
                // Only type 113 passes the territory raster and DEM with their world data. Every
                // other type gets a plain document from the template.
                if (this.ot_type == 113)
                {
                    createDraw(filename, csiTerritorio.raster, csiTerritorio.rasterWorld, csiTerritorio.dem, csiTerritorio.demWorld);
                }
                else
                {
                    createDraw(filename, "", null, "", null);
                }
                // The drawing is saved to the view's own file, never over the prototype it was started from.
                filename = csiObjDraw.getViewName(getCsiDrawMode());
            }
            // This returns true in every case. When csiObjDraw is null, nothing is created and
            // filename is left unchanged.
            return true;
        }

        // carichiamo il disegno se esiste
        public bool loadExistentFile()
        {
            // A failed open shows a message but does not stop the method. The CAD-info settings
            // are still applied, and false is returned.
            bool ret = this.CsiDraw.ActiveDocument.Open(filename);
            if (!ret)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile caricare il file: " + filename + ". Verificare l'installazione o contattare l'assistenza");
            }
            objCadInfo = (csiCadInfo)component.getObject(301, "objType", ot_type.ToString());

            // carica i layer con il setData
            if (objCadInfo != null)
            {
                setData(objCadInfo);
            }

            // This is cleared after setData, so applying the stored layer settings does not mark
            // the document as modified.
            CsiDraw.ActiveDocument.IsModified = false;

            return ret;
        }

        public void saveAs()
        {
            // salvataggio del file
            SaveFileDialog dlgSaveAs = new SaveFileDialog();
            dlgSaveAs.DefaultExt = ".dwg";
            dlgSaveAs.Filter = "Autocad dwg|*.dwg|Dxf|*.dxf|Pdf|*.pdf|jpg|*.jpg";
            dlgSaveAs.ShowDialog();

            // Cancelling the dialog leaves FileName as "", so nothing is saved.
            if (!dlgSaveAs.FileName.Equals(""))
            {
                string fileName = dlgSaveAs.FileName;
                saveAs(fileName);
            }
        }

        public void saveAs(string FileName)
        {
            CsiDraw.ActiveDocument.SaveAs(FileName);
        }

        /// <summary>
        /// filename, set by createNewFile, takes priority over FileName. If both are "", nothing is
        /// written. After each write, the file's last write time is stored.
        /// </summary>
        public void save()
        {
            if (!filename.Equals(""))
            {
                this.CsiDraw.ActiveDocument.SaveAs(this.filename);
                LastDateFilename = File.GetLastWriteTime(filename);
            }
            else if (!FileName.Equals(""))
            {
                this.CsiDraw.ActiveDocument.SaveAs(FileName);
                LastDateFilename = File.GetLastWriteTime(FileName);
            }
        }

        #endregion

        public void OnSaveAsProject()
        {
        }

        /// <summary>
        /// This sets both the text style height and curTextHeight, so later addText or addMText
        /// calls with h == 0 use this height.
        /// </summary>
        public void setTextHeight(double h)
        {
            CsiDraw.ActiveDocument.ActiveTextStyle.Height = curTextHeight = h;
        }

        public double getTextHeight()
        {
            return CsiDraw.ActiveDocument.ActiveTextStyle.Height;
        }

        /// <summary>
        /// This returns the previous style name so the caller can restore it. An unknown style name
        /// leaves the active style unchanged but still returns the current name.
        /// </summary>
        public string setTextStyle(string style)
        {
            string oldStyleName = CsiDraw.ActiveDocument.ActiveTextStyle.Name;
            vdTextstyle textStyle = CsiDraw.ActiveDocument.TextStyles.FindName(style);

            if (!ReferenceEquals(textStyle, null))
            {
                CsiDraw.ActiveDocument.ActiveTextStyle = textStyle;
            }

            return oldStyleName;
        }

        /// <summary>
        /// Both output coordinates are computed by convX and convY from the same (x1, y1) pair. The
        /// insertion and alignment points are set to the same converted point.
        /// </summary>
        public void addText(double x1, double y1, string text, double h)
        {
            double[] p1 = new double[2];
            p1[0] = convX(x1, y1);
            p1[1] = convY(x1, y1);

            // usa l'altezza corrente se non specificata
            if (h == 0)
            {
                h = curTextHeight;
            }
            vdText vdtxt = new vdText(CsiDraw.ActiveDocument);
            vdtxt.InsertionPoint = new gPoint(p1[0], p1[1]);
            vdtxt.AlignmentPoint = new gPoint(p1[0], p1[1]);

            vdtxt.TextString = text;
            vdtxt.Height = h;
            // The pending tooltip and link are used up here. Both are cleared, so they do not
            // carry over to the next entity.
            vdtxt.ToolTip = tooltip;
            tooltip = "";
            vdtxt.Label = getLink();
            setLink("");

            // def is treated as left. A value with no case here leaves the entity's default
            // justification.
            switch (HTextJustify)
            {
                case HTextJustifyStyle.left:
                case HTextJustifyStyle.def:
                    vdtxt.HorJustify = VdConstHorJust.VdTextHorLeft;
                    break;

                case HTextJustifyStyle.center:
                    vdtxt.HorJustify = VdConstHorJust.VdTextHorCenter;
                    break;

                case HTextJustifyStyle.right:
                    vdtxt.HorJustify = VdConstHorJust.VdTextHorRight;
                    break;
            }

            // def is treated as baseline. Values not listed keep the entity's own vertical
            // justification.
            switch (VTextJustify)
            {
                case VTextJustifyStyle.def:
                case VTextJustifyStyle.baseline:
                    vdtxt.VerJustify = VdConstVerJust.VdTextVerBaseLine;
                    break;

                case VTextJustifyStyle.bottom:
                    vdtxt.VerJustify = VdConstVerJust.VdTextVerBottom;
                    break;

                case VTextJustifyStyle.top:
                    vdtxt.VerJustify = VdConstVerJust.VdTextVerTop;
                    break;
            }

            if (Rotation != 0)
                vdtxt.Rotation = (Rotation * Math.PI / 180.0);
            // Storing h here makes an explicit height the default for later calls with h = 0.
            curTextHeight = h;

            // aggiunge il testo al database
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(vdtxt);
        }

        /// <summary>
        /// This follows the same steps as addText, but sets only the insertion point. The pending
        /// tooltip is cleared after use. The link is copied from getLink.
        /// </summary>
        public void addMText(double x1, double y1, string text, double h)
        {
            double[] p1 = new double[2];
            p1[0] = convX(x1, y1);
            p1[1] = convY(x1, y1);

            // usa l'altezza corrente se non specificata
            if (h == 0)
            {
                h = curTextHeight;
            }
            vdMText vdtxt = new vdMText(CsiDraw.ActiveDocument);
            vdtxt.InsertionPoint = new gPoint(p1[0], p1[1]);

            vdtxt.TextString = text;
            vdtxt.Height = h;
            vdtxt.ToolTip = tooltip;
            tooltip = "";
            vdtxt.Label = getLink();

            switch (HTextJustify)
            {
                case HTextJustifyStyle.left:
                case HTextJustifyStyle.def:
                    vdtxt.HorJustify = VdConstHorJust.VdTextHorLeft;
                    break;

                case HTextJustifyStyle.center:
                    vdtxt.HorJustify = VdConstHorJust.VdTextHorCenter;
                    break;

                case HTextJustifyStyle.right:
                    vdtxt.HorJustify = VdConstHorJust.VdTextHorRight;
                    break;
            }

            switch (VTextJustify)
            {
                case VTextJustifyStyle.def:
                case VTextJustifyStyle.baseline:
                    vdtxt.VerJustify = VdConstVerJust.VdTextVerBaseLine;
                    break;

                case VTextJustifyStyle.bottom:
                    vdtxt.VerJustify = VdConstVerJust.VdTextVerBottom;
                    break;

                case VTextJustifyStyle.top:
                    vdtxt.VerJustify = VdConstVerJust.VdTextVerTop;
                    break;
            }
            if (Rotation != 0)
                vdtxt.Rotation = (Rotation * Math.PI / 180.0);
            curTextHeight = h;

            // aggiunge il testo al database
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(vdtxt);
        }

        /// <summary>
        /// These values only affect texts created afterwards by addText and addMText. Existing
        /// entities are not changed.
        /// </summary>
        public void setTextJustify(selbeZa.HTextJustifyStyle hmode, selbeZa.VTextJustifyStyle vmode)
        {
            HTextJustify = hmode;
            VTextJustify = vmode;
        }

        #endregion IEdsDrawView

        #region csi version

        /// <summary>
        /// Converte una classe csiColor in una vdColor
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public vdColor CsiColor2VdColor(csiColor color)
        {
            vdColor retColor = new vdColor();
            if (color.ByLayer)
                retColor.ByLayer = true;
            else if (color.ByBlock)
                retColor.ByBlock = true;
            else if (color.Foreground)
                retColor.IsForGround = true;
            else
                retColor.FromRGB(color.Red, color.Green, color.Blue);
            retColor.AlphaBlending = color.Alpha;
            return retColor;
        }

        /// <summary>
        /// Converte una classe vdColor in una csiColor
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public csiColor VdColor2CsiColor(vdColor color)
        {
            // Only the ByLayer and ByBlock flags and the RGB values are carried back. The
            // foreground flag and alpha are not read from the vdColor.
            csiColor retColor = new csiColor();
            if (color.ByLayer)
                retColor = csiColor.byLayer;
            else if (color.ByBlock)
                retColor = csiColor.byBlock;
            else
                retColor = new csiColor(color.Red, color.Green, color.Blue);
            return retColor;
        }

        public csiColor setColor(csiColor color)
        {
            // This returns the active pen colour as it is converted after the change. A by-layer
            // colour only sets the flag on the active pen, while any other colour replaces the pen
            // through CsiColor2VdColor.
            vdColor oldColor = CsiDraw.ActiveDocument.ActivePenColor;
            if (color.isByLayer())
            {
                CsiDraw.ActiveDocument.ActivePenColor.ByLayer = true;
            }
            else
            {
                CsiDraw.ActiveDocument.ActivePenColor = CsiColor2VdColor(color);
            }
            return VdColor2CsiColor(oldColor);
        }

        public csiColor getColor()
        {
            return VdColor2CsiColor(CsiDraw.ActiveDocument.ActivePenColor);
        }

        /// <summary>
        /// This splits the span above valueMin into five 20% bands. For example, with min 0, max
        /// 100 and value 35, valore is 35, which is at most 40, so the result is acqua. Values
        /// below the minimum give blue, and values above the maximum give red.
        /// </summary>
        public csiColor getEpaMappaColoreValue(double valueMin, double valueMax, double value)
        {
            double range = valueMax - valueMin;
            double valore = (value - valueMin);
            if (valore <= (range * 0.2))
            {
                return csiColor.blue;
            }
            else if (valore <= (range * 0.4))
            {
                return csiColor.acqua;
            }
            else if (valore <= (range * 0.6))
            {
                return csiColor.green;
            }
            else if (valore <= (range * 0.8))
            {
                return csiColor.yellow;
            }
            else
            {
                return csiColor.red;
            }
        }

        /// <summary>
        /// This uses the same five bands for integer indexes. For example, with iMin 1, iMax 11 and
        /// index 6, range is 10 and valore is 5, which is at most 6.0, so the result is green.
        /// </summary>
        public csiColor getEpaMappaColoreID(int iMin, int iMax, int index)
        {
            int range = iMax - iMin;
            int valore = (index - iMin);
            if (valore <= (range * 0.2))
            {
                return csiColor.blue;
            }
            else if (valore <= (range * 0.4))
            {
                return csiColor.acqua;
            }
            else if (valore <= (range * 0.6))
            {
                return csiColor.green;
            }
            else if (valore <= (range * 0.8))
            {
                return csiColor.yellow;
            }
            else
            {
                return csiColor.red;
            }
        }

        /// <summary>
        /// ritorna se è in edit il filtro colore
        /// </summary>
        /// <returns></returns>
        public bool checkFilterColor()
        {
            return this.filterColorParameters.active;
        }

        /// <summary>
        /// This returns 0 when no object is attached to the filter. Otherwise it returns that
        /// object's csiType.
        /// </summary>
        public int getFilterColorObject()
        {
            if (filterColorParameters.csiObj == null)
            {
                return 0;
            }
            return this.filterColorParameters.csiObj.csiType();
        }

        public string getFilterColorParameter()
        {
            return this.filterColorParameters.parameter;
        }

        /// <summary>
        /// ritorna il grigio quando non è da filtrare
        /// </summary>
        /// <returns></returns>
        public csiColor getNotFilterColor()
        {
            // This is the neutral grey (192,192,192) used when there is no filter, no range or no
            // matching class.
            return new csiColor(192, 192, 192);
        }

        /// <summary>
        /// ritorna il colore da mapping colore in base al range del valore passato come parametro
        /// sulla base dell'oggetto filtro, classi e tipo gradiente, imposta il campo solo se c'è un filtro attivo
        /// altrimenti ritorna grigio
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public csiColor getFilterColor(double value)
        {
            if (filterColorParameters.range == null)
            {
                return getNotFilterColor();
            }

            // div is the width of one class. For example, a range of 0 to 100 with 5 classes gives
            // div = 20.
            double min = csiRange.getMin(filterColorParameters.range);
            double div = (csiRange.getMax(filterColorParameters.range) - min) / filterColorParameters.classes;
            // div is 0 when the range minimum equals its maximum.
            if (div == 0) // non è stato implementato getRange per quell'oggetto
            {
                return getNotFilterColor();
            }

            // max is the top channel value for the three gradients (245), or the number of
            // standard colours (5). Any other name keeps 5 but falls through to grey at the end.
            int max = 5;
            if (filterColorParameters.RGB.Equals("gradazione rosso"))
            {
                max = 245;
            }
            else if (filterColorParameters.RGB.Equals("gradazione verde"))
            {
                max = 245;
            }
            else if (filterColorParameters.RGB.Equals("gradazione blu"))
            {
                max = 245;
            }
            else if (filterColorParameters.RGB.Equals("colori standard"))
            {
                max = 5;
            }
            // m is the 1-based class number. With div = 20, a value of 45 gives Truncate(2.25) + 1
            // = 3. The range maximum, 100, gives 6.
            short m = System.Convert.ToInt16(Math.Truncate((value - min) / div) + 1);

            // This is integer division. Standard colours with 5 classes give 1, and a gradient
            // with 5 classes gives 49. With more than 5 classes for standard colours, val is 0,
            // every c is 0, and the result is grey.
            int val = max / filterColorParameters.classes;

            int c = m * val;

            // c is held between 0 and max before it is used as a channel value or as a class
            // number.
            if (c < 0) c = 0;
            if (c > max)
            {
                c = max;
            }
            // Each gradient puts c in a single channel. For example, class 3 with red gives (147,
            // 0, 0), and class 6 is clamped to 245.
            if (filterColorParameters.RGB.Equals("gradazione rosso"))
            {
                return new csiColor(System.Convert.ToByte(c), (byte)0, (byte)0);
            }
            else if (filterColorParameters.RGB.Equals("gradazione verde"))
            {
                return new csiColor((byte)0, System.Convert.ToByte(c), (byte)0);
            }
            else if (filterColorParameters.RGB.Equals("gradazione blu"))
            {
                return new csiColor((byte)0, (byte)0, System.Convert.ToByte(c));
            }
            else if (filterColorParameters.RGB.Equals("colori standard"))
            {
                // Classes 1 to 5 map to blue, cyan, green, yellow and red. Any other c, including
                // 0, gives grey.
                if (c == 1)
                {
                    return new csiColor((byte)0, (byte)0, (byte)255);
                }
                else if (c == 2)
                {
                    return new csiColor((byte)0, (byte)255, (byte)255);
                }
                else if (c == 3)
                {
                    return new csiColor((byte)0, (byte)255, (byte)0);
                }
                else if (c == 4)
                {
                    return new csiColor((byte)255, (byte)255, (byte)0);
                }
                else if (c == 5)
                {
                    return new csiColor((byte)255, (byte)0, (byte)0);
                }
                else
                {
                    return getNotFilterColor();
                }
            }
            else
            {
                return getNotFilterColor();
            }
        }

        /// <summary>
        /// aggancio alla settaggio colore per modificare il colore di rendering
        /// quindi setColor non viene richiamata
        /// </summary>
        /// <param name="csiObj"></param>
        public void changeColorByStyle(csiObject csiObj)
        {
            // controllo che abbia un campo stile
            if (csiObj.GetType().IsSubclassOf(typeof(csiProduct)))
            {
                csiProduct product = csiObj as csiProduct;
                csiStile stile = component.getStile(product.Stile);
                if (stile != null)
                {
                    changeLayer(product.getLayerName(getCsiDrawMode()));
                    string tipoElemento = stile.getTipoElemento("pianta");
                    if (drawmode == 3)
                    {
                        tipoElemento = stile.getTipoElemento("schema");
                    }
                    // Linear elements take the plan line colour, and areal ones take the plan
                    // border colour. Any other element type keeps the current pen colour, but the
                    // layer has already been changed.
                    if (tipoElemento.Equals("lineare"))
                    {
                        setColor(stile.ColoreLineaPianta);
                    }
                    else if (tipoElemento.Equals("areale"))
                    {
                        setColor(stile.ColoreBordoPianta);
                    }
                }
            }
        }

        /// <summary>
        /// This looks up a line type by its fixed name. A style with no case here, or a name not in
        /// the document, gives null.
        /// </summary>
        private static vdLineType PenStyle2LineType(vdDocument doc, PenStyle style)
        {
            vdLineType ret = null;

            switch (style)
            {
                case PenStyle.solid:
                    ret = doc.LineTypes.FindName("SOLID");
                    break;

                case PenStyle.dot:
                    ret = doc.LineTypes.FindName("DOT");
                    break;

                case PenStyle.dashdot:
                    ret = doc.LineTypes.FindName("DASHDOT");
                    break;

                case PenStyle.dash:
                    ret = doc.LineTypes.FindName("DASHED");
                    break;

                case PenStyle.invisible:
                    ret = doc.LineTypes.FindName("INVISIBLE");
                    break;
            }
            return ret;
        }

        private void setActiveFillMode(int mode)
        {
            CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = (VdConstFill)mode;
        }

        private int getActiveFillMode()
        {
            return System.Convert.ToInt32(CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode);
        }

        private int getActiveFillColor()
        {
            return CsiDraw.ActiveDocument.ActiveHatchProperties.FillColor.ToInt32();
        }

        /// <summary>
        /// The fill colour is always applied first. Hatch codes not listed below leave the previous
        /// fill mode in place. Both "VUOTO" and an empty or blank string mean no fill.
        /// </summary>
        public void setFill(csiColor brushColor, string brushHatch, int trasparency)
        {
            CsiDraw.ActiveDocument.ActiveHatchProperties.FillColor = this.CsiColor2VdColor(brushColor);

            if (brushHatch.Equals("VUOTO") || brushHatch.Equals("") || brushHatch.Equals(" "))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeNone;
            }
            else if (brushHatch.Equals("SOLIDO"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeSolid;
            }
            else if (brushHatch.Equals("//"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchFDiagonal;
            }
            else if (brushHatch.Equals("#"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchCross;
            }
            else if (brushHatch.Equals("X"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchDiagCross;
            }
            else if (brushHatch.Equals("\\"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchFDiagonal;
            }
            else if (brushHatch.Equals("-"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchHorizontal;
            }
            else if (brushHatch.Equals("|"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchVertical;
            }
            else if (brushHatch.Equals("IMAGE"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeImage;
            }
            else if (brushHatch.Equals("PARALLEL"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchHorizontal;
            }
            else if (brushHatch.Equals("GRID"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeDoubleHatch;
            }
            else if (brushHatch.Equals("BLOCK"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchBlock;
            }
            else if (brushHatch.Equals("PATTERN"))
            {
                // PATTERN uses the scale, angle and pattern name stored earlier by setHatch.
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModePattern;
                CsiDraw.ActiveDocument.ActiveHatchProperties.HatchScale = curHatchScale; //0.1   for small  10 for large
                CsiDraw.ActiveDocument.ActiveHatchProperties.HatchAngle = curHatchAngle; //  (Math.PI*2.0/4.0) for 45-degree
                CsiDraw.ActiveDocument.ActiveHatchProperties.HatchPattern = CsiDraw.ActiveDocument.HatchPatterns.FindName(curHatchBlock);
                CsiDraw.ActiveDocument.ActiveHatchProperties.Solid2dTransparency = (byte)255;
            }
            // This runs for every brush and replaces the 255 set in the PATTERN branch, so the
            // trasparency argument always decides the final value.
            CsiDraw.ActiveDocument.ActiveHatchProperties.Solid2dTransparency = (byte)trasparency;
        }

        /// <summary>
        /// These values only take effect on the next setFill call whose brush is "PATTERN".
        /// </summary>
        public void setHatch(string hatchBlock, double hatchScale, double hatchAngle)
        {
            curHatchBlock = hatchBlock;
            curHatchScale = hatchScale;
            curHatchAngle = hatchAngle;
        }

        public string getHatchString(string key)
        {
            // Only "CLS" and "PAV" have a pattern name. Any other key gives "".
            if (key == "CLS")
            {
                return "AR-CONC";
            }
            else if (key == "PAV")
            {
                return "AR-HBONE";
            }
            return "";
        }

        public string getActiveMLStyle()
        {
            return CsiDraw.ActiveDocument.ActiveMultiLineStyle.Name;
        }

        public void setActiveMLStyle(string name)
        {
            CsiDraw.ActiveDocument.ActiveMultiLineStyle = CsiDraw.ActiveDocument.MultilineStyles.FindName(name);
        }

        /// <summary>
        /// This only stores the alignment in MLalign. Nothing else in this class reads it.
        /// </summary>
        public void setMLAlign(int align)
        {
            this.MLalign = align;
        }

        public void addLayer(string Name, csiColor color, int style, bool bOn)
        {
            // An existing layer is left as it is, so its colour and on or off state are not
            // changed by this call.
            if (!Equals(CsiDraw.ActiveDocument.Layers.FindName(Name), null))
            {
                return;
            }
            vdLayer newLayer = new vdLayer(CsiDraw.ActiveDocument);
            vdLayer theLayer = CsiDraw.ActiveDocument.Layers.Add(Name);
            // A new layer gets the converted colour and the requested on or off state, and it is
            // added to the document's layer table.
            theLayer.PenColor = this.CsiColor2VdColor(color);
            theLayer.On = bOn;
        }

        /// <summary>
        /// This returns false and changes nothing when no layer has that name.
        /// </summary>
        public bool onLayer(string Name, bool bOn)
        {
            vdLayer layer = CsiDraw.ActiveDocument.Layers.FindName(Name);
            if (!ReferenceEquals(layer, null))
            {
                layer.On = bOn;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A missing layer counts as not frozen. In isOnLayer, a missing layer likewise counts as
        /// off.
        /// </summary>
        public bool isFrozenLayer(string Name)
        {
            vdLayer layer = CsiDraw.ActiveDocument.Layers.FindName(Name);
            return !ReferenceEquals(layer, null) && layer.Frozen;
        }

        public bool isOnLayer(string Name)
        {
            vdLayer layer = CsiDraw.ActiveDocument.Layers.FindName(Name);
            return !ReferenceEquals(layer, null) && layer.On;
        }

        /// <summary>
        /// This returns the previous active layer name so the caller can switch back. A missing or
        /// frozen layer is not activated, and the method returns "" while the active layer stays as
        /// it was.
        /// </summary>
        public string changeLayer(string Name)
        {
            vdLayer layer = CsiDraw.ActiveDocument.Layers.FindName(Name);
            if (!ReferenceEquals(layer, null) && !layer.Frozen)
            {
                vdLayer oldLayer = CsiDraw.ActiveDocument.ActiveLayer;
                CsiDraw.ActiveDocument.ActiveLayer = layer;
                return oldLayer.Name;
            }
            return "";
        }

        #endregion csi version
        #endregion IEdsView
    }
}
