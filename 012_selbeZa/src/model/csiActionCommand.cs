// A command record through which objects ask the program for dialogs, views and processes, and the static services that pass it to the installed handler.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    public partial class csiActionCommand
    {
        #region Codici dei comandi (gli stessi numeri del gestore di 009)
        /// <summary>
        /// Each value is what the handler receives in the cmd field and branches on. Gaps in the
        /// numbering (4, 5, 8 and others) are numbers this list does not name.
        /// </summary>
        public const int cmd_SHOW_LIST_EDITOR = 1;
        public const int cmd_SHOW_DATA_EDITOR = 2;
        public const int cmd_EXECUTE_EXTERNAL_TEXT = 3;
        public const int cmd_EDIT_OBJECT = 6;
        public const int cmd_FORCE_NEW_OBJECT = 7;
        public const int cmd_SHOW_HTML_EDITOR = 11;
        public const int cmd_SHOW_CHART = 12;
        public const int cmd_SHOW_FORM = 13;
        public const int cmd_SHOW_DATA_EDIT_VIEW_SELECTION = 15;
        public const int cmd_SHOW_MESSAGE_LIST = 18;
        public const int cmd_CLIPBOARD_CLEAR = 19;
        public const int cmd_COPY_OBJECT_TO_CLIPBOARD = 20;
        public const int cmd_PASTE_OBJECT_FROM_CLIPBOARD = 21;
        /// <summary>
        /// ShowError sends this code (25), while ShowMessage sends cmdSHOW_MESSAGEBOX2 (29); in
        /// both, the message text travels in title.
        /// </summary>
        public const int cmdSHOW_MESSAGEBOX = 25;
        public const int cmd_SHOW_COORDS_EDIT = 26;
        public const int cmd_PRINT_OBJECT = 27;
        public const int cmd_PRINT_OBJECT_LIST = 28;
        public const int cmdSHOW_MESSAGEBOX2 = 29;
        public const int cmd_SHOW_PARAMETERS_EDITOR = 30;
        public const int cmd_SHOW_TIPOLOGIA = 31;
        public const int cmd_EXECUTE_PROCESS = 32;
        public const int cmd_EXECUTE_PROCESS_DUMMY = 33;
        public const int cmd_PRINT_PROCESS = 34;
        public const int cmd_SHOW_DATA_EDIT_MODIFY_SELECTION = 35;
        public const int cmd_SET_DEFAULT_OBJECT = 36;
        public const int cmd_SELECT_OBJECT = 37;
        public const int cmd_VIEW_GROUP = 39;
        public const int cmd_SHOW_IMAGE = 41;
        public const int cmd_COPY_CHILDREN = 42;
        public const int cmd_SHOW_SHAPE_EDIT = 43;
        public const int cmd_EXECUTE_PROCESS_I = 44;
        public const int cmd_EXECUTE_PROCESS_S = 45;
        public const int cmd_SHOW_SELECT_EDITOR = 46;
        public const int cmd_NEW_GRAPHOBJECT = 47;
        public const int cmd_WEBPAGE = 48;
        public const int cmd_EXECUTE_PROCESS_IS = 49;
        public const int cmd_MAIL_DIALOG = 50;
        public const int cmd_VIEW_OBJECT_OPTIONS = 51;
        /// <summary>
        /// The handler answers under the key "Query"; ShowQueryYesNo treats only "1" as yes.
        /// </summary>
        public const int cmdQUERY_YESNO = 53;
        public const int cmd_SHOW_REFERENCE_EDITOR = 54;
        public const int cmd_SHOW_DATASHEET = 55;
        public const int cmd_SELECT = 56;
        public const int cmd_SHOW_MODEL = 57;
        public const int cmd_NEW_TAG = 58;
        public const int cmd_NEW_OBJECT = 59;
        public const int cmd_CHECK_FLAGS = 60;
        public const int cmd_SHOW_SUBTIPOLOGIE_EDITOR = 61;
        /// <summary>
        /// eObjAction.eoaView takes its value from this constant, 62.
        /// </summary>
        public const int cmd_SHOW_DATA_EXPLORER = 62;
        public const int cmd_DIALOG_OPEN = 63;
        public const int cmd_DIALOG_SAVE = 64;
        public const int cmd_SHOW_MEDIA = 65;
        public const int cmd_SET_DEFAULT_OBJECT_PROPERTY = 66;
        public const int cmd_SHOW_LINK_LIST = 67;
        public const int cmd_CALCULATE_PROCESS = 68;
        public const int cmd_SHOW_SIMUL_PLAYER = 69;
        public const int cmd_SHOW_SIMUL_GRAPH = 70;
        public const int cmd_NEW_GRAPHOBJECT_ALIAS = 71;
        public const int cmd_EXECUTE_PROCESS_SS = 72;
        public const int cmd_INPUT_DATE = 74;
        public const int cmd_INPUT_DATERANGE = 75;
        public const int cmd_INPUT_NUMBER = 76;
        public const int cmd_INPUT_TEXT = 77;
        public const int cmd_SHOW_TREE_OBJECT = 78;
        public const int cmd_OPEN_COMPONENT = 79;
        public const int cmd_NEW_EDIMOD = 80;
        public const int cmd_NEW_BUILDMOD = 81;
        public const int cmd_NEW_ACQNET = 82;
        public const int cmd_NEW_FGNNET = 83;
        public const int cmd_CREATE_COMPONENT = 84;
        public const int cmdGET_APP_VERSION = 85;
        public const int cmdSHOW_MESSAGELIST = 86;
        public const int cmd_INPUT_LIST = 87;
        public const int cmd_SHOW_SELECTION_EDITOR = 88;
        public const int cmd_EXECUTE_EXTERNAL_COMMAND = 89;
        public const int cmd_PASTE_FORMAT_FROM_CLIPBOARD = 90;
        public const int cmd_GROUPS_MANAGER = 91;
        public const int cmd_SET_EDIT_COORD_OPTIONS = 93;
        public const int cmd_EXECUTE_INTERNAL_TEXT = 95;
        public const int cmd_EDIT_TEXT = 97;
        public const int cmd_COLOR_DIALOG = 98;
        public const int cmd_LOCAL_COORD_EDITOR = 99;
        public const int cmd_INCLUDE_OBJECTS = 101;
        public const int cmd_SELECT_OBJECTS = 102;
        public const int cmd_FORCE_NEW_OBJECT_ALWAYS = 103;
        public const int cmd_SHOW_TREE_VIEW = 104;
        public const int cmd_SHOW_ABOUT = 105;
        public const int cmd_OPEN_DEFAULT = 108;
        public const int cmd_OPEN_MODEL = 109;
        public const int cmd_SHOW_TAG_EDITOR = 110;
        public const int cmd_SHOW_HELP_COMMAND = 111;
        public const int cmd_SHOW_WIZARD = 112;
        public const int cmdSET_ACTIVE_COMPONENT = 113;
        public const int cmd_SHOW_HELP = 114;
        public const int cmdGET_APP_URL = 116;
        public const int cmd_PRINT_FORWARD = 117;
        public const int cmd_CAD_PROPERTIES = 118;
        public const int cmd_CAD_SETUP_VIEW = 119;
        public const int cmd_INPUT_UTM_PUNTO_RIF = 121;
        public const int cmd_SHOW_TUTOR = 124;
        public const int cmd_HIDE_TUTOR = 125;
        public const int cmd_EXPRESSION_EDITOR = 126;
        public const int cmd_EXPORTEXCEL = 131;
        public const int cmdGET_APP_INFO = 132;
        public const int cmd_LAUNCH_IFC = 138;
        public const int cmd_NEW_MODEL = 139;
        public const int cmd_NEW_MODEL_SI = 140;
        public const int cmd_SAVE_AS_DEFAULT = 141;
        public const int cmd_SHOW_SELECT_TEMPLATE = 142;
        public const int cmd_TIME_PATTERN_EDITOR = 144;
        public const int cmd_CALCULATE_REFRESH_PROCESS = 145;
        public const int cmd_INPUT_LATLON = 146;
        public const int cmd_TIME_SERIE_EDITOR = 147;
        public const int cmd_IMPORTEXCEL = 148;
        public const int cmd_LOAD_DOC_PROCESS = 149;
        public const int cmd_EXPORTKML = 152;
        public const int cmd_EXPORTFATTURA = 157;
        public const int cmd_MENU = 158;
        public const int cmd_UPDATE_REGISTER = 159;
        public const int cmd_EXPORTIFC = 160;
        public const int cmd_CHECKAUTENTICATE = 161;
        public const int cmd_DLGMAKESECTIONS = 162;
        public const int cmdQUERY_YESNOCANCEL = 163;
        public const int cmd_LAUNCH_EPANET = 164;
        public const int cmd_LAUNCH_SWMM = 165;
        public const int cmd_SEZIONE = 166;
        public const int cmd_EDIT_SEZIONE = 167;
        public const int cmd_EXPORTSWMM = 168;
        /// <summary>
        /// cmd_SET_GEOMETRY (175) below is the last of this series; cmdEum.ToXML continues at 176.
        /// </summary>
        public const int cmdAPP_LOG = 169;
        // Comandi che il gestore di 009 non conosce: numeri oltre l'ultimo usato da 009.
        public const int cmd_EXECUTE_EXTERNAL_CAD = 170;
        public const int cmd_SHOW_LICENSE = 171;
        public const int cmd_INPUT_VINCOLO2D = 172;
        public const int cmd_QUERY_COMPONENT = 173;
        public const int cmd_SET_CURSOR = 174;
        public const int cmd_SET_GEOMETRY = 175;
        // The map view of an object (the pressure network's "Mappa").
        public const int cmd_SHOW_MAP = 150;
        /// <summary>
        /// It has the value 1, the same as cmd_SHOW_LIST_EDITOR and cad_CREATE_SURFACE, so only the
        /// context it is sent in tells them apart.
        /// </summary>
        public const int cmd_CAD_SET_GRAPHMODE = 1;

        public const int cmdLIST = cmd_SHOW_LIST_EDITOR;
        // An irrigation plant's "Disegna": the CAD view of the plant with its elements.
        public const int ADD_POINT = (int)csiCommandType.cmGraphDraw;
        public const int CALCOLO = 0;

        public enum Cmd { OpenList = cmd_SHOW_LIST_EDITOR, AddObjDrawPoly = cmd_NEW_GRAPHOBJECT }
        public enum hmode { omDataListView = 1 }
        public enum csiActionID { aView = cmd_EDIT_OBJECT }
        public enum commandType { GO_DATALIST2 = cmd_SHOW_LIST_EDITOR, GO_VIEW = cmd_EDIT_OBJECT, GO_CHART = cmd_SHOW_CHART, GO_VIEW_TREE = cmd_SHOW_TREE_OBJECT }
        public enum edsCommands { openFile = cmd_EXECUTE_EXTERNAL_TEXT, openUrl = cmd_WEBPAGE }
        /// <summary>
        /// C# lets enum members share a value. Here goto_command and recaptureDoc are both 1, so
        /// converting 1 back to eCommand can name either. recalc (99) is the value that
        /// cmdType.changeProperty uses.
        /// </summary>
        public enum eCommand { goto_command = cmd_SHOW_LIST_EDITOR, display_id = cmd_EDIT_OBJECT, active_document = 98, recalc = 99, recaptureDoc = 1 }
        public enum cmdEum { ToXML = 176 }
        public enum modeEum { pre = 0 }

        public static class cmdType
        {
            public const int showObjectList = cmd_SHOW_LIST_EDITOR;
            public const int drawCADView = (int)csiCommandType.cmGraphDraw;
            public const int showDataEditor = cmd_EDIT_OBJECT;
            public const int changeProperty = (int)eCommand.recalc;
        }

        public static class cmdEnum
        {
            public const int dataEditView = cmd_SHOW_DATA_EDITOR;
            public const int dataOT = cmd_EDIT_OBJECT;
            /// <summary>
            /// It goes through cmdType.drawCADView, so it ends up equal to ADD_POINT.
            /// </summary>
            public const int dataAction = (int)cmdType.drawCADView;
            public const int dataNew = cmd_NEW_GRAPHOBJECT;
        }

        public static class cmdCadEnum
        {
            public const int solveOT = 1;
        }
        #endregion

        /// <summary>
        /// This field decides where send goes. When it is null the command reaches the program-wide
        /// handler; otherwise it reaches this component's own handlers.
        /// </summary>
        public csiComponent component;
        public object sender;
        public int cmd;
        /// <summary>
        /// This is the sub-command of a cad_PUBLISHOBJECT record: 4 picks a point, 5 a rectangle, 6
        /// localizes and 7 redraws.
        /// </summary>
        public int cmd_cad;
        public int ot_type;
        public int ot_type2;
        public int objID;
        public int icon;
        public int mode;
        public int action;
        public int index;
        public int drawmode;
        public int printmode;
        public int actionDraw;
        public int parentType;
        public int parentID;
        public int objType;
        public int width;
        /// <summary>
        /// This is the integer argument of ExecuteProcess with the int delegate, and the mode of
        /// CalculateProcess.
        /// </summary>
        public int param1;
        public int param2;
        public int paramI;
        public double scala;
        public double scala2;
        /// <summary>
        /// Besides dialog titles, this field carries the text of message boxes and questions and
        /// the service name of LaunchIfcService.
        /// </summary>
        public string title = "";
        /// <summary>
        /// This field carries the flag name for CheckFlag, the default text of input boxes, the
        /// current item of getInputList and the key of ShowHelpCommand.
        /// </summary>
        public string text = "";
        public string name = "";
        public string tooltip = "";
        public string caption = "";
        public string menu_group = "";
        public string columns = "";
        public string filter = "";
        public string filename = "";
        /// <summary>
        /// This field carries the starting path of OpenFileDialog and the address that ShowMedia
        /// opens.
        /// </summary>
        public string url = "";
        public string link = "";
        public string order = "";
        /// <summary>
        /// This is the allowed range passed to getInputNumber as text; nothing here parses it.
        /// </summary>
        public string range = "";
        /// <summary>
        /// This field carries the string argument of ExecuteProcess and the command-line parameters
        /// of ShellCommand.
        /// </summary>
        public string param3 = "";
        public string paramS = "";
        /// <summary>
        /// This dictionary starts empty rather than null, so handlers can read it without a null
        /// check.
        /// </summary>
        public Dictionary<string, string> parameters = new Dictionary<string, string>();
        public string propertyName = "";
        public string propertyValue = "";
        public string processType = "";
        public string action_app = "";
        public string appCode = "";
        public string editor = "";
        public string udml = "";
        public string udml2 = "";
        public bool bDataEditView;
        public bool bDataListView;
        public bool bDataTreeView;
        public bool bCADView;
        public bool bGISView;
        public bool bSend2obj;
        public bool bNoObjAction;
        public bool bListAction;
        public bool bMultipleAction;
        public bool bRefreshView;
        public bool bDisabledMode;
        public bool bRO;
        public bool bForceNew;
        public bool bWait;
        public bool bModal;
        public bool bDrawShow;
        public bool bDraw3DShow;
        public bool bShowContainer;
        public bool bShowChildreen;
        public bool bHideParentCombo;
        public bool bCoords2D;
        public bool bSelectedObject;
        public bool bIsElementoInterno;
        public bool bZoomExtend;
        public object target;
        public object doc;
        public csiObject csiObj;
        public csiObject csiObjParent;
        public csiComponent cmpArchivio;
        public csiMenu menu;
        public string[] list;
        public DataTable dataTable;
        /// <summary>
        /// getInputLatLon stores latitude first and longitude second here.
        /// </summary>
        public point2D pt;
        public point3D pt3D;
        public point3D[] points;
        public executeProcessDelegate ep;
        public executeProcessDelegateI epI;
        public executeProcessDelegateS epS;
        public executeProcessDelegateSS epSS;
        public executeProcessDelegateIS epIS;
        public loadProcessDelegate lp;

        /// <summary>
        /// A record built this way has a null component, so send hands it to the program-wide
        /// handler.
        /// </summary>
        public csiActionCommand() { }

        public csiActionCommand(csiComponent component, object sender)
        {
            this.component = component;
            this.sender = sender;
        }

        #region Invio al gestore
        // The handler the program installed on the component answers; a command of no component goes to the program's
        // own handler, as a menu click does; without a handler the answer is null.
        public Dictionary<string, string> send()
        {
            // Checking for null first means a program with no handler installed gets null back
            // instead of an exception.
            if (component == null) return csiTaskManager.handleCommand == null ? null : csiTaskManager.handleCommand(this);
            // A component without its own handler gets null here; the program-wide handler is not
            // tried in that case.
            if (component.handleCommand == null) return null;
            return component.handleCommand(this);
        }

        // The exports and imports go to the bridge the program installed (brineLix); without one, to the program's handler.
        Dictionary<string, string> sendBridge()
        {
            // The fallback send applies the same routing as usual, so with a null component the
            // program-wide handler still answers.
            if (component == null || component.handleCommandBridge == null) return send();
            return component.handleCommandBridge(this);
        }

        /// <summary>The command on the objects of that type, handed to the exports and imports (the bridge).</summary>
        static void sendBridge(csiComponent component, object sender, int cmd, int ot_type)
        {
            // The record is built with an empty title and only the object type added. The static
            // overload throws away the answer.
            csiActionCommand ac = make(component, sender, cmd, "");
            ac.ot_type = ot_type;
            ac.sendBridge();
        }

        /// <summary>
        /// Nothing falls back here: a null component or a missing CAD handler gives null. Callers
        /// read that as no answer, so getPoint returns null, getSurfaceZ returns NaN and
        /// createSurface returns false.
        /// </summary>
        Dictionary<string, string> sendCAD()
        {
            if (component == null || component.handleCommandCAD == null) return null;
            return component.handleCommandCAD(this);
        }

        /// <summary>
        /// Like sendCAD, but for the map handler, with the same null answer when there is no
        /// component or no handler.
        /// </summary>
        Dictionary<string, string> sendGIS()
        {
            if (component == null || component.handleCommandGIS == null) return null;
            return component.handleCommandGIS(this);
        }

        public Dictionary<string, string> switchCommand()
        {
            // This gives no other routing than send.
            return send();
        }

        /// <summary>
        /// Only cmd and title are set. Every other field keeps its default: 0, false, an empty
        /// string, or null for objects and arrays.
        /// </summary>
        static csiActionCommand make(csiComponent component, object sender, int cmd, string title)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = cmd;
            ac.title = title;
            return ac;
        }

        /// <summary>
        /// A null answer or a missing key both become "", so callers compare strings without a null
        /// check.
        /// </summary>
        static string answer(Dictionary<string, string> results, string key)
        {
            string value;
            if (results != null && results.TryGetValue(key, out value)) return value;
            return "";
        }
        #endregion

        #region Messaggi e domande
        public static void ShowMessage(csiComponent component, object sender, string message)
        {
            make(component, sender, cmdSHOW_MESSAGEBOX2, message).send();
        }

        /// <summary>
        /// This builds a fresh record with this one's component and sender; the current record's
        /// fields are not changed.
        /// </summary>
        public void ShowError(string message)
        {
            make(component, sender, cmdSHOW_MESSAGEBOX, message).send();
        }

        public static bool ShowQueryYesNo(csiComponent component, object sender, string message)
        {
            // Only "1" counts as yes, so no handler or any other answer gives false.
            return answer(make(component, sender, cmdQUERY_YESNO, message).send(), "Query") == "1";
        }

        public static string ShowQueryYesNoCancel(csiComponent component, object sender, string message)
        {
            // The raw "Query" answer is passed on, or "" when none came; which value stands for
            // which button is the handler's choice.
            return answer(make(component, sender, cmdQUERY_YESNOCANCEL, message).send(), "Query");
        }

        public static bool CheckFlag(csiComponent component, object sender, string flag, bool bDefault)
        {
            csiActionCommand ac = make(component, sender, cmd_CHECK_FLAGS, "");
            ac.text = flag;
            string value = answer(ac.send(), "Flag");
            // The mapping works like this. An empty answer (for example, no handler) returns
            // bDefault, "1" returns true, and anything else, such as "0", returns false.
            return value == "" ? bDefault : value == "1";
        }
        #endregion

        #region Richieste di dati
        public static string getInputString(csiComponent component, object sender, string title, string text, int width = 0)
        {
            csiActionCommand ac = make(component, sender, cmd_INPUT_TEXT, title);
            ac.text = text;
            ac.width = width;
            // The typed text comes back under the key "stringa", or "" when there is no answer.
            return answer(ac.send(), "stringa");
        }

        public static string getInputNumber(csiComponent component, object sender, string title, string range, string text, int width = 0)
        {
            csiActionCommand ac = make(component, sender, cmd_INPUT_NUMBER, title);
            ac.range = range;
            ac.text = text;
            ac.width = width;
            // The number comes back as text under "numero" and is not parsed here. An empty string
            // means no answer.
            return answer(ac.send(), "numero");
        }

        public static string getInputList(csiComponent component, object sender, string title, string[] list, string current, int width = 0)
        {
            csiActionCommand ac = make(component, sender, cmd_INPUT_LIST, title);
            ac.list = list;
            ac.text = current;
            ac.width = width;
            // The chosen item comes back under "stringa", the same key getInputText reads.
            return answer(ac.send(), "stringa");
        }

        public static point2D getInputLatLon(csiComponent component, object sender, double lat, double lon)
        {
            csiActionCommand ac = make(component, sender, cmd_INPUT_LATLON, "");
            ac.pt = new point2D(lat, lon);
            Dictionary<string, string> results = ac.send();
            if (results == null) return null;
            return new point2D(Convert.ToDouble(answer(results, "Lat")), Convert.ToDouble(answer(results, "Lon")));
        }

        public static string OpenFileDialog(csiComponent component, object sender, string title, string filter, string path)
        {
            csiActionCommand ac = make(component, sender, cmd_DIALOG_OPEN, title);
            ac.filter = filter;
            // The path travels in url, not in filename. The chosen file comes back under
            // "filename".
            ac.url = path;
            return answer(ac.send(), "filename");
        }

        public static string SaveFileDialog(csiComponent component, object sender, string title, string filter)
        {
            csiActionCommand ac = make(component, sender, cmd_DIALOG_SAVE, title);
            ac.filter = filter;
            return answer(ac.send(), "filename");
        }

        public static bool ShowDataSheet(csiComponent component, object sender, string title, DataTable table, string[] options)
        {
            csiActionCommand ac = make(component, sender, cmd_SHOW_DATASHEET, title);
            ac.dataTable = table;
            ac.list = options;
            // The answer is true only when the handler returns "DataSheet" equal to "1".
            return answer(ac.send(), "DataSheet") == "1";
        }
        #endregion

        #region Liste, schede e viste
        public static void ShowListEditor(csiComponent component, object sender, int ot_type, string title, bool bRO, string filter = "")
        {
            csiActionCommand ac = make(component, sender, cmd_SHOW_LIST_EDITOR, title);
            ac.ot_type = ot_type;
            ac.bRO = bRO;
            ac.filter = filter;
            ac.send();
        }

        /// <summary>
        /// The parameter order differs from the static overload: title comes before ot_type. The
        /// filter is left empty.
        /// </summary>
        public void ShowListEditor(string title, int ot_type, bool bRO)
        {
            ShowListEditor(component, sender, ot_type, title, bRO);
        }

        public static void ShowListEditorSelected(csiComponent component, object sender, int ot_type, string title)
        {
            // This uses cmd_SHOW_SELECTION_EDITOR (88), not cmd_SHOW_SELECT_EDITOR (46), which
            // SelectByListEditor sends and then reads back an answer from.
            csiActionCommand ac = make(component, sender, cmd_SHOW_SELECTION_EDITOR, title);
            ac.ot_type = ot_type;
            ac.send();
        }

        public static void ShowTreeView(csiComponent component, object sender, string title)
        {
            make(component, sender, cmd_SHOW_TREE_VIEW, title).send();
        }

        public static void ShowDataEdit(csiComponent component, object sender, int ot_type, int objID = 0, bool bModal = false)
        {
            // This is the same code EditObject sends. This one carries bModal and an empty title;
            // EditObject carries a title and bRO instead.
            csiActionCommand ac = make(component, sender, cmd_EDIT_OBJECT, "");
            ac.ot_type = ot_type;
            ac.objID = objID;
            ac.bModal = bModal;
            ac.send();
        }

        public void EditObject(int ot_type, int objID, string title, bool bRO)
        {
            csiActionCommand ac = make(component, sender, cmd_EDIT_OBJECT, title);
            ac.ot_type = ot_type;
            ac.objID = objID;
            ac.bRO = bRO;
            ac.send();
        }

        public static void SetActiveDomain(csiComponent component, object sender)
        {
            make(component, sender, cmdSET_ACTIVE_COMPONENT, "").send();
        }

        public static void SetWaitOn(csiComponent component, object sender)
        {
            csiActionCommand ac = make(component, sender, cmd_SET_CURSOR, "");
            // mode 1 turns the wait cursor on. SetWaitOff sends the same code with mode left at 0,
            // so every SetWaitOn needs a matching SetWaitOff.
            ac.mode = 1;
            ac.send();
        }

        public static void SetWaitOff(csiComponent component, object sender)
        {
            make(component, sender, cmd_SET_CURSOR, "").send();
        }
        #endregion

        #region Documenti, aiuto e programmi esterni
        public static void ShowDocumentEditor(csiComponent component, object sender, string filename, bool bWait = false)
        {
            csiActionCommand ac = make(component, sender, cmd_EXECUTE_EXTERNAL_TEXT, "");
            ac.filename = filename;
            ac.bWait = bWait;
            ac.send();
        }

        public void ShowDocumentEditor(string filename, bool bWait)
        {
            ShowDocumentEditor(component, sender, filename, bWait);
        }

        public static void ShowHelp(csiComponent component, object sender, string filename)
        {
            csiActionCommand ac = make(component, sender, cmd_SHOW_HELP, "");
            ac.filename = filename;
            ac.send();
        }

        public void ShowHelp(string filename)
        {
            ShowHelp(component, sender, filename);
        }

        public static void ShowHtml(csiComponent component, object sender, string filename)
        {
            csiActionCommand ac = make(component, sender, cmd_SHOW_HTML_EDITOR, "");
            ac.filename = filename;
            ac.send();
        }

        public static void ShowHelpCommand(csiComponent component, object sender, csiObject obj, string key)
        {
            csiActionCommand ac = make(component, sender, cmd_SHOW_HELP_COMMAND, "");
            ac.csiObj = obj;
            ac.text = key;
            ac.send();
        }

        public static void ShowTutor(csiComponent component, object sender, string filename, bool bModal)
        {
            csiActionCommand ac = make(component, sender, cmd_SHOW_TUTOR, "");
            ac.filename = filename;
            ac.bModal = bModal;
            ac.send();
        }

        public static void HideTutor(csiComponent component, object sender)
        {
            make(component, sender, cmd_HIDE_TUTOR, "").send();
        }

        public static void ShowMedia(csiComponent component, object sender, string title, string url)
        {
            csiActionCommand ac = make(component, sender, cmd_SHOW_MEDIA, title);
            ac.url = url;
            ac.send();
        }

        public static void ShellCommand(object component, object sender, string filename, string parameters, bool bWait)
        {
            // The as-cast turns anything that is not a csiComponent into null, which sends the
            // command to the program-wide handler.
            csiActionCommand ac = make(component as csiComponent, sender, cmd_EXECUTE_EXTERNAL_COMMAND, "");
            ac.filename = filename;
            ac.param3 = parameters;
            ac.bWait = bWait;
            ac.send();
        }

        public static void LaunchIfcService(csiComponent component, object sender, string service)
        {
            // The service name travels in title, since make fills only cmd and title.
            make(component, sender, cmd_LAUNCH_IFC, service).send();
        }

        public static void updateRegister(csiComponent component, object sender)
        {
            make(component, sender, cmd_UPDATE_REGISTER, "").send();
        }

        public static void checkAuthenticate(csiComponent component, object sender)
        {
            make(component, sender, cmd_CHECKAUTENTICATE, "").send();
        }
        #endregion

        #region Modelli, import ed export
        public static void openComponent(csiComponent component, object sender, string filename)
        {
            // This sends cmd_OPEN_MODEL (109), not cmd_OPEN_COMPONENT (79).
            csiActionCommand ac = make(component, sender, cmd_OPEN_MODEL, "");
            ac.filename = filename;
            ac.send();
        }

        public static void openComponentDefault(csiComponent component, object sender)
        {
            make(component, sender, cmd_OPEN_DEFAULT, "").send();
        }

        public static void saveComponentAsDefault(csiComponent component, object sender)
        {
            make(component, sender, cmd_SAVE_AS_DEFAULT, "").send();
        }

        public static void exportExcel(csiComponent component, object sender, int ot_type)
        {
            // This goes through the bridge with only the object type set; any answer is discarded.
            sendBridge(component, sender, cmd_EXPORTEXCEL, ot_type);
        }

        public static void exportIfc(csiComponent component, object sender, int ot_type)
        {
            sendBridge(component, sender, cmd_EXPORTIFC, ot_type);
        }

        public static void importExcel(csiComponent component, object sender, int ot_type)
        {
            sendBridge(component, sender, cmd_IMPORTEXCEL, ot_type);
        }

        public static void exportKml(csiComponent component, object sender, int ot_type)
        {
            sendBridge(component, sender, cmd_EXPORTKML, ot_type);
        }

        /// <summary>The sales invoice of that number as an electronic invoice (FatturaPA).</summary>
        public static void exportFattura(csiComponent component, object sender, string numero)
        {
            csiActionCommand ac = make(component, sender, cmd_EXPORTFATTURA, "");
            // The invoice number travels in name; the instance sendBridge is used because no
            // object type is set.
            ac.name = numero;
            ac.sendBridge();
        }

        #endregion

        #region Processi
        public static void ExecuteProcess(csiComponent component, object sender, string title, executeProcessDelegateS ep, string param)
        {
            // Both ExecuteProcess overloads hand over the delegate and its argument; the handler
            // decides when to run it. This one uses code 45 with param3, and the int overload uses
            // code 44 with param1.
            csiActionCommand ac = make(component, sender, cmd_EXECUTE_PROCESS_S, title);
            ac.epS = ep;
            ac.param3 = param;
            ac.send();
        }

        public static void ExecuteProcess(csiComponent component, object sender, string title, executeProcessDelegateI ep, int param)
        {
            csiActionCommand ac = make(component, sender, cmd_EXECUTE_PROCESS_I, title);
            ac.epI = ep;
            ac.param1 = param;
            ac.send();
        }
        #endregion

        #region Vista grafica
        // Point and rectangle picking, redraw, localization and ground surfaces are answered by the CAD handler (handleCommandCAD),
        // the map view by the map handler (handleCommandGIS).
        const int cad_CREATE_SURFACE = 1;
        /// <summary>
        /// These values share the cmd field with the cmd_ codes and overlap them (1 to 9). They are
        /// told apart only by going through sendCAD or sendGIS, never through send.
        /// </summary>
        const int cad_QUERY_ZSURFACE = 2;
        const int cad_PUBLISHOBJECT = 3;
        const int cad_QUERY_SELECTPOINT = 4;
        const int cad_QUERY_SELECTRECTANGLE = 5;
        const int cad_LOCALIZEELEMENT = 6;
        const int cad_REDRAWOBJECT = 7;
        const int cad_FILE_OPENASINCAD2D = 8;
        const int cad_RUN_COMMAND = 9;

        static double number(Dictionary<string, string> results, string key)
        {
            double value;
            // The answer is parsed in the current culture. With a comma decimal separator, "12,5"
            // gives 12.5; a missing or unparsable answer gives NaN rather than an exception.
            if (double.TryParse(answer(results, key), NumberStyles.Float, CultureInfo.CurrentCulture, out value)) return value;
            return double.NaN;
        }

        public static bool createSurface(csiComponent component, object sender, string name, point3D[] points)
        {
            csiActionCommand ac = make(component, sender, cad_CREATE_SURFACE, "");
            ac.name = name;
            ac.points = points;
            // The surface counts as created only when the answer's "OK" is "SI".
            return answer(ac.sendCAD(), "OK") == "SI";
        }

        public static double getSurfaceZ(csiComponent component, object sender, string name, double x, double y)
        {
            csiActionCommand ac = make(component, sender, cad_QUERY_ZSURFACE, "");
            ac.name = name;
            // Only x and y matter for the query; z is sent as 0, and the height comes back under
            // "z", or NaN without an answer.
            ac.pt3D = new point3D(x, y, 0);
            return number(ac.sendCAD(), "z");
        }

        public static point3D getPoint(csiComponent component, object view, string title)
        {
            // The view is both sender and target. The outer code is cad_PUBLISHOBJECT and the
            // actual request travels in cmd_cad.
            csiActionCommand ac = make(component, view, cad_PUBLISHOBJECT, title);
            ac.cmd_cad = cad_QUERY_SELECTPOINT;
            ac.target = view;
            Dictionary<string, string> results = ac.sendCAD();
            // No answer gives null. A missing coordinate gives NaN, so callers must check each
            // value.
            if (results == null) return null;
            return new point3D(number(results, "x"), number(results, "y"), 0);
        }

        public static point3D[] getRectangle(csiComponent component, object view, string title)
        {
            csiActionCommand ac = make(component, view, cad_PUBLISHOBJECT, title);
            ac.cmd_cad = cad_QUERY_SELECTRECTANGLE;
            ac.target = view;
            Dictionary<string, string> results = ac.sendCAD();
            if (results == null) return null;
            // The first point holds the minimum corner and the second the maximum, so width is the
            // second x minus the first x.
            return new point3D[] { new point3D(number(results, "xmin"), number(results, "ymin"), 0), new point3D(number(results, "xmax"), number(results, "ymax"), 0) };
        }

        public static void Redraw(csiComponent component, object sender, int ot_type, int objID, bool bZoom = false)
        {
            csiActionCommand ac = make(component, sender, cad_PUBLISHOBJECT, "");
            ac.cmd_cad = cad_REDRAWOBJECT;
            ac.ot_type = ot_type;
            ac.objID = objID;
            ac.bZoomExtend = bZoom;
            ac.sendCAD();
        }

        public static void ShowCAD(csiComponent component, object sender, int ot_type, int objID, int drawmode)
        {
            csiActionCommand ac = make(component, sender, cad_RUN_COMMAND, "");
            ac.ot_type = ot_type;
            ac.objID = objID;
            ac.drawmode = drawmode;
            // The object is drawn together with its children.
            ac.bShowChildreen = true;
            ac.sendCAD();
        }

        /// <summary>Opens the map view of the object (drawn with its children at their map coordinates) through the map handler (handleCommandGIS).</summary>
        public static void ShowMAP(csiComponent component, object sender, int ot_type, int objID)
        {
            csiActionCommand ac = make(component, sender, cad_RUN_COMMAND, "");
            ac.ot_type = ot_type;
            ac.objID = objID;
            // This uses the same record as ShowCAD, except that the draw mode is fixed to LatLng
            // and the map handler receives it.
            ac.drawmode = csiDrawMode.LatLng;
            ac.bShowChildreen = true;
            ac.sendGIS();
        }

        public static void ShowCAD2D(csiComponent component, object sender, string filename)
        {
            csiActionCommand ac = make(component, sender, cad_FILE_OPENASINCAD2D, "");
            ac.filename = filename;
            ac.sendCAD();
        }

        public static void Localize(csiComponent component, object sender, int ot_type, int objID, bool bZoom)
        {
            csiActionCommand ac = make(component, sender, cad_PUBLISHOBJECT, "");
            ac.cmd_cad = cad_LOCALIZEELEMENT;
            ac.ot_type = ot_type;
            ac.objID = objID;
            ac.bZoomExtend = bZoom;
            ac.sendCAD();
        }
        #endregion

        // csiActionCommand: opening the editor of a type's default object.
        /// <summary>Sends cmd_SET_DEFAULT_OBJECT for the type: the command manager opens its default values.</summary>
        public void EditDefaultObject(int ot_type)
        {
            // Unlike most senders, this changes the current record itself: its previous cmd and
            // ot_type are overwritten before sending.
            cmd = cmd_SET_DEFAULT_OBJECT;
            this.ot_type = ot_type;
            send();
        }

        // The print process of the command record, which names the print document's delegate.
        public csiPrintDocument.printDocDelegate pd;

        public void PrintProcess(string title, csiPrintDocument.printDocDelegate pd, string filename, int mode)
        {
            csiActionCommand ac = make(component, sender, cmd_PRINT_PROCESS, title);
            ac.pd = pd;
            ac.filename = filename;
            // The print mode travels in printmode, and the print document's delegate travels in
            // pd.
            ac.printmode = mode;
            ac.send();
        }

        // The parts of the command record that name views, object requests and calculation delegates, and the menu click that becomes a command.
        public IEdsView view;
        public IEdsCADView cadView;
        public csiObjectMsgLink[] msglist;
        public csiObject.csiNewObjectRequest req;
        public executeProcess2DelegateI ep2I;
        public executeProcess2DelegateS ep2S;
        public executeProcess2DelegateOI ep2OI;
        public executeProcess2DelegateRefresh epRefresh;
        public executeProcessDelegateSI epSI;

        // The chosen object is the current one of its type in the component the list was taken from ("Archivio": 0 this, 1 the archive).
        public static csiObject SelectByListEditor(csiComponent component, object sender, string title, int ot_type, string filter = "", bool bRO = true, csiComponent cmpArchivio = null, bool bForceNew = false)
        {
            csiActionCommand ac = make(component, sender, cmd_SHOW_SELECT_EDITOR, title);
            ac.ot_type = ot_type;
            ac.filter = filter;
            ac.bRO = bRO;
            ac.cmpArchivio = cmpArchivio;
            ac.bForceNew = bForceNew;
            string archivio = answer(ac.send(), "Archivio");
            csiComponent c = archivio == "0" ? component : archivio == "1" ? cmpArchivio : null;
            // Here is how the answer resolves. An "Archivio" of "0" reads the current object from
            // this component; "1" reads it from cmpArchivio. Any other answer, or "1" with
            // cmpArchivio null, gives null, as does a current ID of 0 or less.
            int id = c == null ? 0 : c.getCurrentObject(ot_type);
            if (id > 0) return c.getObject(ot_type, id);
            return null;
        }

        public csiObject SelectByListEditor(string title, int ot_type, string filter, bool bRO)
        {
            // cmpArchivio stays null and bForceNew stays false, so an "Archivio" answer of "1"
            // returns null.
            return SelectByListEditor(component, sender, title, ot_type, filter, bRO);
        }

        public static void SetDefaultObjectProperty(csiComponent component, object sender, int ot_type, string propertyName, string propertyValue)
        {
            // No command is sent. The value is written straight into object 0 of the type, and
            // nothing happens when there is no such object.
            csiObject obj = component.getObject(ot_type, 0);
            if (obj != null) obj.setVar(propertyName, propertyValue);
        }

        public static void exportSwmm(csiComponent component, object sender)
        {
            // ot_type stays 0, and the bridge, or the handler it falls back to, receives only the
            // code.
            make(component, sender, cmd_EXPORTSWMM, "").sendBridge();
        }
        public static void CalculateProcess(csiComponent component, object sender, string title, executeProcess2DelegateI fCalc, int mode)
        {
            // The mode travels in param1 and the delegate in ep2I. The overload below adds the
            // object in csiObj and uses ep2OI instead.
            csiActionCommand ac = make(component, sender, cmd_CALCULATE_PROCESS, title);
            ac.ep2I = fCalc;
            ac.param1 = mode;
            ac.send();
        }

        public static void CalculateProcess(csiComponent component, object sender, string title, executeProcess2DelegateOI fCalc, csiObject obj, int mode)
        {
            csiActionCommand ac = make(component, sender, cmd_CALCULATE_PROCESS, title);
            ac.ep2OI = fCalc;
            ac.csiObj = obj;
            ac.param1 = mode;
            ac.send();
        }

        public void CalculateProcess(string title, executeProcess2DelegateI fCalc, int mode)
        {
            CalculateProcess(component, sender, title, fCalc, mode);
        }
    }

    public partial class edsMenu
    {
        // A clicked item (or, for a tab, its text) reaches the program's handler as a menu command of the active model,
        // or of the resources model where no project is open.
        public void OnClick(object o)
        {
            csiMenu item = o as csiMenu;
            // A non-menu argument, such as a tab's text, becomes a new csiMenu whose two arguments
            // are both its text. This means o must not be null.
            if (item == null) item = new csiMenu(o.ToString(), o.ToString());
            // The active model is preferred, and the resources model is used only when none is
            // active. The main form is the sender.
            csiActionCommand ac = new csiActionCommand(csiTaskManager.activeDomain ?? csiTaskManager.cmpResources, csiTaskManager.mainForm);
            ac.cmd = csiActionCommand.cmd_MENU;
            ac.menu = item;
            // This calls the program-wide handler directly rather than send, so a component's own
            // handleCommand never sees menu clicks. With no handler the click does nothing, and
            // any answer is discarded.
            if (csiTaskManager.handleCommand != null) csiTaskManager.handleCommand(ac);
        }
    }
}
