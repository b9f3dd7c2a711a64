/*
 * Fills a copy of a word-processing template with values taken from asset records.
 * `csiPrintDocument` copies the template to a temporary file and opens it through `Wordprocessor`.
 * Callers then run passes for conditions, data tables, action blocks and text. Each pass finds
 * brace placeholders and replaces every match through a callback backed by one shared `csiParser`
 * positioned on a current object. `open` must come first and `close` last; `close` saves the file
 * and, for the pdf format, runs an external converter and points the output name at the result.
 * `csiReference` is a note, photo, file or link item whose type and category choices come from
 * static lists shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Owns the open `Wordprocessor`, the output path and the parser that every placeholder
    /// callback uses. Call `open` before any pass, because `wp` stays null until then.
    /// </summary>
    public class csiPrintDocument
    {
        /// <summary>
        /// Null until `open` succeeds. `close`, `expandTables`, `expandBlocks`, `convertText`,
        /// `trim` and `testIFInternal` check for null and do nothing; `AppendDocument`,
        /// `checkInclude` and `testIFBlocks` use it directly.
        /// </summary>
        private Wordprocessor wp;
        /// <summary>
        /// After `open` this holds the path of the working copy, not the source template, so the
        /// source file is never written to.
        /// </summary>
        private string template;
        /// <summary>
        /// `open` sets this to the temp path plus a new GUID plus ".docx", replacing any name set
        /// earlier through `setOutputFilename` or `setOutput`. `close` then changes its extension
        /// to .pdf after conversion.
        /// </summary>
        public string outfilename;
        public csiComponent component;
        /// <summary>
        /// When non-null, `convertStatement` switches the parser to this component while it
        /// evaluates a placeholder. `expandTables` sets it again for each table it fills.
        /// </summary>
        public csiComponent cmpArchivio;
        public string defaultObjName;
        /// <summary>
        /// Loop flag for `testIFInternal`: it is cleared before each pass, and the pass repeats
        /// only while something sets it back to true during that pass.
        /// </summary>
        public bool bChangeDoc;
        public string dir;
        /// <summary>
        /// Extra filters keyed by object type, set through `addFilter`. `expandTables` ANDs them
        /// with a table's own filter.
        /// </summary>
        public Dictionary<int, string> Filters;
        public Dictionary<int, string> baseFilters;
        /// <summary>
        /// Matches one brace pair around word characters, dots, equals signs and dollar signs, such
        /// as "{Asset.Nome}" or "{X=5}". `convertText` and `expandTables` use the same pattern
        /// written inline.
        /// </summary>
        private const string regexVar = @"\{{1}[\w|\.|\=|\$]*\}{1}";
        /// <summary>
        /// Inline condition of the form "{IF name op value THEN text}", where op is one or more of
        /// =, &lt; or &gt;. An example is "{IF Tipo='Nota' THEN Vedi nota}".
        /// </summary>
        private const string regexCondition = @"{IF\s[\w|\.]+[\=|\<|\>]+[\w|\']+\sTHEN\s[\w|\.|\s|\'|\,|\(|\)|\/|*|+|-|;|\=|’|-|:|-]+}";
        private const string regexBlock1 = @"\{{1}[\w|\.|\=|\:|']*\}{1}";
        private const string regexBlock2 = @"\{{1}Action.[\w]*=[\w]*\}{1}";
        /// <summary>
        /// The dots after "Action" and between the names are unescaped, so they match any
        /// character. This lets one pattern catch both "{Action.Pompa=12}" and
        /// "{Action.Pompa.Stampa}", and `fcBlock3` tells the two forms apart.
        /// </summary>
        private const string regexBlock3 = @"\{{1}Action.[\w]*.[\w]*\}{1}";
        /// <summary>
        /// Matches "{INCLUDE name}", the form that `fcInclude` expects to receive.
        /// </summary>
        private const string regexInclude = @"{INCLUDE\s[\w|\.]+}";
        /// <summary>
        /// Object Providing expression evaluator for expression evaluation
        /// </summary>
        public csiParser parser = null;
        /// <summary>
        /// `close` converts only when this equals "pdf" exactly; the comparison is case-sensitive.
        /// </summary>
        public string formatExt = "pdf";

        public int defaultCurrent = 1;
        /// <summary>
        /// Stays null when looking up the object in the constructor throws.
        /// </summary>
        public csiObject defaultObj = null;
        public string sort = "";
        public int currentTable = 0;

        /// <summary>
        /// Wraps a file path so that `AppendDocument` can insert it with `insertDoc`.
        /// </summary>
        public class Document
        {
            public string filename;

            public Document(string filename)
            {
                this.filename = filename;
            }
        }
        
        public delegate string printDocDelegate(string template,int mode);

        //dati generali per l'oggetto da stampare
        public csiPrintDocument(csiComponent component, string objectName, int index)
        {            
            this.component = component;
            defaultObjName = objectName;
            defaultCurrent = index;

            // The parser is positioned on the named object and index, so a later placeholder
            // resolves against this object unless `setCurrent` moves it.
            parser = new csiParser(component);
            parser.setCurrent(objectName, index);

            Filters = new Dictionary<int, string>();
            baseFilters = new Dictionary<int, string>();

            // Any failure while resolving the default object is swallowed here, so construction
            // never fails on a bad name or index.
            try
            {
                defaultObj = component.getObject(component.getCsiTypeByName(defaultObjName), defaultCurrent);
            }
            catch
            {
            }
        }

        //inizializzazione generazione doc
        public bool open(string template)
        {
            // Uses the template's own folder as the include path and passes no user variables.
            return open(template, Path.GetDirectoryName(template), null);
        }

        public bool open(string template, Dictionary<string,string> uservars)
        {
            return open(template, Path.GetDirectoryName(template), uservars);
        }

        public bool open(string template, string pathInclude, Dictionary<string,string> uservars = null)
        {
            // A new GUID is used on every call, so repeated opens never overwrite an earlier
            // output.
            outfilename = getDefaultFilename() + ".docx";

            bool bOpened = false;
            try
            {
                // The template is copied with overwrite enabled, and all later edits go to this
                // copy.
                File.Copy(template, outfilename, true);
                this.template = outfilename;

                wp = new Wordprocessor();
                wp.open(this.template);
                bOpened = true;
                wp.pathInclude = pathInclude;
                wp.uservars = uservars;

                // This must run after `wp.open`, because it reads and rewrites field codes of the
                // opened document.
                updateIncludeTextPath(pathInclude);
            }
            catch (Exception ex)
            {
                // On any failure the method shows the error and returns false. If the failure came
                // after the document was opened, it is closed again and `wp` is reset to null;
                // otherwise `wp` stays assigned.
                if (bOpened)
                {
                    try
                    {
                        wp.close();
                    }
                    catch
                    {
                    }
                    wp = null;
                }
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.ShowError("Impossibile aprire il template: " + template + " (" + ex.Message + ")");
                return false;
            }

            return true;
        }

        public string getDefaultFilename()
        {
            // The GUID is appended directly to the temp path, so that path must already end with a
            // separator.
            string filename = component.getTempPath() + System.Guid.NewGuid().ToString();
            return filename;
        }

        public void close()
        {
            close(false);
        }

        /// <summary>
        /// Optionally refreshes fields, then saves and closes the document before converting it, so
        /// the converter reads a complete file. Errors are shown to the user and not rethrown.
        /// </summary>
        public void close(bool bUpdateFields)
        {
            if (wp != null)
            {
                try
                {
                    if (bUpdateFields)
                        wp.updateAllFields();

                    wp.save();
                    wp.close();

                    if (formatExt.Equals("pdf"))
                    {
                        try
                        {
                            using (System.Diagnostics.Process process = new System.Diagnostics.Process())
                            {
                                process.StartInfo.FileName = csiTaskManager.EdsDIR + "\\bin\\doc2pdf.exe";
                                // The path is quoted so that spaces in the temp folder survive as a
                                // single argument.
                                process.StartInfo.Arguments = "\"" + outfilename + "\"";
                                process.StartInfo.UseShellExecute = false;
                                process.StartInfo.CreateNoWindow = true;
                                process.StartInfo.WorkingDirectory = csiTaskManager.EdsDIR + "\\bin";
                                process.Start();
                                // Blocks until the converter exits. The exit code is not read; the
                                // name is switched to the .pdf file beside the .docx either way.
                                process.WaitForExit();
                                outfilename = Path.ChangeExtension(outfilename, ".pdf");
                            }
                        }
                        catch (Exception ex)
                        {
                            csiActionCommand ac = new csiActionCommand(component, this);
                            ac.ShowError("Impossibile eseguire la conversione in pdf" + template + " (" + ex.Message + ")");
                        }
                    }
                }
                catch (Exception ex)
                {
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.ShowError("Impossibile eseguire la conversione in pdf" + template + " (" + ex.Message + ")");
                }
            }
        }

        public void AddBaseFilter(int ot_type, string filter)
        {
            // `Dictionary.Add` throws if a filter for the same type was already registered.
            baseFilters.Add(ot_type, filter);
        }

        public void AppendDocument(Document insertdoc)
        {
            wp.insertDoc(insertdoc.filename);
        }

        public void AppendDocument(string filename)
        {
            wp.addfile(filename);
        }

        public void setOutputFilename(string filename)
        {
            outfilename = filename;
        }

        public void setFormatExt(string format)
        {
            formatExt = format;
        }

        public void addFilter(int ot_type, string filter)
        {
            // Throws on a duplicate type, the same as `AddBaseFilter`.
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
            // Moves the shared parser, so every placeholder evaluated afterwards uses this object.
            return parser.setCurrent(objName, current);
        }

        /// <summary>
        /// Takes a placeholder with its braces removed. With no '=', it evaluates the text as a
        /// variable, such as "Asset.Nome", and returns the value. With one '=', such as "X=5", it
        /// runs an assignment and returns "" on success, so the placeholder disappears, or the
        /// original text on failure. Text with two or more '=', such as "a=b=c", is returned
        /// unchanged.
        /// </summary>
        public string convertStatement(string cc)
        {
            string[] arrval = cc.Split('=');
            if(arrval.Length==1)
            {
                if (cmpArchivio != null)
                    parser.setComponent(cmpArchivio);

                // Stays "" when parsing throws, so a placeholder that cannot be resolved becomes
                // empty text.
                string x = "";
                try
                {
                    x = parser.parse_var2(arrval[0]);
                }
                catch { ;}
                // Switches back to the main component so that later callbacks do not keep reading
                // from the archive component.
                parser.setComponent(component);
                return x;
            }
            else if(arrval.Length==2)
            {
                if (cmpArchivio != null)
                    parser.setComponent(cmpArchivio);

                try
                {
                    if (parser.parse_assignment(arrval[0], arrval[1]))
                        return "";
                    else
                        return cc;
                }
                finally
                {
                    parser.setComponent(component);
                }
            }
            else
                return cc;
        }

        public void setProcess(int percent)
        {
            component.printProcess = percent;
        }

        public void testConditionalBlocks()
        {
            testConditionalBlocks(1);
        }

        public void testConditionalBlocks(int type)
        {
            // Type 1 evaluates inline "{IF ... THEN ...}" expressions; type 2 removes whole
            // "{IFBLOCK}" regions. Any other value does nothing.
            if (type == 1)
                testIFInternal();
            else if (type == 2)
                testIFBlocks();
        }

        public void checkInclude()
        {
            wp.replaceInclude();
        }

        public void updateIncludeTextPath(string pathInclude)
        {
            // Replaces the "$OUTPUT" marker in field codes with a directory path. Backslashes are
            // doubled because Word field codes treat a backslash as an escape. When called from
            // `open`, pathInclude is already a folder, so `GetDirectoryName` takes its parent:
            // C:\rep\tpl becomes C:\\rep.
            string marker = "$OUTPUT";
            string dirInclude = Path.GetDirectoryName(pathInclude);
            StringBuilder escapedDir = new StringBuilder();
            foreach (char ch in dirInclude)
            {
                if (ch == '\\')
                    escapedDir.Append("\\\\");
                else
                    escapedDir.Append(ch);
            }

            IEnumerable<DocumentFormat.OpenXml.Wordprocessing.FieldCode> fields = wp.getMergeFields();
            // When the document has no field codes the method changes nothing.
            if (fields != null)
            {
                foreach (DocumentFormat.OpenXml.Wordprocessing.FieldCode field in fields)
                {
                    if (field.Text.Contains(marker))
                        field.Text = field.Text.Replace(marker, escapedDir.ToString());
                }
            }
        }

        /// <summary>
        /// Strips the braces, then `Substring(8)` skips "INCLUDE " (eight characters): "{INCLUDE
        /// cover.docx}" gives "cover.docx". The file is looked for under the output path in a
        /// folder named after the model extension without its first character. If the file exists
        /// it is inserted and the placeholder is removed; otherwise the text without braces is
        /// returned.
        /// </summary>
        public string fcInclude(Match match)
        {
            string text = match.Value;
            text = text.Replace("{", "");
            text = text.Replace("}", "");

            string filename = text.Substring(8);
            filename = component.getOutputPath() + component.getModelExt().Substring(1) + "\\" + filename;

            if (File.Exists(filename))
            {
                wp.insertDoc(filename);
                return "";
            }
            return text;
        }

        /// <summary>
        /// Callback for `extractCsiTables`: it turns "{Name}" into the object type number for that
        /// name.
        /// </summary>
        public int funcGetType(string text)
        {
            string val = text.Replace("{", "");
            val = val.Replace("}", "");

            return component.getCsiTypeByName(val);
        }

        /// <summary>
        /// Regex callback shared by the text and table passes. It removes every brace, hands the
        /// rest to `convertStatement`, and echoes the match to the console in console mode.
        /// </summary>
        public string fcText(Match match)
        {
            string text = match.Value;
            if (component.bConsole)
                Console.WriteLine(match.Value);
            text = text.Replace("{", "");
            text = text.Replace("}", "");
            string x = convertStatement(text);
            return x;
        }

        /// <summary>
        /// Finds marked tables and resolves each table's object type and row count. Tables that
        /// resolve to a type but have no rows are deleted. The rest are expanded to one row per
        /// object. When bConverted is true, the placeholders inside each table are evaluated at
        /// once under that table's filter; otherwise they stay for a later text pass.
        /// </summary>
        public void expandTables(bool bConverted)
        {
            if (wp == null)
                return;

            // A copy is taken so that entries can be removed while the empty tables are pruned
            // below.
            List<Wordprocessor.csiInfoTable> ListTables = new List<Wordprocessor.csiInfoTable>(wp.extractCsiTables(funcGetType));
            if (ListTables != null && ListTables.Count > 0)
            {
                //Init values
                csiComponent cmp = component;
                foreach (Wordprocessor.csiInfoTable csiTable in ListTables)
                {
                    if (!csiTable.objectname.Equals(""))
                    {
                        csiTable.list_ot_type = component.getCsiTypeByName(csiTable.objectname);
                        if (csiTable.list_ot_type > 0)
                        {
                            // Archive tables of this one type read from `cmpTipologie` when it is
                            // loaded; every other table reads from the main component.
                            if (csiTable.bArchivio && csiTable.list_ot_type == 208 && component.cmpTipologie != null)
                                cmp = component.cmpTipologie;
                            else
                                cmp = component;

                            string filter = csiTable.filter;
                            string filterOT_type = "";
                            // A registered filter for the table's type is ANDed with the table's
                            // own filter. For example, "Stato='A'" and "Zona=3" give "Stato='A'
                            // AND (Zona=3)". If the table has no filter, the registered one is
                            // used alone.
                            if (Filters.TryGetValue(csiTable.list_ot_type, out filterOT_type))
                            {
                                if (filter != "")
                                    filter = filter + " AND (" + filterOT_type + ")";
                                else
                                    filter = filterOT_type;
                            }

                            // Without a filter only the count is taken, and indexes keeps whatever
                            // `extractCsiTables` gave it.
                            if (filter == "")
                            {
                                csiTable.numR = cmp.getDataCount(csiTable.list_ot_type);
                            }
                            else
                            {
                                // With a filter, the matching objects' indexes are stored in row
                                // order. If `getObjects` returns null, numR and indexes keep their
                                // extracted values.
                                csiObject[] objTmp = cmp.getObjects(csiTable.list_ot_type, filter);
                                if (objTmp != null)
                                {
                                    csiTable.numR = objTmp.Length;
                                    csiTable.indexes = new int[objTmp.Length];
                                    for (int j = 1; j <= objTmp.Length; j++)
                                        csiTable.indexes[j - 1] = objTmp[j - 1].index;
                                }
                            }
                        }
                    }
                }

                bool bChange;
                // Removes one empty table per scan and then rescans, because `RemoveAt` shifts the
                // list. The loop ends when a full scan removes nothing. Tables whose type did not
                // resolve are kept even with zero rows.
                do
                {
                    bChange = false;
                    for (int j = 1; j <= ListTables.Count; j++)
                    {
                        if (ListTables[j - 1].list_ot_type > 0 && ListTables[j - 1].numR == 0)
                        {
                            wp.body.RemoveChild(ListTables[j - 1].table);
                            ListTables.RemoveAt(j - 1);
                            bChange = true;
                            break;
                        }
                    }
                }
                while (bChange);

                if (bConverted)
                {
                    wp.expandCsiTables(ListTables.ToArray());
                    csiComponent cmpArchivioPrev = cmpArchivio;
                    for (int i = 1; i <= ListTables.Count; i++)
                    {
                        Wordprocessor.csiInfoTable csiTable = ListTables[i - 1];
                        // Archive tables evaluate their placeholders against the "tipologie"
                        // archive component when it exists; every other table clears the override.
                        if (csiTable.bArchivio && component.getCmpArchivio("tipologie") != null)                        
                            cmpArchivio = component.getCmpArchivio("tipologie");
                        else
                            cmpArchivio = null;

                        // The global filter is the table's own filter or, if it has none, the
                        // filter registered in Filters for the table's type. It is cleared again
                        // after each table so it does not leak into the next one.
                        parser.clearFilterG();
                        if(csiTable.filter != null && !csiTable.filter.Equals(""))
                            parser.setFilterG(csiTable.filter);
                        else
                        {
                            string filterType;
                            if (Filters.TryGetValue(csiTable.list_ot_type, out filterType))
                            {
                                parser.setFilterG(filterType);
                            }
                        }
                        wp.replacePatternInTable(csiTable.table, new Regex(@"\{{1}[\w|\.|\=|\$]*\}{1}"), fcText);
                        parser.clearFilterG();
                    }
                    cmpArchivio = cmpArchivioPrev;
                }
                else
                    wp.expandCsiTables(ListTables.ToArray());
            }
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
            // Strips the braces and skips "Action." (seven characters). For "{Action.Pompa=12}",
            // text2 is "Pompa=12", objName is "Pompa" and actionName is "12". '=' is searched
            // before '.', so "A=B.C" is split at the '='.
            string text = match.Value.Substring(1, match.Value.Length - 2);
            int j = text.IndexOf("Action.");
            if (j == -1)
                return "";

            string text2 = text.Substring(7, text.Length - 7);
            int k = text2.IndexOf("=");
            if (k == -1)
            {
                k = text2.IndexOf(".");
                if (k == -1)
                    return match.Value;
            }

            string objName = text2.Substring(0, k);
            string actionName = text2.Substring(k + 1, text2.Length - k - 1);

            // The action runs on the current object of the named type. If that object cannot be
            // found, the placeholder is removed without running anything.
            int ot_type = component.getCsiTypeByName(objName);
            csiObject obj = null;
            if (ot_type != 0)
            {
                obj = component.getObject(ot_type, component.getCurrentObject(ot_type));
            }
            if (obj == null)
                return "";

            // The '=' form runs the numbered action; a number that does not parse, or is zero,
            // leaves the placeholder in place. The '.' form passes the name as the string
            // parameter of a fixed action number.
            if (text2[k] == '=')
            {
                short i1 = 0;
                short.TryParse(actionName, out i1);
                if (i1 != 0)
                {
                    obj.ExecuteAction(this, i1, 0, 0, "");
                    return "";
                }
            }
            else if (text2[k] == '.')
            {
                obj.ExecuteAction(this, 173, 0, 0, actionName);
                return "";
            }
            return match.Value;
        }

        public void expandBlocks()
        {
            // Only body paragraphs are scanned for action placeholders; headers and footers are
            // not.
            if (wp != null)
                wp.replacePatternInParagraph(new Regex(regexBlock3), fcBlock3);
        }

        public void convertText()
        {
            if (wp != null)
            {
                // The same placeholder pass runs over the body, then the headers, then the
                // footers, so values in page headers are filled too.
                wp.replacePatternInParagraph(new Regex(@"\{{1}[\w|\.|\=|\$]*\}{1}"), fcText);
                wp.replacePatternInHeader(new Regex(@"\{{1}[\w|\.|\=|\$]*\}{1}"), fcText);
                wp.replacePatternInFooter(new Regex(@"\{{1}[\w|\.|\=|\$]*\}{1}"), fcText);
            }
        }

        public void convertText(string text, string replace)
        {
            if (wp != null)
            {
                // Plain text replacement with no parsing or evaluation.
                wp.replaceTextInBody(text, replace);
            }
        }

        public void trim()
        {
            if (wp != null)
                wp.removeEmptyParagraphs();
        }

        /// <summary>
        /// Any error while inserting is swallowed, so a missing file leaves the document as it was.
        /// </summary>
        public void appendDocument(string path)
        {
            try
            {
                wp.insertDoc(path);
            }
            catch (Exception)
            {
            }
        }

        public void appendText(string text)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        public int createNewTable(int R, int C, double height, double width)
        {
            return 0;
        }

        public void expandImages()
        {
            try
            {
            }
            catch (Exception e)
            {
                csiActionCommand.ShowMessage(component, this, "Errore del comando '$IMAGE': " + e.Message);
            }
        }

        public void setBkTable(int R, int C, Color color)
        {
        }

        public void setTextTable(int R, int C, string text)
        {
        }

        public void setBorderTable(int R, int C, object style)
        {
        }

        public void setBorderTable(int R, object style)
        {
        }

        public void setAlignmentTable(int R, object style)
        {
        }

        public void setAlignmentTable(int R, int C, object style)
        {
        }

        /// <summary>
        /// Scans the top-level body elements in order. A paragraph starting "{IFBLOCK cond}" is
        /// evaluated, and if the condition is false every following element, tables included, is
        /// dropped up to "{ENDIF}". The marker paragraphs are always removed. Blocks do not nest:
        /// the first "{ENDIF}" ends skipping, and a new IFBLOCK replaces the current state.
        /// </summary>
        public void testIFBlocks()
        {
            List<DocumentFormat.OpenXml.OpenXmlCompositeElement> Elems2Remove = new List<DocumentFormat.OpenXml.OpenXmlCompositeElement>();
            bool bFalse = false;
            IEnumerable<DocumentFormat.OpenXml.OpenXmlCompositeElement> Elems = wp.body.Elements<DocumentFormat.OpenXml.OpenXmlCompositeElement>();
            foreach (DocumentFormat.OpenXml.OpenXmlCompositeElement item in Elems)
            {
                if (item.GetType().Name.Equals("Paragraph"))
                {
                    DocumentFormat.OpenXml.Wordprocessing.Paragraph Para = item as DocumentFormat.OpenXml.Wordprocessing.Paragraph;
                    if (Para.InnerText.StartsWith("{IFBLOCK"))
                    {
                        string newtext = Para.InnerText.Replace("\r\n", "").Trim();
                        // After trimming, `Substring(9, length - 10)` drops "{IFBLOCK " (nine
                        // characters) and the closing brace: "{IFBLOCK Tipo='Nota'}" gives
                        // "Tipo='Nota'".
                        string ctext = newtext.Substring(9, newtext.Length - 10);
                        bool res = parser.parse_conditionComplex(ctext);
                        bFalse = !res;
                        Elems2Remove.Add(Para);
                    }
                    else if (Para.InnerText.StartsWith("{ENDIF}"))
                    {
                        Elems2Remove.Add(Para);
                        bFalse = false;
                    }
                    else
                    {
                        if (bFalse)
                            Elems2Remove.Add(Para);
                    }
                }
                else
                {
                    if (bFalse)
                        Elems2Remove.Add(item);
                }
            }

            // Elements are removed only after the scan, because removing them during the
            // enumeration would break the iteration over the body.
            foreach (DocumentFormat.OpenXml.OpenXmlCompositeElement item in Elems2Remove)
            {
                item.RemoveAllChildren();
                item.Remove();
            }
        }

        public void testIFInternal()
        {
            if (wp == null)
                return;

            // Repeats the inline IF pass with `parse_condition` as the evaluator while
            // `bChangeDoc` is set during a pass. Any exception ends the loop without reporting it.
            do
            {
                bChangeDoc = false;
                try
                {
                    wp.replaceConditionInParagraph(new Regex(regexCondition), parser.parse_condition);
                }
                catch
                {
                    break;
                }
            }
            while (bChangeDoc);
        }

        public void setSingolBorderTable(int R, int C)
        {
        }

        public void setSingolBorderTable(int R)
        {
        }

        public void setCenterAlignmentTable(int R)
        {
        }

        public void setCenterAlignmentTable(int R, int C)
        {
        }
    }

    /// <summary>
    /// A reference item, such as a note, photo, file, folder, link or drawing, tied to another
    /// element through its Link value. The static lists are shared by every instance and by the
    /// property-grid converter.
    /// </summary>
    public class csiReference : csiElement
    {
        /// <summary>
        /// Copied into Link and LinkView of each new reference by `setDefault`.
        /// </summary>
        public static string _DefaultLink = "";
        public static string _DefaultLinkView = "";
        public static string[] _ListofCategorie;
        /// <summary>
        /// Starting list of types. `init` replaces it with names read through `cmpTipologie` when
        /// that component is available. The `Tipo` getter uses the first entry as its default, so
        /// the list must never be empty.
        /// </summary>
        private static string[] _ListofTipoReference = { "Nota", "Evento", "Foto", "Video", "File", "Cartella", "Link", "Disegno" };

        /// <summary>
        /// This constructor does not call `init`, so the static lists are not refreshed when a
        /// reference is built this way, as `add` does.
        /// </summary>
        public csiReference(csiComponent component)
            : base(component, 0)
        {

        }

        public csiReference(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        
        #region CSI Implementation

        /// <summary>
        /// Gives a new reference the next free name, a placeholder category when none is set, and
        /// the static default links.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            Nome = component.getNextName(this.csiType(), "");
            
            if(Categoria.Equals(""))
                Categoria = "(non assegnato)";

            setVarS("Link", _DefaultLink);
            setVarS("LinkView", _DefaultLinkView);
        }

        public override void init()
        {
            base.init();

            // Refreshed on every `init`, so all instances and the dropdowns see the latest
            // categories.
            _ListofCategorie = component.fillStringList(_ListofCategorie, 268, "Descrizione",false);


            if (component.cmpTipologie != null)
                _ListofTipoReference = component.cmpTipologie.fillStringList(_ListofTipoReference, 262, "Nome","Categoria","Riferimenti",false);

            // Keeps at least one entry, because the `Tipo` getter reads index 0.
            if (_ListofTipoReference == null || _ListofTipoReference.Length==0)
                _ListofTipoReference = new string[]{"Generico"};

        }

        public override string objectName()
        {
            return "Riferimento";
        }

        public override string objectListName()
        {
            return "Riferimenti";
        }

        public override int csiType()
        {
            return 109;
        }

        public override int csiParent()
        {
            return 268;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Categoria", "Descrizione" };
        }

        public override int getIcon(int mode)
        {
            return (int)ImgEnum.note16;
        }

        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0)
                return true;
            else
                return false;
        }
        
        /// <summary>
        /// On insert, a name already in use fails first. After that, any empty name fails in every
        /// mode. For example, inserting a second "R1" returns "Nome riferimento già utilizzato".
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome riferimento già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// Shows the description when there is one, otherwise "Tipo: Nome", for example "Foto:
        /// Rif1".
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string val = "";
            if(Descrizione.Equals(""))
            {
                val = val + Tipo + ": " + Nome;
            }
            else
                val += Descrizione;

            return val;
        }

        /// <summary>
        /// "Tipologia" is always hidden. Notes also hide Data, path and Risorsa, and drawings and
        /// files hide Data.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> Hide = new List<string>();
            Hide.AddRange(new string[]{ "Tipologia" });
            if (Tipo.Equals("Nota"))
                Hide.AddRange(new string[] { "Data","path","Risorsa" });
            else if(Tipo.Equals("Disegno") || Tipo.Equals("File"))
                Hide.AddRange(new string[] { "Data" });

            return Hide.ToArray();
        }

        /// <summary>
        /// The default layer is the prefix plus "Riferimento." plus the type, for example
        /// "Riferimento.Foto". A style with a non-empty layer replaces the part after the prefix.
        /// </summary>
        public override String getLayerName(csiDrawMode mode)
        {
            csiStile sTmp = component.getStile(Stile);
            string layer = component.getPrefixLayer() + "Riferimento." + Tipo;
            if (sTmp != null && !sTmp.Layer.Equals(""))
                layer = component.getPrefixLayer() + sTmp.Layer;

            return layer;
        }

        /// <summary>
        /// The data row must exist before `setDefault` writes variables into it. The name is then
        /// regenerated from Radix, replacing the default name. The link is copied only when
        /// linkElem is given, and the new object is registered with the component last.
        /// </summary>
        public static csiReference add(csiComponent component, csiObject linkElem, string LinkView,point3D pt, string Tipo,string Radix,double rotZ)
        {
            csiReference oNew = new csiReference(component);
            oNew.createDataRow();
            oNew.setDefault();
            oNew.Nome = component.getNextName(oNew.csiType(), Radix);
            oNew.Tipo = Tipo;
            if (linkElem != null)
                oNew.Link = linkElem.getLink();
            oNew.setVar("LinkView", LinkView);
            oNew.setPoint(0, pt);
            component.addNewObject(oNew);
            return oNew;
        }

        #endregion

        #region CSI Design Time
        
        /// <summary>
        /// The dropdown values come from `_ListofCategorie` through `objStringConverter`.
        /// </summary>
        [Description("Categoria")]
        [Category("A) Generale"), Position(2,2,0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            get
            {
                return getVarS("Categoria");
            }
            set
            {
                setVar("Categoria", value);
            }
        }
    
        [Description("Data")]
        [Category("A) Generale"),Position(1,-1)]
        public DateTime Data
        {
            get
            {
                return getVarDateTime("Data");
            }
            set
            {
                setVar("Data", value);
            }
        }
                
        [Category("A) Generale")]
        [Description("Tipologia del riferimento")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false, false)]
        public string Tipo
        {
            get
            {
                // When no stored value applies, this falls back to the first entry of
                // `_ListofTipoReference`.
                return getCheckString("Tipo", _ListofTipoReference[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }

        [Category("A) Generale"),DisplayName("Origine risorsa")]
        [Description("Localizzazione della risorsa associata path/url")]
        [Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Risorsa
        {
            get
            {
                return getVarS("Risorsa");
            }
            set
            {
                setVar("Risorsa", value);
            }
        }

        [Category("A) Generale")]
        [Description("Descrizione del riferimento")]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [Category("A) Generale")]
        [Description("Path")]
        public string path
        {
            get
            {
                // A path is offered only for folder references; every other type shows "(non
                // disponibile)".
                if (!Tipo.Equals("Cartella"))
                    return "(non disponibile)";

                return getPath();
            }
        }

        [Category("A) Generale")]
        [DisplayName("Associato a")]
        [Browsable(false)]
        public string Elemento
        {
            // Resolves Link to the linked object's name and stores it through `setVarS`, returning
            // that result. The value is empty when there is no link or the object is not found.
            get
            {
                string val = "";
                if (!Link.Equals(""))
                {
                    csiObject oTmp = csiObjectLink.getCsiObject(component, Link);
                    if (!Object.Equals(oTmp,null))
                        val = oTmp.getLinkName();
                }
                return setVarS("Elemento", val);
            }
        }

        [Browsable(false)]
        public string LinkView
        {
            get
            {
                return getVarS("LinkView");
            }
        }
        
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1, both modes get the same column list.
            if (ac.cmd == 1)
            {
                if(ac.mode==0)
                    ac.columns = "Nome;Descrizione;Elemento;LinkView";
                else if(ac.mode==1)
                    ac.columns = "Nome;Descrizione;Elemento;LinkView";
            }
            return ac;
        }

        /// <summary>
        /// Builds the context commands from the current type and resource. "Origine" and "Apri" are
        /// numbered as dic.Count + 1 when they are added, so their numbers depend on how many
        /// commands come before them. `ExecuteAction` rebuilds this dictionary to map a number back
        /// to its title, so the order of additions must stay the same. Titles are dictionary keys,
        /// and a repeated title makes Add throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dic = base.getCommands();

            csiActionCommand ac = null;

            if (Tipo.Equals("Foto") || Tipo.Equals("Video") || Tipo.Equals("File") || Tipo.Equals("Cartella"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = dic.Count + 1;
                ac.bSend2obj = true;
                ac.icon = (int)ImgEnum.select16; 
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Origine";
                ac.bDataListView = ac.bDataEditView = ac.bCADView = true;
                ac.bRefreshView = false;
                dic.Add(ac.title, ac);
            }
            else if(Tipo.Equals("Link"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 77;
                ac.icon = (int)ImgEnum.copy16;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Link";
                ac.propertyName = "Risorsa";
                ac.text = this.Risorsa;
                ac.bCADView = true;
                ac.bRefreshView = false;
                dic.Add(ac.title, ac);
            }

            if (!Tipo.Equals("Nota"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 74;
                ac.icon = (int)ImgEnum.calendar;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Data";
                ac.propertyName = "Data";
                ac.text = this.Data.ToShortDateString();
                ac.bCADView = true;
                ac.bRefreshView = false;
                dic.Add(ac.title, ac);
            }

            ac = new csiActionCommand(component, this);
            ac.cmd = 77;
            ac.icon = (int)ImgEnum.descr16;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Descrizione";
            ac.propertyName = "Descrizione";
            ac.text = this.Descrizione;
            ac.bCADView = true;
            ac.bRefreshView = false;
            dic.Add(ac.title, ac);

            // "Apri" is offered only when Risorsa is an existing file or starts with "http".
            if (File.Exists(Risorsa) || Risorsa.StartsWith("http"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = dic.Count + 1;
                ac.bSend2obj = true;
                ac.icon = (int)ImgEnum.preview16;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Apri";
                ac.bDataListView = ac.bDataEditView = ac.bCADView = true;
                ac.bRefreshView = false;
                dic.Add(ac.title, ac);
            }
            return dic;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is matched against a freshly built command list. Only "Origine"
            // and "Apri" are handled here; everything else goes to the base class.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Origine"))
            {
                selezionaOrigine();
                return true;
            }
            else if (key.Equals("Apri"))
            {
                open();
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region Grafica del riferimento

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape3D(this, mode, rif);
        }
        
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            
            return csiRappresentazionePunto.newGraphObject(this, req);
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            return csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
        }

        /// <summary>
        /// In a view other than this reference's own LinkView, the reference is drawn by the linked
        /// product. Any lookup or cast failure skips drawing. In its own view it is drawn as a
        /// point.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {

            if (mode.getLinkView() != LinkView)
            {
                csiProduct oProd = null;
                try
                {
                    oProd = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                }
                catch
                {
                    return;
                }

                if (oProd != null)
                    oProd.drawReference(mode, this);
            }
            else
            {
                csiRappresentazionePunto.draw2D(this, mode);
            }
        }

        #endregion

        #region Base Methods
        /* Methods */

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

            /// <summary>
            /// Returns the dropdown values for Tipo and Categoria only; other properties get null.
            /// Exclusive is true, so only listed values can be chosen.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiReference._ListofTipoReference);
                else if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(csiReference._ListofCategorie);

                return null;
            }
        }

        /// <summary>
        /// Replaces %INSTALLDIR% with the install path. A rooted result is returned unchanged; a
        /// relative one is appended to the active file path with a trailing backslash, so "foto"
        /// becomes base + "foto\". An empty Risorsa returns the base path alone.
        /// </summary>
        public string getPath()
        {
            string ret = "";
            string path2 = Risorsa.Replace("%INSTALLDIR%",component.edsPath);
            if (Path.IsPathRooted(path2))
                return path2;

            if (!path2.Equals(""))
                ret = component.getActiveFileName(3) + path2 + "\\";
            else
                ret = component.getActiveFileName(3);

            return ret;
        }

        public void selezionaOrigine()
        {
            string path = component.getActiveFileName(3);
            string filename;
            // The dialog starts in the active file folder and lists image and video files. An
            // empty result leaves Risorsa unchanged.
            filename = csiActionCommand.OpenFileDialog(component, this, "Seleziona origine", "Immagini(*.jpg;*.png;*.bmp)|*.jpg;*.png;*.bmp|Video(*.avi)|*.avi", path);
            if (!filename.Equals(""))
                Risorsa = filename;
        }

        public void open()
        {
            // The extension checks are case-sensitive, so ".JPG" does not match the image branch
            // and falls through to the URL or file handling.
            string ext = Path.GetExtension(Risorsa);
            if(ext.Equals(".jpg") || ext.Equals(".png") || ext.Equals(".bmp"))
                csiActionCommand.ShowMedia(component, this, Nome + " " + Descrizione, Risorsa);
            else if(ext.Equals(".dwg") || ext.Equals(".dxf"))
            {
                // For .dwg and .dxf, the single drawing object is made to exist first, and the CAD
                // view opens only if drawing object 1 is found.
                component.checkSingleObj(selbeZa.csiObject.csiObjectTypes.IW_DISEG);
                csiDisegno oDoc = (csiDisegno)component.getObject(selbeZa.csiObject.csiObjectTypes.IW_DISEG, 1);
                if (oDoc != null)
                {
                    csiActionCommand.ShowCAD(component, this,(int)selbeZa.csiObject.csiObjectTypes.IW_DISEG,0,0);
                }
            }
            else if (Risorsa.StartsWith("http"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = (int)csiActionCommand.edsCommands.openUrl;
                ac.title = this.Descrizione;
                ac.filename = Risorsa;
                component.switchCommand(ac);
            }
            else
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = (int)csiActionCommand.edsCommands.openFile;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.filename = Risorsa; 
                component.switchCommand(ac);
            }
        }

        #endregion
    }

    /// <summary>
    /// Default category, type and name radix for a new object. The one-argument constructor sets
    /// the category to "Varie"; the radix stays null unless the three-argument constructor is used.
    /// </summary>
    public class csiTypeObject
    {
        public string defaultCategoriaTipologia;
        public string defaultTipologia;
        public string defaultRadixName;

        public csiTypeObject()
        {
        }

        public csiTypeObject(string defaultTipologia)
        {
            this.defaultTipologia = defaultTipologia;
            this.defaultCategoriaTipologia = "Varie";
        }

        public csiTypeObject(string defaultCategoriaTipologia, string defaultTipologia)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
        }

        public csiTypeObject(string defaultCategoriaTipologia, string defaultTipologia, string defaultRadixName)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
            this.defaultRadixName = defaultRadixName;
        }
    }

    /// <summary>
    /// The drawing object type, with fixed names and a type number. Of the constructors, only the
    /// one given bInit = true calls `init`.
    /// </summary>
    public class csiDisegno : csiObject
    {


        public csiDisegno(csiComponent component)
            : base(component, 0)
        {
        }

        public csiDisegno(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiDisegno(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }


        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        #region CSI Implementation

        public override string objectName()
        {
            return "Disegno";
        }

        public override string objectListName()
        {
            return "Disegni";
        }
        
        public override int csiType()
        {
            return 159;
        }
               
        #endregion

        public override void draw(csiDrawMode mode)
        {
        }
    }
}
