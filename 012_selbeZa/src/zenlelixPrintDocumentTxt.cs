/*
 * Builds a plain-text document in an in-memory list of lines. open appends the lines of a template
 * file and names the output as a GUID file in the component's temp path. Callers then change the
 * list: convertText runs the parser over each line, createTable appends tab-separated rows, and
 * add and appendText append single lines. close writes the list to outfilename. One csiParser, set
 * at construction to the named object and index, evaluates the brace tokens handled by the regex
 * evaluators fcText, fcInclude and fcBlock3. Filters are kept in dictionaries keyed by object
 * type.
 */
using System;
using System.Collections.Generic;

using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.IO;
namespace selbeZa
{
    public class csiPrintDocumentTxt
    {
        public class Document
        {
            public string filename;

            public Document(string filename)
            {
                this.filename = filename;
            }
        }

        public List<string> lines;
        private string template;
        public string outfilename;
        public csiComponent component;
        public csiComponent cmpArchivio;
        public string defaultObjName;
        public bool bChangeDoc;
        public string dir;
        public Dictionary<int, string> Filters;
        public Dictionary<int, string> baseFilters;
        public csiParser parser=null;
        public string formatExt = "pdf";
        public int defaultCurrent = 1;
        public csiObject defaultObj = null;
        public string sort = "";
        public int currentTable = 0;
        public csiPrintDocumentTxt(csiComponent component, string objectName, int index)
        {
            this.component = component;
            this.defaultObjName = objectName;
            this.defaultCurrent = index;
            // The parser is bound to the main component. convertStatement points it at cmpArchivio
            // only for the length of one evaluation.
            parser = new csiParser(component);
            parser.setCurrent(objectName, index);
            Filters = new Dictionary<int, string>();
            baseFilters = new Dictionary<int, string>();
            lines = new List<string>();
            try
            {
                // If the lookup throws, the error is swallowed and defaultObj stays null.
                defaultObj = component.getObject(component.getCsiTypeByName(defaultObjName),defaultCurrent);
            }
            catch
            {
            }
        }
        public bool open(string template)
        {
            // outfilename is set before the read, so it is assigned even when open returns false.
            outfilename = getDefaultFilename() + ".txt";
            try
            {
                // AddRange appends, so calling open twice joins both templates into one list.
                lines.AddRange(File.ReadAllLines(template));
            }
            catch (Exception e)
            {
                csiActionCommand ac = new csiActionCommand(component,this);

                ac.ShowError("Impossibile aprire il template: " + template + " (" + e.Message+")");
                return false;
            }
            return true; 
        }
        public string getDefaultFilename()
        {
            string path = component.getTempPath();
            // Joined with no separator, so getTempPath must end in one for the file to land inside
            // it.
            string filename = path + Guid.NewGuid().ToString();
            return filename;
        }
        public void close()
        {
            /*salvo il documento finale*/
            File.WriteAllLines(outfilename, lines);
        }
        /// <summary>
        /// Aggiunge un filtro base per l'istanza di default
        /// </summary>
        /// <param name="ot_type"></param>
        /// <param name="filter"></param>
        public void AddBaseFilter(int ot_type, string filter)
        {
            // Dictionary.Add throws ArgumentException if this object type already has a base
            // filter.
            baseFilters.Add(ot_type, filter);
        }
        public void AppendDocument(Document insertdoc)
        {
        }
        public void AppendDocument(string filename)
        {
     
        }
        
        public void setOutputFilename(string filename)
        {
            this.outfilename = filename;
        }
        public void setFormatExt(string format)
        {
            this.formatExt = format;
        }
  
        public void addFilter(int ot_type, string filter)
        {
            // Throws ArgumentException when the same object type gets a second filter.
            Filters.Add(ot_type, filter);
        }

        public void setCurDir(string dir)
        {
            this.dir = dir;
        }
        public string getOutput()
        {
            return outfilename;
        }
        public void setOutput(string filename)
        {
            outfilename = filename;
        }
        
