// Access rules of object types read from application.xml, the tree nodes of a model's views, a model's file info and the console handler installed on opened components.
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// How objects of one type are shown and drawn inside the container type that owns the list.
    /// </summary>
    public class csiObjectAccess
    {
        public int ot_type;
        public string typename = "";
        public bool bDrawNew;
        public bool bDrawShow;
        public bool bDraw3DShow;
        public bool bShowChildreen;
        public bool bShowContainer;
        public bool bAsChild;
        public bool bShowList;
        public bool bShowTree;

        public csiObjectAccess(int ot_type, bool bDrawNew, bool bDrawShow, bool bDraw3DShow, bool bShowChildreen,
            bool bShowContainer, bool bAsChild, bool bShowList, bool bShowTree)
        {
            this.ot_type = ot_type;
            this.bDrawNew = bDrawNew;
            this.bDrawShow = bDrawShow;
            this.bDraw3DShow = bDraw3DShow;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.bAsChild = bAsChild;
            this.bShowList = bShowList;
            this.bShowTree = bShowTree;
        }

        public csiObjectAccess(csiObjectAccess a)
            : this(a.ot_type, a.bDrawNew, a.bDrawShow, a.bDraw3DShow, a.bShowChildreen, a.bShowContainer, a.bAsChild, a.bShowList, a.bShowTree)
        {
            typename = a.typename;
        }
    }

    /// <summary>
    /// An action offered on a tree node: either a command record (ac) or an action number with its parameters for the component.
    /// </summary>
    public partial class csiActionDataNode
    {
        public string caption = "";
        public int action;
        public int param1;
        public int param2;
        public string param3 = "";
        public string filename = "";
        public csiActionCommand ac;

        // csiActionDataNode: the application an action of a tree node goes to ("" for the model's own).
        public string appCode = "";
    }

    /// <summary>
    /// One node of a model's tree view (level 1..5 below the main node).
    /// </summary>
    public class csiDataNode
    {
        public string caption = "";
        public int level = 1;
        public int image;
        public int ot_type;
        public int action;
        public int tipo;
        public string filename = "";
        public List<csiActionDataNode> actions = new List<csiActionDataNode>();
        public List<csiActionDataNode> defaultActions = new List<csiActionDataNode>();
        public Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
    }

    /// <summary>
    /// Where a model keeps its archives: "locale" inside the model, "condiviso" in the shared archive (or the file named),
    /// "misto" both.
    /// </summary>
    public class csiFileInfo
    {
        public string tipotipologie = "locale";
        public string tipoanagrafica = "locale";
        public string tipoprezzi = "locale";
        public string tipoterritorio = "locale";
        public string tipologie = "";
        public string anagrafica = "";
        public string prezzi = "";
        public string territorio = "";

        public bool isTipologieExternal() { return !tipotipologie.Equals("locale"); }
        public bool isAnagraficaExternal() { return !tipoanagrafica.Equals("locale"); }
        public bool isPrezziExternal() { return !tipoprezzi.Equals("locale"); }
        public bool isTerritorioExternal() { return !tipoterritorio.Equals("locale"); }

        /// <summary>
        /// 1 reads only the model, 2 only the external archive, 0 both.
        /// </summary>
        public int getDbmMode(string archivio)
        {
            string tipo = tipotipologie;
            if (archivio.Equals("anagrafica")) tipo = tipoanagrafica;
            else if (archivio.Equals("prezzi")) tipo = tipoprezzi;
            else if (archivio.Equals("territorio")) tipo = tipoterritorio;
            if (tipo.Equals("locale")) return 1;
            if (tipo.Equals("condiviso")) return 2;
            return 0;
        }
    }
}


namespace selbeZa
{
    /// <summary>
    /// The handler used when no program has installed one: messages go to the console, questions get no answer.
    /// </summary>
    public static class csiConsoleCommandManager
    {
        public static Dictionary<string, string> handleCommand(csiActionCommand action)
        {
            if (action.cmd == csiActionCommand.cmdSHOW_MESSAGEBOX || action.cmd == csiActionCommand.cmdSHOW_MESSAGEBOX2)
                Console.WriteLine(action.title);
            return new Dictionary<string, string>();
        }
    }
}
