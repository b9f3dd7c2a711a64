// The EPANET network of a model: built element by element, written as and read from an .inp file, and the
// errors (.rpt) and per-period node and link results (binary .out) of the epanet2d run read back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Each .inp section is held as a list that getAsInpFile writes out and import fills back in.
    /// nodeNames and linkNames let loadErrors tie a report error to the model element. loadOutput
    /// fills the per-period result arrays.
    /// </summary>
    public class EPANET
    {
        /// <summary>
        /// The last five entries are the units that isUS treats as US; the others are metric flows.
        /// </summary>
        public static string[] _ListofUnitsRP = new string[] { "LPS", "LPM", "MLD", "CMH", "CMD", "CFS", "GPM", "MGD", "IMGD", "AFD" };
        public static string[] _ListofHeadLoss = new string[] { "H-W", "D-W", "C-M" };

        public class Options
        {
            public string UNITS = "LPS";
            public string HEADLOSS = "H-W";
            public string DURATION = "24:00";
            public string HYDRAULIC_TIMESTEP = "1:00";
            public string PATTERN_TIMESTEP = "1:00";
            public string REPORT_TIMESTEP = "1:00";
        }

        /// <summary>
        /// hasCoord is set only by addCoord, and only junctions with it get a line under
        /// [COORDINATES].
        /// </summary>
        public class Junction { public string ID, DemandPattern = "", Tag = ""; public double Elevation, BaseDemand, x, y; public bool hasCoord; }
        public class Reservoir { public string ID, Pattern = "", Tag = ""; public double Head; }
        /// <summary>
        /// Tanks, pumps and valves keep their raw tokens in data and are written back joined by
        /// tabs; on import, data[0] is the ID.
        /// </summary>
        public class Tank { public string ID; public string[] data; }
        public class Pipe { public string ID, Node1, Node2, Status = "Open", Tag = ""; public double Length, Diameter, Roughness, MinorLoss; }
        public class Pump { public string ID; public string[] data; }
        public class Valve { public string ID; public string[] data; }
        public class Emitter { public string ID; public double FlowCoefficient; }
        public class Reaction { public string Type, ID; public double Value; }
        public class Control { public string Description; }
        public class Rule { public string Description; }
        public class Quality { public string ID; public double InitialQuality; }
        public class Source { public string ID, Type, Pattern = ""; public double Quality; }
        public class Pattern { public string ID; public List<double> Multipliers = new List<double>(); }
        public class Curve { public string ID; public List<double> X = new List<double>(), Y = new List<double>(); }
        public class linkPoint { public string Name; public double x, y, z; }
        public class BackdropEntry { public string command; public string[] parameters; }
        /// <summary>
        /// link holds the model tag of the first element that the error text names; it is empty
        /// when no tagged element is named.
        /// </summary>
        public class MsgError { public int code; public string message = "", bodymessage = "", link = ""; }

        public string title = "";
        public Options options = new Options();
        public List<Junction> junctions = new List<Junction>();
        public List<Reservoir> reservoirs = new List<Reservoir>();
        public List<Tank> tanks = new List<Tank>();
        public List<Pipe> pipes = new List<Pipe>();
        public List<Pump> pumps = new List<Pump>();
        public List<Valve> valves = new List<Valve>();
        public List<Emitter> emitters = new List<Emitter>();
        public List<Reaction> reactions = new List<Reaction>();
        public List<Control> controls = new List<Control>();
        public List<Rule> rules = new List<Rule>();
        public List<Quality> quality = new List<Quality>();
        public List<Source> sources = new List<Source>();
        public List<Pattern> patterns = new List<Pattern>();
        public List<Curve> curves = new List<Curve>();
        public List<linkPoint> vertices = new List<linkPoint>();
        public List<BackdropEntry> backdrop = new List<BackdropEntry>();
        public List<MsgError> errors = new List<MsgError>();
        /// <summary>
        /// The last lines written by getAsInpFile or passed to import.
        /// </summary>
        public string[] INP;

        // EPANET ID -> link name of the model object it was built from
        public Dictionary<string, string> nodeNames = new Dictionary<string, string>();
        /// <summary>
        /// addJunction and addReservoir fill nodeNames, and addPipe fills linkNames. Elements read
        /// by import get an empty tag, which loadErrors skips.
        /// </summary>
        public Dictionary<string, string> linkNames = new Dictionary<string, string>();

        /// <summary>
        /// RepStart and RepStep come from the output header; NnodeResults and NlinkResults are the
        /// counts in the last file read.
        /// </summary>
        public int Nperiods, RepStart, RepStep, NnodeResults, NlinkResults;
        public string[] nodeNamesResults, linkNamesResults;
        // [period, node, 0..3] = demand, head, pressure, quality
        public double[,,] nodesResultData;
        // [period, link, 0..7] = flow, velocity, headloss, quality, status, setting, reaction rate, friction factor
        public double[,,] linksResultData;

        static readonly CultureInfo ci = CultureInfo.InvariantCulture;
        /// <summary>
        /// Invariant culture, up to six decimals and no trailing zeros: 1.5 gives "1.5" and
        /// 0.1234567 gives "0.123457".
        /// </summary>
        static string f(double v) { return v.ToString("0.######", ci); }
        /// <summary>
        /// Invariant parse, so "2.5" is read whatever the machine culture; malformed text throws
        /// FormatException.
        /// </summary>
        static double d(string s) { return double.Parse(s, ci); }

        #region build
        /// <summary>
        /// A repeated ID returns null and keeps the first junction unchanged.
        /// </summary>
        public Junction addJunction(string ID, double elevation, double demand, string pattern, string tag)
        {
            if (findJunction(ID) != null) return null;
            Junction j = new Junction { ID = ID, Elevation = elevation, BaseDemand = demand, DemandPattern = pattern ?? "", Tag = tag ?? "" };
            junctions.Add(j);
            nodeNames[ID] = j.Tag;
            return j;
        }

        public Reservoir addReservoir(string ID, double head, string pattern, string tag)
        {
            Reservoir r = new Reservoir { ID = ID, Head = head, Pattern = pattern ?? "", Tag = tag ?? "" };
            reservoirs.Add(r);
            nodeNames[ID] = r.Tag;
            return r;
        }

        /// <summary>
        /// A null or empty status keeps the default "Open".
        /// </summary>
        public Pipe addPipe(string ID, string node1, string node2, double length, double diameter, double roughness, double minorLoss, string status, string tag)
        {
            Pipe p = new Pipe { ID = ID, Node1 = node1, Node2 = node2, Length = length, Diameter = diameter, Roughness = roughness, MinorLoss = minorLoss, Tag = tag ?? "" };
            if (!string.IsNullOrEmpty(status)) p.Status = status;
            pipes.Add(p);
            linkNames[ID] = p.Tag;
            return p;
        }

        public void addEmitter(string ID, double K) { emitters.Add(new Emitter { ID = ID, FlowCoefficient = K }); }
        public void addReaction(string type, string ID, double value) { reactions.Add(new Reaction { Type = type, ID = ID, Value = value }); }
        public void addControl(string text) { controls.Add(new Control { Description = text }); }
        public void addRule(string text) { rules.Add(new Rule { Description = text }); }
        public void addQuality(string ID, double q) { quality.Add(new Quality { ID = ID, InitialQuality = q }); }
        public void addSource(string ID, string type, double q, string pattern) { sources.Add(new Source { ID = ID, Type = type, Quality = q, Pattern = pattern ?? "" }); }

        /// <summary>
        /// Multipliers under a repeated ID are appended, so a pattern written on several lines is
        /// joined back into one.
        /// </summary>
        public void addPattern(string ID, params double[] values)
        {
            Pattern p = patterns.Find(x => x.ID == ID);
            if (p == null) patterns.Add(p = new Pattern { ID = ID });
            p.Multipliers.AddRange(values);
        }

        /// <summary>
        /// Points are appended in call order under their ID; nothing sorts them.
        /// </summary>
        public void addCurve(string ID, double x, double y)
        {
            Curve c = curves.Find(k => k.ID == ID);
            if (c == null) curves.Add(c = new Curve { ID = ID });
            c.X.Add(x); c.Y.Add(y);
        }

        /// <summary>
        /// A known junction takes the point itself; any other ID goes to coords, including a
        /// junction that is added only later.
        /// </summary>
        public void addCoord(string ID, double x, double y)
        {
            Junction j = findJunction(ID);
            if (j != null) { j.x = x; j.y = y; j.hasCoord = true; }
            else coords[ID] = new double[] { x, y };
        }

        public void addVertex(string link, double x, double y) { vertices.Add(new linkPoint { Name = link, x = x, y = y }); }

        Dictionary<string, double[]> coords = new Dictionary<string, double[]>();

        /// <summary>The coordinates read for a node that is not a junction; null without them.</summary>
        public double[] getCoord(string ID) { double[] c; return coords.TryGetValue(ID, out c) ? c : null; }

        /// <summary>
        /// Linear search that returns the first match.
        /// </summary>
        public Junction findJunction(string ID) { return junctions.Find(j => j.ID == ID); }
        public Pipe findPipe(string ID) { return pipes.Find(p => p.ID == ID); }
        #endregion

        #region units
        /// <summary>
        /// The UNITS comparison is case-insensitive.
        /// </summary>
        bool isUS() { return Array.IndexOf(new string[] { "CFS", "GPM", "MGD", "IMGD", "AFD" }, options.UNITS.ToUpper()) >= 0; }

        public double FromSI_L(double m) { return isUS() ? m / 0.3048 : m; }
        public double ToSI_L(double v) { return isUS() ? v * 0.3048 : v; }
        /// <summary>
        /// Inches to mm; in SI the diameter is already in mm and is returned unchanged.
        /// </summary>
        public double ToSI_Diameter(double v) { return isUS() ? v * 25.4 : v; }

        /// <summary>
        /// Converts a flow in the file's unit to l/s, e.g. CMH 36 gives 36/3.6 = 10 l/s; LPS and
        /// any unknown unit come back unchanged.
        /// </summary>
        public double ToLps(double q)
        {
            switch (options.UNITS.ToUpper())
            {
                case "LPM": return q / 60;
                case "MLD": return q * 1e6 / 86400;
                case "CMH": return q / 3.6;
                case "CMD": return q / 86.4;
                case "CFS": return q * 28.316847;
                case "GPM": return q * 0.0630902;
                case "MGD": return q * 43.812636;
                case "IMGD": return q * 52.616782;
                case "AFD": return q * 14.276410;
                default: return q;
            }
        }

        /// <summary>
        /// X is treated as a flow and Y as a length, as in a head curve; values are replaced in
        /// place.
        /// </summary>
        public void ToSI(Curve c)
        {
            for (int i = 0; i < c.X.Count; i++) { c.X[i] = ToLps(c.X[i]); c.Y[i] = ToSI_L(c.Y[i]); }
        }

        // Controls and rules give their thresholds in the file's units: pressures (psi in US units), heads and levels
        // (ft), flows and demands (the file's flow unit); the model keeps metres and l/s.
        public void ToSI(Control c) { c.Description = thresholdsToSI(c.Description); }
        public void ToSI(Rule r) { r.Description = thresholdsToSI(r.Description); }

        // Each number after a word naming what it measures ("PRESSURE", "HEAD", "LEVEL", "DEMAND", "FLOW"; in a
        // control "ABOVE"/"BELOW" after a node: a tank's level, else a junction's pressure) becomes SI.
        string thresholdsToSI(string text)
        {
            // Splitting and rejoining with single spaces turns tabs into spaces. Only the first
            // number after a keyword is converted, because kind is reset after it. Example in psi:
            // "PRESSURE ABOVE 43.33" gives 43.33/0.4333 = 100 ft, times 0.3048 = 30.48 m.
            string[] t = text.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string kind = "";
            for (int i = 0; i < t.Length; i++)
            {
                string w = t[i].ToUpper();
                double v;
                // ABOVE/BELOW infer a kind only when no keyword came first; the preceding token is
                // taken as the node ID.
                if (w == "PRESSURE" || w == "HEAD" || w == "LEVEL" || w == "DEMAND" || w == "FLOW") kind = w;
                else if ((w == "ABOVE" || w == "BELOW") && kind == "" && i > 0) kind = tanks.Exists(k => k.ID == t[i - 1]) ? "LEVEL" : "PRESSURE";
                else if (kind != "" && double.TryParse(t[i], NumberStyles.Float, ci, out v))
                {
                    // 0.4333 psi per foot of water: dividing gives feet, and 0.3048 turns them
                    // into metres.
                    if (kind == "PRESSURE") v = isUS() ? v * 0.3048 / 0.4333 : v;
                    else if (kind == "HEAD" || kind == "LEVEL") v = ToSI_L(v);
                    else v = ToLps(v);
                    t[i] = f(v);
                    kind = "";
                }
            }
            return string.Join(" ", t);
        }
        #endregion

        #region inp
        /// <summary>
        /// Writes the sections in a fixed order and stores the result in INP as well. The trailing
        /// ";" on junction and pipe lines turns an empty pattern field into a comment.
        /// </summary>
        public string[] getAsInpFile()
        {
            List<string> l = new List<string>();
            l.Add("[TITLE]"); l.Add(title); l.Add("");
            l.Add("[JUNCTIONS]"); l.Add(";ID\tElev\tDemand\tPattern");
            foreach (Junction j in junctions) l.Add(string.Join("\t", j.ID, f(j.Elevation), f(j.BaseDemand), j.DemandPattern, ";"));
            l.Add(""); l.Add("[RESERVOIRS]"); l.Add(";ID\tHead\tPattern");
            foreach (Reservoir r in reservoirs) l.Add(string.Join("\t", r.ID, f(r.Head), r.Pattern, ";"));
            l.Add(""); l.Add("[TANKS]");
            foreach (Tank t in tanks) l.Add(string.Join("\t", t.data));
            l.Add(""); l.Add("[PIPES]"); l.Add(";ID\tNode1\tNode2\tLength\tDiameter\tRoughness\tMinorLoss\tStatus");
            foreach (Pipe p in pipes) l.Add(string.Join("\t", p.ID, p.Node1, p.Node2, f(p.Length), f(p.Diameter), f(p.Roughness), f(p.MinorLoss), p.Status, ";"));
            l.Add(""); l.Add("[PUMPS]");
            foreach (Pump p in pumps) l.Add(string.Join("\t", p.data));
            l.Add(""); l.Add("[VALVES]");
            foreach (Valve v in valves) l.Add(string.Join("\t", v.data));
            l.Add(""); l.Add("[EMITTERS]");
            foreach (Emitter e in emitters) l.Add(e.ID + "\t" + f(e.FlowCoefficient));
            l.Add(""); l.Add("[PATTERNS]");
            // Six multipliers per line: 8 values give a line of 6 and a line of 2, and addPattern
            // joins them again on import.
            foreach (Pattern p in patterns)
                for (int i = 0; i < p.Multipliers.Count; i += 6)
                    l.Add(p.ID + "\t" + string.Join("\t", p.Multipliers.Skip(i).Take(6).Select(f)));
            l.Add(""); l.Add("[CURVES]");
            foreach (Curve c in curves)
                for (int i = 0; i < c.X.Count; i++) l.Add(c.ID + "\t" + f(c.X[i]) + "\t" + f(c.Y[i]));
            l.Add(""); l.Add("[CONTROLS]");
            foreach (Control c in controls) l.Add(c.Description);
            l.Add(""); l.Add("[RULES]");
            // Each rule line is followed by a blank line.
            foreach (Rule r in rules) { l.Add(r.Description); l.Add(""); }
            l.Add(""); l.Add("[QUALITY]");
            foreach (Quality q in quality) l.Add(q.ID + "\t" + f(q.InitialQuality));
            l.Add(""); l.Add("[SOURCES]");
            foreach (Source s in sources) l.Add(string.Join("\t", s.ID, s.Type, f(s.Quality), s.Pattern));
            l.Add(""); l.Add("[REACTIONS]");
            foreach (Reaction r in reactions) l.Add(string.Join("\t", r.Type, r.ID, f(r.Value)));
            l.Add(""); l.Add("[TIMES]");
            l.Add("Duration\t" + options.DURATION);
            l.Add("Hydraulic Timestep\t" + options.HYDRAULIC_TIMESTEP);
            l.Add("Pattern Timestep\t" + options.PATTERN_TIMESTEP);
            l.Add("Report Timestep\t" + options.REPORT_TIMESTEP);
            l.Add(""); l.Add("[OPTIONS]");
            l.Add("Units\t" + options.UNITS);
            l.Add("Headloss\t" + options.HEADLOSS);
            l.Add(""); l.Add("[COORDINATES]");
            // Junction coordinates come first, then those of every other node kept in coords.
            foreach (Junction j in junctions) if (j.hasCoord) l.Add(string.Join("\t", j.ID, f(j.x), f(j.y)));
            foreach (KeyValuePair<string, double[]> c in coords) l.Add(string.Join("\t", c.Key, f(c.Value[0]), f(c.Value[1])));
            l.Add(""); l.Add("[VERTICES]");
            foreach (linkPoint v in vertices) l.Add(string.Join("\t", v.Name, f(v.x), f(v.y)));
            l.Add(""); l.Add("[END]");
            INP = l.ToArray();
            return INP;
        }

        /// <summary>
        /// Text after ';' is dropped, and section headers are upper-cased before they are compared.
        /// Title lines are joined with spaces, and every [RULES] line, blank ones included, becomes
        /// its own Rule. Lines in unknown sections fall through the switch.
        /// </summary>
        public void import(string[] lines)
        {
            INP = lines;
            string section = "";
            foreach (string raw in lines)
            {
                int sc = raw.IndexOf(';');
                string line = (sc >= 0 ? raw.Substring(0, sc) : raw).Trim();
                if (line.StartsWith("[")) { section = line.ToUpper(); continue; }
                if (section == "[TITLE]") { if (line != "") title = (title == "" ? line : title + " " + line); continue; }
                if (section == "[CONTROLS]") { if (line != "") addControl(line); continue; }
                if (section == "[RULES]") { rules.Add(new Rule { Description = line }); continue; }
                if (line == "") continue;
                string[] t = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (section)
                {
                    // Missing optional fields default to 0 or ""; fewer than the required fields
                    // throws IndexOutOfRangeException.
                    case "[JUNCTIONS]": addJunction(t[0], d(t[1]), t.Length > 2 ? d(t[2]) : 0, t.Length > 3 ? t[3] : "", ""); break;
                    case "[RESERVOIRS]": addReservoir(t[0], d(t[1]), t.Length > 2 ? t[2] : "", ""); break;
                    case "[TANKS]": tanks.Add(new Tank { ID = t[0], data = t }); break;
                    case "[PIPES]":
                        addPipe(t[0], t[1], t[2], d(t[3]), d(t[4]), d(t[5]), t.Length > 6 ? d(t[6]) : 0, t.Length > 7 ? t[7] : "", ""); break;
                    case "[PUMPS]": pumps.Add(new Pump { ID = t[0], data = t }); break;
                    case "[VALVES]": valves.Add(new Valve { ID = t[0], data = t }); break;
                    case "[EMITTERS]": addEmitter(t[0], d(t[1])); break;
                    case "[PATTERNS]": addPattern(t[0], t.Skip(1).Select(d).ToArray()); break;
                    case "[CURVES]": addCurve(t[0], d(t[1]), d(t[2])); break;
                    case "[QUALITY]": addQuality(t[0], d(t[1])); break;
                    case "[SOURCES]": addSource(t[0], t[1], d(t[2]), t.Length > 3 ? t[3] : ""); break;
                    // Only three-token BULK or WALL lines are kept, so a line such as "Order Bulk
                    // 1" is skipped.
                    case "[REACTIONS]": if (t.Length == 3 && (t[0].ToUpper() == "BULK" || t[0].ToUpper() == "WALL")) addReaction(t[0], t[1], d(t[2])); break;
                    // A junction's coordinates reach it only if [JUNCTIONS] came earlier in the
                    // file; otherwise they land in coords.
                    case "[COORDINATES]": addCoord(t[0], d(t[1]), d(t[2])); break;
                    case "[VERTICES]": addVertex(t[0], d(t[1]), d(t[2])); break;
                    case "[BACKDROP]": backdrop.Add(new BackdropEntry { command = t[0].ToUpper(), parameters = t.Skip(1).ToArray() }); break;
                    // Only UNITS and HEADLOSS are read, upper-cased; under [TIMES] only DURATION
                    // is read, kept as written.
                    case "[OPTIONS]":
                        if (t[0].ToUpper() == "UNITS") options.UNITS = t[1].ToUpper();
                        else if (t[0].ToUpper() == "HEADLOSS") options.HEADLOSS = t[1].ToUpper();
                        break;
                    case "[TIMES]":
                        if (t[0].ToUpper() == "DURATION") options.DURATION = t[1];
                        break;
                }
            }
        }
        #endregion

        #region results
        /// <summary>Reads the "Error nnn: ..." lines of the report; the element an error names gives its link.</summary>
        public void loadErrors(string rptFile)
        {
            // Example: "Error 233: Node J7 disconnected." gives code 233 and that message. If J7
            // maps to a non-empty tag, link takes the tag and bodymessage joins message and body.
            // A message that ends in ':' takes the next line as its body. Lines without a number
            // before the colon are skipped.
            errors.Clear();
            string[] lines = File.ReadAllLines(rptFile);
            for (int i = 0; i < lines.Length; i++)
            {
                string s = lines[i].Trim();
                int k = s.IndexOf("Error ");
                if (k < 0) continue;
                int c = s.IndexOf(':', k);
                int code;
                if (c < 0 || !int.TryParse(s.Substring(k + 6, c - k - 6).Trim(), out code)) continue;
                MsgError e = new MsgError { code = code, message = s.Substring(c + 1).Trim() };
                string body = e.message.EndsWith(":") && i + 1 < lines.Length ? lines[i + 1].Trim() : e.message;
                foreach (string w in body.Split(new char[] { ' ', '\t', '.', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string tag;
                    // nodeNames is tried before linkNames, and only the first matching word is
                    // used.
                    if ((nodeNames.TryGetValue(w, out tag) || linkNames.TryGetValue(w, out tag)) && tag != "")
                    {
                        e.link = tag;
                        e.bodymessage = e.message + " " + body;
                        break;
                    }
                }
                errors.Add(e);
            }
        }

        /// <summary>
        /// The output file must hold this value both as its first integer and as its last one.
        /// </summary>
        const int MAGIC = 516114521;

        /// <summary>
        /// Reads the binary output of a run; returns 0, the run's warning flag (6) when set, 10 for a file
        /// that is not an EPANET output, 11 when it holds no period.
        /// </summary>
        public int loadOutput(Stream stream, bool bLeaveOpen)
        {
            // The stream must be seekable, since Length and Seek are used; bLeaveOpen decides
            // whether disposing the reader closes it.
            using (BinaryReader r = new BinaryReader(stream, Encoding.ASCII, bLeaveOpen))
            {
                // A stream shorter than the fixed header, or one with the wrong first integer,
                // gives 10 before anything is stored.
                if (stream.Length < 28 + 15 * 4 || r.ReadInt32() != MAGIC) return 10;
                r.ReadInt32();
                int nNodes = r.ReadInt32(), nTanks = r.ReadInt32(), nLinks = r.ReadInt32(), nPumps = r.ReadInt32();
                for (int i = 0; i < 6; i++) r.ReadInt32();
                RepStart = r.ReadInt32(); RepStep = r.ReadInt32(); r.ReadInt32();
                // Skips fixed-size text fields that are not used here.
                r.ReadBytes(3 * 80 + 2 * 260 + 2 * 32);
                nodeNamesResults = new string[nNodes];
                // Each ID is a 32-byte field, cut at its first zero byte and trimmed.
                for (int i = 0; i < nNodes; i++) nodeNamesResults[i] = id(r.ReadBytes(32));
                linkNamesResults = new string[nLinks];
                for (int i = 0; i < nLinks; i++) linkNamesResults[i] = id(r.ReadBytes(32));
                // Skips the 4-byte per-element values between the IDs and the results; their byte
                // count follows from the element counts just read.
                r.ReadBytes(4 * (3 * nLinks + 2 * nTanks + nNodes + 2 * nLinks));
                r.ReadBytes(4 * (7 * nPumps + 1));
                // Remembered so that reading can return here after the closing block at the end of
                // the file.
                long results = stream.Position;

                // The last 12 bytes hold the period count, the warning flag and the closing MAGIC.
                stream.Seek(-12, SeekOrigin.End);
                Nperiods = r.ReadInt32();
                int warning = r.ReadInt32();
                if (r.ReadInt32() != MAGIC) return 10;
                // The counts are stored even when 11 is returned, but the result arrays keep
                // whatever they held before.
                NnodeResults = nNodes; NlinkResults = nLinks;
                if (Nperiods <= 0) return 11;

                // In each period, all nodes' values of one variable come before the next variable;
                // links follow nodes. Each 4-byte float is widened to double, so
                // linksResultData[p, n, 1] is the velocity of link n in period p.
                stream.Seek(results, SeekOrigin.Begin);
                nodesResultData = new double[Nperiods, nNodes, 4];
                linksResultData = new double[Nperiods, nLinks, 8];
                for (int p = 0; p < Nperiods; p++)
                {
                    for (int k = 0; k < 4; k++)
                        for (int n = 0; n < nNodes; n++) nodesResultData[p, n, k] = r.ReadSingle();
                    for (int k = 0; k < 8; k++)
                        for (int n = 0; n < nLinks; n++) linksResultData[p, n, k] = r.ReadSingle();
                }
                // The warning flag is reported only after all results have been read.
                return warning != 0 ? 6 : 0;
            }
        }

        /// <summary>
        /// A field with no zero byte is decoded over its whole length.
        /// </summary>
        static string id(byte[] b)
        {
            int n = Array.IndexOf(b, (byte)0);
            return Encoding.ASCII.GetString(b, 0, n < 0 ? b.Length : n).Trim();
        }
        #endregion
    }
}