        public bool setCurrent(string objName, int current)
        {
            return parser.setCurrent(objName, current);
        }

        /// <summary>
        /// Converte a valore un codesegment, se non riesce a 
        /// convertirlo restituisce il valore originale
        /// </summary>
        /// <param name="cc"></param>
        /// <returns></returns>
        public string convertStatement(string cc)
        {
            // Splitting on '=' picks the mode: no '=' is a value query, one '=' is an assignment,
            // and two or more return the text unchanged.
            string[] precode = cc.Split('=');
            /*se non c'è assegnamento converto come query la parte rimanente*/
            if (precode.Length == 1)
            {               
                if (cmpArchivio!=null) parser.setComponent(cmpArchivio);
                string res="";
                try
                {
                    // If parse_var2 throws, res stays "", so a failed query prints as nothing.
                    res = parser.parse_var2(precode[0]);
                }
                catch
                {
                }
                // Rebinds the parser to the main component so later calls don't run against
                // cmpArchivio.
                parser.setComponent(component);
                return res;
            }
            /*se c'è assegnamento valuto entrambe le parti e le assegno l'una all'altra*/
            else if (precode.Length == 2)
            {
                if (cmpArchivio != null) parser.setComponent(cmpArchivio);
                bool assigned = parser.parse_assignment(precode[0], precode[1]);
                parser.setComponent(component);
                // A successful assignment prints nothing. For example "Anno=2" yields "" when
                // assigned, or "Anno=2" itself when not.
                if (assigned)
                    return "";
                else return cc;
            }
            else return cc;
        }

        public void setProcess(int percent)
        {
            component.printProcess = percent;
        }
        /// <summary>
        /// Inside the brackets '|' is a literal character, not alternation, so a pipe counts as
        /// part of a token.
        /// </summary>
        const string regexVar=@"\{{1}[\w|\.|\=|\$]*\}{1}";
        const string regexCondition=@"{IF\s[\w|\.]+[\=|\<|\>]+[\w|\']+\sTHEN\s[\w|\.|\s|\'|\,|\(|\)|\/|*|+|-|;|\=|’|-|:|-]+}";
        const string regexBlock1 = @"\{{1}[\w|\.|\=|\:|']*\}{1}";
        /// <summary>
        /// The unescaped '.' after Action matches any character.
        /// </summary>
        const string regexBlock2 = @"\{{1}Action.[\w]*=[\w]*\}{1}";
        const string regexBlock3 = @"\{{1}Action.[\w]*.[\w]*\}{1}";
        const string regexInclude = @"{INCLUDE\s[\w|\.]+}";
        public void testConditionalBlocks()
        {
            testConditionalBlocks(1);

        }
        public void testConditionalBlocks(int type)
        {





        }
        public void add(string text)
        {
            lines.Add(text);
        }

        public string fcInclude(Match match)
        {
            //estraggo il nome del documento
            string value = match.Value;
            value = value.Replace("{", "");
            value = value.Replace("}", "");
            // Substring(8) drops the "INCLUDE " prefix: "{INCLUDE intro.txt}" becomes "intro.txt".
            string filename = value.Substring(8);
            // The extension's first character is dropped to form a folder name under the output
            // path.
            filename = component.getOutputPath() + component.getModelExt().Substring(1) + "\\" + filename;
            /*verifica se il file esiste*/
            if (File.Exists(filename))
            {
                // If the file exists, the token is replaced by an empty string; if not, by its
                // text without braces.
                return "";
            }
            else return value;
        }
        
