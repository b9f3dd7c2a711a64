// Word (.docx) backend of csiPrintDocument: opens a template, replaces brace placeholders in body, tables, headers and footers,
// expands marked tables row by row, inserts other documents and saves (DocumentFormat.OpenXml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace selbeZa
{
    public class Wordprocessor
    {
        /// <summary>
        /// A table whose first cell reads "{Name}" or "{Name|filter}" ("{Archivio.Name}" for an archive type): its last row is
        /// repeated once per object, with every "{Obj.Var}" of the copy k written "{Obj.Var$k}" (the k-th object, csiParser).
        /// </summary>
        public class csiInfoTable
        {
            public Table table;
            public string objectname = "";
            public string filter = "";
            public bool bArchivio;
            public int list_ot_type;
            public int numR;
            public int[] indexes;
        }

        WordprocessingDocument doc;
        public Body body;
        public string pathInclude = "";
        public Dictionary<string, string> uservars;

        static readonly Regex marker = new Regex(@"^\{(Archivio\.)?(\w+)(\|(.*))?\}$");
        static readonly Regex placeholder = new Regex(@"\{(\w+(\.\w+)+)\}");
        static readonly Regex include = new Regex(@"\{INCLUDE\s([\w|\.]+)\}");

        public void open(string filename)
        {
            doc = WordprocessingDocument.Open(filename, true);
            body = doc.MainDocumentPart.Document.Body;
        }

        public void save() { doc.MainDocumentPart.Document.Save(); }

        public void close()
        {
            doc.Dispose();
            doc = null;
        }

        public IEnumerable<FieldCode> getMergeFields() { return body.Descendants<FieldCode>().ToList(); }

        public void updateAllFields()
        {
            DocumentSettingsPart sp = doc.MainDocumentPart.DocumentSettingsPart ?? doc.MainDocumentPart.AddNewPart<DocumentSettingsPart>();
            if (sp.Settings == null) sp.Settings = new Settings();
            sp.Settings.RemoveAllChildren<UpdateFieldsOnOpen>();
            sp.Settings.Append(new UpdateFieldsOnOpen { Val = true });
            sp.Settings.Save();
        }

        // The text of the paragraph is replaced as a whole and put in its first run, so placeholders split over runs are found.
        static void replaceIn(IEnumerable<Paragraph> paragraphs, Regex regex, MatchEvaluator fc)
        {
            foreach (Paragraph p in paragraphs.ToList())
            {
                List<Text> texts = p.Descendants<Text>().ToList();
                if (texts.Count == 0) continue;
                string old = string.Concat(texts.Select(t => t.Text));
                if (!regex.IsMatch(old)) continue;
                texts[0].Text = regex.Replace(old, fc);
                texts[0].Space = SpaceProcessingModeValues.Preserve;
                foreach (Text t in texts.Skip(1)) t.Text = "";
            }
        }

        public void replacePatternInParagraph(Regex regex, MatchEvaluator fc) { replaceIn(body.Descendants<Paragraph>(), regex, fc); }

        public void replaceConditionInParagraph(Regex regex, MatchEvaluator fc) { replacePatternInParagraph(regex, fc); }

        public void replacePatternInTable(Table table, Regex regex, MatchEvaluator fc) { replaceIn(table.Descendants<Paragraph>(), regex, fc); }

        public void replacePatternInHeader(Regex regex, MatchEvaluator fc)
        {
            foreach (HeaderPart h in doc.MainDocumentPart.HeaderParts) { replaceIn(h.Header.Descendants<Paragraph>(), regex, fc); h.Header.Save(); }
        }

        public void replacePatternInFooter(Regex regex, MatchEvaluator fc)
        {
            foreach (FooterPart f in doc.MainDocumentPart.FooterParts) { replaceIn(f.Footer.Descendants<Paragraph>(), regex, fc); f.Footer.Save(); }
        }

        public void replaceTextInBody(string text, string replace)
        {
            replacePatternInParagraph(new Regex(Regex.Escape(text)), m => replace);
        }

        /// <summary>Body paragraphs with no text, picture or break go.</summary>
        public void removeEmptyParagraphs()
        {
            foreach (Paragraph p in body.Elements<Paragraph>().ToList())
                if (p.InnerText.Trim() == "" && !p.Descendants<Drawing>().Any() && !p.Descendants<Break>().Any() && !p.Descendants<SectionProperties>().Any())
                    p.Remove();
        }

        /// <summary>The body of another document appended at the end (its own section properties left out).</summary>
        public void insertDoc(string filename)
        {
            using (WordprocessingDocument other = WordprocessingDocument.Open(filename, false))
            {
                OpenXmlElement last = body.Elements<SectionProperties>().LastOrDefault();
                foreach (OpenXmlElement e in other.MainDocumentPart.Document.Body.Elements().Where(x => !(x is SectionProperties)))
                {
                    if (last != null) body.InsertBefore(e.CloneNode(true), last);
                    else body.Append(e.CloneNode(true));
                }
            }
        }

        /// <summary>Another document appended whole (as an embedded chunk Word merges with its own formatting).</summary>
        public void addfile(string filename)
        {
            string id = "AltChunk" + Guid.NewGuid().ToString("N");
            AlternativeFormatImportPart chunk = doc.MainDocumentPart.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.WordprocessingML, id);
            using (FileStream fs = File.OpenRead(filename)) chunk.FeedData(fs);
            AltChunk alt = new AltChunk { Id = id };
            OpenXmlElement last = body.Elements<SectionProperties>().LastOrDefault();
            if (last != null) body.InsertBefore(alt, last); else body.Append(alt);
        }

        /// <summary>"{INCLUDE file}" paragraphs: the file (in pathInclude) is inserted there and the paragraph goes.</summary>
        public void replaceInclude()
        {
            foreach (Paragraph p in body.Elements<Paragraph>().ToList())
            {
                Match m = include.Match(p.InnerText.Trim());
                if (!m.Success) continue;
                string f = Path.Combine(pathInclude ?? "", m.Groups[1].Value);
                if (!File.Exists(f)) continue;
                using (WordprocessingDocument other = WordprocessingDocument.Open(f, false))
                    foreach (OpenXmlElement e in other.MainDocumentPart.Document.Body.Elements().Where(x => !(x is SectionProperties)))
                        p.InsertBeforeSelf(e.CloneNode(true));
                p.Remove();
            }
        }

        /// <summary>The marked tables of the body, with their object name, filter and row count as the template has them.</summary>
        public csiInfoTable[] extractCsiTables(Func<string, int> getType)
        {
            List<csiInfoTable> l = new List<csiInfoTable>();
            foreach (Table t in body.Descendants<Table>())
            {
                TableCell c = t.Descendants<TableCell>().FirstOrDefault();
                Match m = c == null ? Match.Empty : marker.Match(c.InnerText.Trim());
                if (!m.Success || getType("{" + m.Groups[2].Value + "}") <= 0) continue;
                l.Add(new csiInfoTable { table = t, bArchivio = m.Groups[1].Success, objectname = m.Groups[2].Value, filter = m.Groups[4].Value, numR = 0, indexes = new int[0] });
            }
            return l.ToArray();
        }

        /// <summary>Each table loses its marker row and gets its last row once per object (numR rows).</summary>
        public void expandCsiTables(csiInfoTable[] tables)
        {
            foreach (csiInfoTable info in tables)
            {
                List<TableRow> rows = info.table.Elements<TableRow>().ToList();
                if (rows.Count < 2) continue;
                rows[0].Remove();
                TableRow tpl = rows[rows.Count - 1];
                OpenXmlElement after = tpl;
                for (int k = 1; k <= info.numR; k++)
                {
                    TableRow r = (TableRow)tpl.CloneNode(true);
                    replaceIn(r.Descendants<Paragraph>(), placeholder, mm => "{" + mm.Groups[1].Value + "$" + k + "}");
                    after = info.table.InsertAfter(r, after);
                }
                tpl.Remove();
            }
        }
    }
}