        public int funcGetType(string text)
        {
            string value = text.Replace("{", "");
            value = value.Replace("}", "");
            return component.getCsiTypeByName(value);
        }
        public string fcText(Match match)
        {

            string value = match.Value;
            // Prints the raw token with braces when running in console mode.
            if (component.bConsole)
                Console.WriteLine(match.Value);

            // Every brace is removed, including any inside the token, before the statement is
            // evaluated.
            value = value.Replace("{", "");
            value = value.Replace("}", "");
            string text = convertStatement(value);
            return text;
        }
        public delegate string printDocDelegate(string template, int mode);
        public void expandTables(bool bConverted)
        {
            
        }
        public string fcBlock1(Match match)
        {
            return match.Value;
        }
        public string fcBlock2(Match match)
        {
            return match.Value;
        }
        public string fcBlock3(Match match)
        {
            // Strips the outer braces: "{Action.Stanza=5}" becomes "Action.Stanza=5".
            string value = match.Value.Substring(1,match.Value.Length-2);
            int pos=value.IndexOf("Action.");
            if (pos == -1) return "";
            // Substring(7) assumes "Action." starts the text, so "Stanza=5" remains, whatever pos
            // is.
            string val = value.Substring(7,value.Length-7);

            // '=' is looked for before '.', so "Stanza=5" splits into group "Stanza" and action
            // "5", and "Stanza.Apri" into "Stanza" and "Apri".
            int vp = val.IndexOf("=");
            if (vp == -1)
            {
                vp = val.IndexOf(".");
                if (vp == -1) return match.Value;
            }
            
            string gruppo = val.Substring(0,vp);
            string azione = val.Substring(vp+1,val.Length-vp-1);
            int ot_type = component.getCsiTypeByName(gruppo);
            csiObject OBJ=null;
            // When the type is known but has no current object, the token is removed. When the
            // type name is unknown (type 0), OBJ stays null and the token is kept as is.
            if (ot_type != 0)
            {
                /*recupero l'oggetto corrente*/
                OBJ = component.getObject(ot_type, component.getCurrentObject(ot_type));
                if (OBJ==null) return ""; 
            }
            if (OBJ == null) return match.Value;
            if ((val[vp] == '='))
            {
                short nCommand = 0;
                // A non-numeric or zero number leaves nCommand at 0, so no action runs and the
                // token is kept.
                short.TryParse(azione, out nCommand);
                if (nCommand != 0)
                {
					OBJ.ExecuteAction(this,nCommand,0,0,"");
                    return "";
                }
            }
            else
            {
                    // The '.' form always runs action 173 with the action name as its text
                    // argument, and removes the token.
                    OBJ.ExecuteAction(this,173,0,0,azione);
                    return "";
            }
            return match.Value;

        }
        public void expandBlocks()
        {
        }

        public void convertText()
        {
            // Each line is replaced in place by the parser's expansion of it.
            for (int i = 1; i <= lines.Count; i++)
                lines[i - 1] = parser.parse_text(lines[i - 1]);
        }
        public void convertText(string text,string replace)
        {
        }

        public void trim()
        {

        }
       
        public void appendDocument(string path)
        {
            try
            {
            }
            catch (Exception e)
            {

            }
        }

        public void appendText(string text)
        {
            try
            {
                lines.Add(text);
            }
            catch (Exception e)
            {

            }
        }
    

        public void createTable(int ot_type, string[] columns, string filter, string order)
        {
            // No columns means no output, not even a header.
            if (columns == null || columns.Length == 0) return;
            csiObject[] objs = component.getObjectsFS(ot_type, filter, order);
            if (objs!=null)
            {
                // For three columns the format becomes "{0}\t{1}\t{2}", one slot per column.
                string format = "{0}";
                for (int i = 1; i < columns.Length; i++) format += "\t{" + i.ToString() + "}";
                /*preparo il vettore di stringhe formattata */
                string[] values = new string[columns.Length];
                // The column names form the header line. The string array fills the params
                // object[] slots directly.
                lines.Add(string.Format(format, columns));
                for (int i = 1; i <= objs.Length; i++)
                {
                    // values is reused on every row. This is safe because string.Format copies the
                    // values into str straight away.
                    for (int j = 1; j <= columns.Length; j++) values[j - 1] = objs[i - 1].getVarS(columns[j - 1]);
                    string str = string.Format(format, values);
                    lines.Add(str);
                }
            }
        }

    }
}
