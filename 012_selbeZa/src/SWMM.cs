// The SWMM 5 model as text: builds and reads the .inp file, reads the errors of the .rpt report and the results of the binary .out file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Holds an SWMM model as lists of objects plus rows already formatted as .inp text. The add
    /// methods fill them, getAsInpFile writes them section by section, and import fills them from
    /// text. loadErrors and loadOutput attach the report messages and binary results to the same
    /// instance, using its names to find objects.
    /// </summary>
    public class SWMM
    {
        public static string[] _ListofInfiltrationRD = new string[] { "Horton", "Horton modificato" };
        public static string[] _ListofShapesRD = new string[] { "Circolare", "Ovoidale", "Scatolare", "Rettangolare", "Trapezia" };
        public static string[] _ListofRoutingRD = new string[] { "Onda cinematica", "Onda dinamica", "Moto stazionario" };
        public static string[] _ListofLinkOffsetRD = new string[] { "Elevazione", "Profondità" };

        /// <summary>
        /// Each of these arrays matches, index by index, the display list above it with the same
        /// meaning; map depends on that order.
        /// </summary>
        static readonly string[] infiltrationSWMM = { "HORTON", "MODIFIED_HORTON" };
        static readonly string[] routingSWMM = { "KINWAVE", "DYNWAVE", "STEADY" };
        static readonly string[] offsetSWMM = { "ELEVATION", "DEPTH" };

        /// <summary>
        /// Finds s in from and returns the entry at the same index in to; a value that is not
        /// listed falls back to the first entry. For example, "Onda dinamica" gives "DYNWAVE", and
        /// an unlisted name gives "KINWAVE".
        /// </summary>
        static string map(string s, string[] from, string[] to) { int i = Array.IndexOf(from, s); return to[i < 0 ? 0 : i]; }

        public static string InfiltrationModelRD2SWMM(string s) { return map(s, _ListofInfiltrationRD, infiltrationSWMM); }
        public static string InfiltrationModelSWMM2RD(string s) { return map(s, infiltrationSWMM, _ListofInfiltrationRD); }
        public static string RoutingModelRD2SWMM(string s) { return map(s, _ListofRoutingRD, routingSWMM); }
        public static string LinkOffsetRD2SWMM(string s) { return map(s, _ListofLinkOffsetRD, offsetSWMM); }

        static readonly CultureInfo ci = CultureInfo.InvariantCulture;
        /// <summary>
        /// Uses the invariant culture, so the decimal mark is always '.', with at most six decimals
        /// and no trailing zeros. For example, 2.5 gives "2.5" and 1.0000004 gives "1".
        /// </summary>
        static string f(double v) { return v.ToString("0.######", ci); }

        #region model objects
        /// <summary>
        /// Field names match the keywords of the OPTIONS section; getAsInpFile writes each one as
        /// "KEY value", and import reads back only four of them.
        /// </summary>
        public class Options
        {
            public string FLOW_UNITS = "LPS", INFILTRATION = "HORTON", FLOW_ROUTING = "KINWAVE", LINK_OFFSETS = "DEPTH", FORCE_MAIN_EQUATION = "H-W";
            public bool IGNORE_RAINFALL, IGNORE_SNOWMELT, IGNORE_GROUNDWATER, IGNORE_ROUTING, IGNORE_QUALITY, ALLOW_PONDING, SKIP_STEADY_STATE;
            /// <summary>
            /// Dates default to the day the object is created and are written as MM/dd/yyyy.
            /// </summary>
            public DateTime START_DATE = DateTime.Today, END_DATE = DateTime.Today, REPORT_START_DATE = DateTime.Today;
            public string START_TIME = "00:00:00", END_TIME = "06:00:00", REPORT_START_TIME = "00:00:00";
            public string SWEEP_START = "01/01", SWEEP_END = "12/31";
            public double DRY_DAYS;
            /// <summary>
            /// Time steps are kept as text and written as they are.
            /// </summary>
            public string REPORT_STEP = "00:15:00", WET_STEP = "00:05:00", DRY_STEP = "01:00:00", ROUTING_STEP = "0:00:30";
            public double LENGTHENING_STEP, VARIABLE_STEP = 0.75, MIN_SURFAREA, MIN_SLOPE;
            public string INERTIAL_DAMPING = "PARTIAL", NORMAL_FLOW_LIMITED = "BOTH", TEMPDIR = "";
        }

        /// <summary>
        /// The value in source is the name of the time series the gauge reads; scf is written right
        /// after the interval.
        /// </summary>
        public class RainGage { public string name, format, interval, source; public double scf; }

        public class Subcatchment
        {
            public string Name, Rgage, OutID, Tag;
            public double Area, PercImperv, Width, Slope, CurbLen;
            /// <summary>
            /// Filled by import from the POLYGONS section; getAsInpFile does not write these
            /// points, since its Polygons section comes from the separate polygons list.
            /// </summary>
            public List<point3D> vertices = new List<point3D>();
        }

        /// <summary>
        /// Tag defaults to "" so that the TAGS section can skip untagged nodes; x and y stay 0
        /// until addCoord or the caller sets them.
        /// </summary>
        public class Node { public string Name, Tag = ""; public double x, y, Elev, Ymax; }

        public class Junction : Node { public double Y0, Ysur, Apond; }

        public class Outfall : Node { public bool Gated; }

        /// <summary>
        /// The shape text is the storage curve part of the STORAGE row, written between Y0 and the
        /// two trailing zeros.
        /// </summary>
        public class Storage : Node { public double Y0; public string shape = ""; }

        /// <summary>
        /// This base class also serves orifices, weirs and outlets, which live in otherLinks and
        /// keep the rest of their data as text rows.
        /// </summary>
        public class Link { public string Name, Node1, Node2, Tag = ""; public List<point3D> vertices = new List<point3D>(); }

        public class Conduit : Link { public double Length, Roughness, InOffset, OutOffset, InitFlow; }

        public class TimeSerie
        {
            public string Name, Date, Time; public double Value;
            public TimeSerie(string name, string date, string time, string unused, double value) { Name = name; Date = date; Time = time; Value = value; }
        }

        public class Curve
        {
            public string Name, Type; public List<double[]> points = new List<double[]>();
            public Curve(string name, string type) { Name = name; Type = type; }
            public void addPoint(double x, double y) { points.Add(new double[] { x, y }); }
        }

        public class Pattern
        {
            public string Name, Type; public List<double> Multiplier = new List<double>();
            public Pattern(string name, string type) { Name = name; Type = type; }
        }

        public class linkPoint
        {
            public string name; public double x, y;
            public linkPoint(string name, double x, double y) { this.name = name; this.x = x; this.y = y; }
        }

        /// <summary>
        /// The level is 1 for ERROR and 2 for WARNING; link takes the Tag of the node or link named
        /// in the message.
        /// </summary>
        public class MsgError { public int code, level; public string message = "", bodymessage = "", link = ""; }
        #endregion

        public string title = "";
        public Options options = new Options();
        public List<RainGage> raingages = new List<RainGage>();
        public List<Subcatchment> subcatchments = new List<Subcatchment>();
        public List<Junction> junctions = new List<Junction>();
        public List<Outfall> outfalls = new List<Outfall>();
        public List<Storage> storages = new List<Storage>();
        public List<Conduit> conduits = new List<Conduit>();
        public List<Link> otherLinks = new List<Link>();
        public List<TimeSerie> timeseries = new List<TimeSerie>();
        public List<Curve> curves = new List<Curve>();
        public List<Pattern> patterns = new List<Pattern>();
        public List<linkPoint> polygons = new List<linkPoint>();
        public List<MsgError> errors = new List<MsgError>();
        /// <summary>
        /// These rows are already .inp text. getAsInpFile writes them as they are, and import never
        /// fills them.
        /// </summary>
        readonly List<string> subareas = new List<string>(), infiltration = new List<string>(), xsections = new List<string>(), inflows = new List<string>();
        readonly List<string> orifices = new List<string>(), weirs = new List<string>(), outlets = new List<string>();
        /// <summary>
        /// Stays null until setMap is called; the MAP section is written only after that.
        /// </summary>
        double[] mapBounds;

        #region building
        /// <summary>
        /// The order is x1, y1, x2, y2, written as DIMENSIONS in that order.
        /// </summary>
        public void setMap(double x1, double y1, double x2, double y2) { mapBounds = new double[] { x1, y1, x2, y2 }; }

        /// <summary>A gage added again under the same name replaces the first one.</summary>
        public void addRainGageTimeSeries(string name, string format, string interval, double scf, string serie)
        {
            // The old gauge is removed before the new one is added, so names stay unique; the
            // replacement moves to the end of the list and of the RAINGAGES section.
            raingages.RemoveAll(r => r.name == name);
            raingages.Add(new RainGage { name = name, format = format, interval = interval, scf = scf, source = serie });
        }

        /// <summary>
        /// The date is left empty; getAsInpFile removes the double space this leaves in the row.
        /// </summary>
        public void addTimeSerieTIME(string serie, string time, double value) { timeseries.Add(new TimeSerie(serie, "", time, "", value)); }

        public void addSubcatchment(string name, string rgage, string outlet, double area, double imperv, double width, double slope, double curbLen, string tag)
        {
            subcatchments.Add(new Subcatchment { Name = name, Rgage = rgage, OutID = outlet, Area = area, PercImperv = imperv, Width = width, Slope = slope, CurbLen = curbLen, Tag = tag });
        }

        public void addSubarea(string name, double nImperv, double nPerv, double sImperv, double sPerv, double pctZero, string routeTo)
        {
            subareas.Add(string.Join(" ", name, f(nImperv), f(nPerv), f(sImperv), f(sPerv), f(pctZero), routeTo));
        }

        public void addInfiltrationHorton(string name, double maxRate, double minRate, double decay, double dryTime, double maxInfil)
        {
            infiltration.Add(string.Join(" ", name, f(maxRate), f(minRate), f(decay), f(dryTime), f(maxInfil)));
        }

        /// <summary>
        /// Returns the new junction so the caller can set x, y or Tag on it directly.
        /// </summary>
        public Junction addJunction(string name, double elev, double ymax, double y0, double ysur, double apond, string tag)
        {
            Junction j = new Junction { Name = name, Elev = elev, Ymax = ymax, Y0 = y0, Ysur = ysur, Apond = apond, Tag = tag };
            junctions.Add(j);
            return j;
        }

        public Outfall addOutfallFree(string name, double elev, bool gated, string tag)
        {
            Outfall o = new Outfall { Name = name, Elev = elev, Gated = gated, Tag = tag };
            outfalls.Add(o);
            return o;
        }

        public Storage addStoragePyramidal(string name, double elev, double ymax, double y0, string tag, double L, double W)
        {
            // A FUNCTIONAL curve with coefficient 0, exponent 0 and constant L*W gives a constant
            // surface area. For example, L = 4 and W = 3 give "FUNCTIONAL 0 0 12".
            return addStorage(new Storage { Name = name, Elev = elev, Ymax = ymax, Y0 = y0, Tag = tag, shape = "FUNCTIONAL 0 0 " + f(L * W) });
        }

        public Storage addStorageCylindrical(string name, double elev, double ymax, double y0, string tag, double D)
        {
            // The constant area is the circle's, pi*D²/4. For example, D = 2 gives "FUNCTIONAL 0 0
            // 3.141593".
            return addStorage(new Storage { Name = name, Elev = elev, Ymax = ymax, Y0 = y0, Tag = tag, shape = "FUNCTIONAL 0 0 " + f(Math.PI * D * D / 4) });
        }

        Storage addStorage(Storage s) { storages.Add(s); return s; }

        /// <summary>
        /// A direct inflow row: constituent FLOW, no time series (""), type FLOW, both factors 1.0
        /// and baseline Q.
        /// </summary>
        public void addInflow(string node, double Q) { inflows.Add(node + " FLOW \"\" FLOW 1.0 1.0 " + f(Q)); }

        public Node findNode(string name)
        {
            // Searches junctions, then outfalls, then storages, and returns the first exact,
            // case-sensitive name match, or null.
            return junctions.Cast<Node>().Concat(outfalls).Concat(storages).FirstOrDefault(n => n.Name.Equals(name));
        }

        public Junction findJunction(double x, double y, double tol)
        {
            // The tolerance is a square box, not a circle: with tol 0.5, a junction at (x + 0.4, y
            // - 0.5) matches.
            return junctions.FirstOrDefault(j => Math.Abs(j.x - x) <= tol && Math.Abs(j.y - y) <= tol);
        }

        public void addCoord(string node, double x, double y)
        {
            // An unknown name is ignored, so import keeps coordinates only when COORDINATES comes
            // after the node sections.
            Node n = findNode(node);
            if (n == null) return;
            n.x = x;
            n.y = y;
        }

        /// <summary>
        /// Searches conduits first, then the other links.
        /// </summary>
        Link findLink(string name) { return conduits.Cast<Link>().Concat(otherLinks).FirstOrDefault(l => l.Name.Equals(name)); }

        public void addVertex(string link, double x, double y)
        {
            Link l = findLink(link);
            // Vertices are appended in call order, which becomes their order along the link
            // between its two end nodes.
            if (l != null) l.vertices.Add(new point3D(x, y));
        }

        /// <summary>
        /// Builds the polyline as start node, vertices, end node; a node that cannot be found is
        /// left out, so the array can be shorter.
        /// </summary>
        public point3D[] getLinkPolyline(Conduit c)
        {
            List<point3D> l = new List<point3D>();
            Node a = findNode(c.Node1), b = findNode(c.Node2);
            if (a != null) l.Add(new point3D(a.x, a.y));
            l.AddRange(c.vertices);
            if (b != null) l.Add(new point3D(b.x, b.y));
            return l.ToArray();
        }

        /// <summary>Offsets are invert elevations or depths above the node, as LINK_OFFSETS says.</summary>
        public Conduit addConduit(string name, string n1, string n2, double L, double roughness, double inOffset, double outOffset, double initFlow, string tag)
        {
            Conduit c = new Conduit { Name = name, Node1 = n1, Node2 = n2, Length = L, Roughness = roughness, InOffset = inOffset, OutOffset = outOffset, InitFlow = initFlow, Tag = tag };
            conduits.Add(c);
            return c;
        }

        void addLink(List<string> section, string name, string n1, string n2, string tag, string data)
        {
            // The Link object carries the name and tag for findLink, TAGS and VERTICES; the
            // section row built below carries the rest.
            otherLinks.Add(new Link { Name = name, Node1 = n1, Node2 = n2, Tag = tag });
            section.Add(string.Join(" ", name, n1, n2, data));
        }

        public void addOrifice(string name, string n1, string n2, string type, string shape, string tag)
        {
            // Orifice row: type, offset 0, discharge coefficient 0.65, no flap gate, close time 0.
            // The cross-section geometry is fixed at 1.
            addLink(orifices, name, n1, n2, tag, type + " 0 0.65 NO 0");
            xsections.Add(name + " " + shape + " 1 0 0 0");
        }

        public void addWeir(string name, string n1, string n2, string type, string tag)
        {
            // Weir row: type, crest height 0, coefficient 3.33, no flap gate, then 0 end
            // contractions and end coefficient 0. The opening is a 1 by 1 RECT_OPEN.
            addLink(weirs, name, n1, n2, tag, type + " 0 3.33 NO 0 0");
            xsections.Add(name + " RECT_OPEN 1 1 0 0");
        }

        public void addFunctionalOutlet(string name, string n1, string n2, double offset, double C1, double C2, bool flapGate, string tag)
        {
            // Outflow is C1 times depth raised to C2, with the flap gate written as YES or NO.
            addLink(outlets, name, n1, n2, tag, f(offset) + " FUNCTIONAL/DEPTH " + f(C1) + " " + f(C2) + (flapGate ? " YES" : " NO"));
        }

        void xsection(string link, string shape, double g1, double g2, double g3, double g4)
        {
            // The final "1" is the number of barrels.
            xsections.Add(string.Join(" ", link, shape, f(g1), f(g2), f(g3), f(g4), "1"));
        }

        public void addXSectionCircular(string link, double D) { xsection(link, "CIRCULAR", D, 0, 0, 0); }

        public void addXSectionEgg(string link, double H) { xsection(link, "EGG", H, 0, 0, 0); }

        /// <summary>Geometry as SWMM takes it: the full height first, then the width.</summary>
        public void addXSectionRectangularClosed(string link, double H, double B) { xsection(link, "RECT_CLOSED", H, B, 0, 0); }

        public void addXSectionRectangularOpen(string link, double H, double B) { xsection(link, "RECT_OPEN", H, B, 0, 0); }

        /// <summary>
        /// For TRAPEZOIDAL, left and right are the side slopes placed in the third and fourth
        /// geometry fields.
        /// </summary>
        public void addXSectionTrapezoidal(string link, double H, double B, double left, double right) { xsection(link, "TRAPEZOIDAL", H, B, left, right); }
        #endregion

        #region .inp text
        static string yn(bool b) { return b ? "YES" : "NO"; }

        public string[] getAsInpFile()
        {
            List<string> l = new List<string>();
            // Writes the header, its rows and a blank line, but skips sections with no rows. TITLE
            // always has one row, even an empty one, so it is always written.
            Action<string, IEnumerable<string>> sec = (name, rows) =>
            {
                List<string> r = rows.ToList();
                if (r.Count == 0) return;
                l.Add("[" + name + "]");
                l.AddRange(r);
                l.Add("");
            };
            sec("TITLE", new[] { title });
            Options o = options;
            // The TEMPDIR line is added only when a folder is set.
            sec("OPTIONS", new[] {
                "FLOW_UNITS " + o.FLOW_UNITS, "INFILTRATION " + o.INFILTRATION, "FLOW_ROUTING " + o.FLOW_ROUTING, "LINK_OFFSETS " + o.LINK_OFFSETS,
                "FORCE_MAIN_EQUATION " + o.FORCE_MAIN_EQUATION, "IGNORE_RAINFALL " + yn(o.IGNORE_RAINFALL), "IGNORE_SNOWMELT " + yn(o.IGNORE_SNOWMELT),
                "IGNORE_GROUNDWATER " + yn(o.IGNORE_GROUNDWATER), "IGNORE_ROUTING " + yn(o.IGNORE_ROUTING), "IGNORE_QUALITY " + yn(o.IGNORE_QUALITY),
                "ALLOW_PONDING " + yn(o.ALLOW_PONDING), "SKIP_STEADY_STATE " + yn(o.SKIP_STEADY_STATE),
                "START_DATE " + o.START_DATE.ToString("MM/dd/yyyy", ci), "START_TIME " + o.START_TIME,
                "REPORT_START_DATE " + o.REPORT_START_DATE.ToString("MM/dd/yyyy", ci), "REPORT_START_TIME " + o.REPORT_START_TIME,
                "END_DATE " + o.END_DATE.ToString("MM/dd/yyyy", ci), "END_TIME " + o.END_TIME, "SWEEP_START " + o.SWEEP_START, "SWEEP_END " + o.SWEEP_END,
                "DRY_DAYS " + f(o.DRY_DAYS), "REPORT_STEP " + o.REPORT_STEP, "WET_STEP " + o.WET_STEP, "DRY_STEP " + o.DRY_STEP, "ROUTING_STEP " + o.ROUTING_STEP,
                "LENGTHENING_STEP " + f(o.LENGTHENING_STEP), "VARIABLE_STEP " + f(o.VARIABLE_STEP), "INERTIAL_DAMPING " + o.INERTIAL_DAMPING,
                "NORMAL_FLOW_LIMITED " + o.NORMAL_FLOW_LIMITED, "MIN_SURFAREA " + f(o.MIN_SURFAREA), "MIN_SLOPE " + f(o.MIN_SLOPE) }
                .Concat(o.TEMPDIR.Equals("") ? new string[0] : new[] { "TEMPDIR " + o.TEMPDIR }));
            // Empty fields get defaults: format INTENSITY, interval 0:05, and a source written as
            // TIMESERIES "".
            sec("RAINGAGES", raingages.Select(r => string.Join(" ", r.name, r.format.Equals("") ? "INTENSITY" : r.format, r.interval.Equals("") ? "0:05" : r.interval, f(r.scf),
                r.source.Equals("") ? "TIMESERIES \"\"" : "TIMESERIES " + r.source)));
            sec("SUBCATCHMENTS", subcatchments.Select(s => string.Join(" ", s.Name, s.Rgage, s.OutID, f(s.Area), f(s.PercImperv), f(s.Width), f(s.Slope), f(s.CurbLen))));
            sec("SUBAREAS", subareas);
            sec("INFILTRATION", infiltration);
            sec("JUNCTIONS", junctions.Select(j => string.Join(" ", j.Name, f(j.Elev), f(j.Ymax), f(j.Y0), f(j.Ysur), f(j.Apond))));
            sec("OUTFALLS", outfalls.Select(x => string.Join(" ", x.Name, f(x.Elev), "FREE", yn(x.Gated))));
            sec("STORAGE", storages.Select(x => string.Join(" ", x.Name, f(x.Elev), f(x.Ymax), f(x.Y0), x.shape, "0 0")));
            sec("CONDUITS", conduits.Select(c => string.Join(" ", c.Name, c.Node1, c.Node2, f(c.Length), f(c.Roughness), f(c.InOffset), f(c.OutOffset), f(c.InitFlow))));
            sec("ORIFICES", orifices);
            sec("WEIRS", weirs);
            sec("OUTLETS", outlets);
            sec("XSECTIONS", xsections);
            sec("INFLOWS", inflows);
            // The curve type goes only on the first point row of each curve; later rows leave that
            // field empty.
            sec("CURVES", curves.SelectMany(c => c.points.Select((p, i) => string.Join(" ", c.Name, i == 0 ? c.Type : "", f(p[0]), f(p[1])))));
            // An empty date leaves two spaces, which Replace collapses. For example, "TS1  0:10 5"
            // becomes "TS1 0:10 5".
            sec("TIMESERIES", timeseries.Select(t => string.Join(" ", t.Name, t.Date, t.Time, f(t.Value)).Replace("  ", " ")));
            sec("PATTERNS", patterns.Select(p => string.Join(" ", new[] { p.Name, p.Type }.Concat(p.Multiplier.Select(f)))));
            sec("REPORT", new[] { "INPUT NO", "CONTROLS NO", "SUBCATCHMENTS ALL", "NODES ALL", "LINKS ALL" });
            // Objects without a tag are skipped. Subcatchments use IsNullOrEmpty because their Tag
            // has no default and can be null.
            sec("TAGS", junctions.Cast<Node>().Concat(outfalls).Concat(storages).Where(n => !n.Tag.Equals("")).Select(n => "Node " + n.Name + " " + n.Tag)
                .Concat(conduits.Cast<Link>().Concat(otherLinks).Where(k => !k.Tag.Equals("")).Select(k => "Link " + k.Name + " " + k.Tag))
                .Concat(subcatchments.Where(s => !string.IsNullOrEmpty(s.Tag)).Select(s => "Subcatch " + s.Name + " " + s.Tag)));
            // Written only after setMap; the units are metres.
            if (mapBounds != null) sec("MAP", new[] { "DIMENSIONS " + string.Join(" ", mapBounds.Select(f)), "Units Meters" });
            // Every node is written, including any never given coordinates, which appear as 0 0.
            sec("COORDINATES", junctions.Cast<Node>().Concat(outfalls).Concat(storages).Select(n => string.Join(" ", n.Name, f(n.x), f(n.y))));
            sec("VERTICES", conduits.Cast<Link>().Concat(otherLinks).SelectMany(k => k.vertices.Select(v => string.Join(" ", k.Name, f(v.x), f(v.y)))));
            // The header reads "Polygons"; import upper-cases headers, so it is read back as
            // POLYGONS.
            sec("Polygons", polygons.Select(p => string.Join(" ", p.name, f(p.x), f(p.y))));
            return l.ToArray();
        }

        /// <summary>
        /// Text that does not parse becomes 0. The invariant culture means "1.5" parses the same on
        /// every machine.
        /// </summary>
        static double d(string s) { double v; return double.TryParse(s, NumberStyles.Float, ci, out v) ? v : 0; }

        /// <summary>Reads the sections of an .inp file the model uses: title, flow units and infiltration, gauges, subcatchments and their
        /// polygons, junctions and their coordinates, conduits and their vertices.</summary>
        public void import(string[] lines)
        {
            string sec = "";
            foreach (string raw in lines)
            {
                // Drops everything from ';' onward, then trims. For example, "J1 10.5 ;top"
                // becomes "J1 10.5".
                string line = raw.Split(';')[0].Trim();
                if (line.Equals("")) continue;
                // The section name is upper-cased, so "[Polygons]" matches POLYGONS; sections the
                // switch does not list are passed over.
                if (line.StartsWith("[")) { sec = line.Trim('[', ']').ToUpperInvariant(); continue; }
                string[] t = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (sec)
                {
                    // Title lines are joined into one with a space between them.
                    case "TITLE": title = title.Equals("") ? line : title + " " + line; break;
                    case "OPTIONS":
                        if (t.Length < 2) break;
                        if (t[0] == "FLOW_UNITS") options.FLOW_UNITS = t[1];
                        else if (t[0] == "INFILTRATION") options.INFILTRATION = t[1];
                        else if (t[0] == "FLOW_ROUTING") options.FLOW_ROUTING = t[1];
                        else if (t[0] == "LINK_OFFSETS") options.LINK_OFFSETS = t[1];
                        break;
                    // t[4] is the source kind (such as TIMESERIES), so the series name is t[5]; a
                    // missing scale factor becomes 1.
                    case "RAINGAGES": addRainGageTimeSeries(t[0], t.Length > 1 ? t[1] : "", t.Length > 2 ? t[2] : "", t.Length > 3 ? d(t[3]) : 1, t.Length > 5 ? t[5] : ""); break;
                    case "SUBCATCHMENTS":
                        if (t.Length >= 8) addSubcatchment(t[0], t[1], t[2], d(t[3]), d(t[4]), d(t[5]), d(t[6]), d(t[7]), "");
                        break;
                    case "JUNCTIONS":
                        // Missing optional fields become 0.
                        if (t.Length >= 2) addJunction(t[0], d(t[1]), t.Length > 2 ? d(t[2]) : 0, t.Length > 3 ? d(t[3]) : 0, t.Length > 4 ? d(t[4]) : 0, t.Length > 5 ? d(t[5]) : 0, "");
                        break;
                    // Every outfall is read as free and ungated, whatever type its row gives.
                    case "OUTFALLS": if (t.Length >= 2) addOutfallFree(t[0], d(t[1]), false, ""); break;
                    case "CONDUITS":
                        if (t.Length >= 5) addConduit(t[0], t[1], t[2], d(t[3]), d(t[4]), t.Length > 5 ? d(t[5]) : 0, t.Length > 6 ? d(t[6]) : 0, t.Length > 7 ? d(t[7]) : 0, "");
                        break;
                    case "TAGS":
                        if (t.Length < 3) break;
                        // Only Node tags are applied, and only to nodes already read, so the node
                        // sections must come first.
                        if (t[0] == "Node") { Node n = findNode(t[1]); if (n != null) n.Tag = t[2]; }
                        break;
                    case "COORDINATES": if (t.Length >= 3) addCoord(t[0], d(t[1]), d(t[2])); break;
                    case "VERTICES": if (t.Length >= 3) addVertex(t[0], d(t[1]), d(t[2])); break;
                    case "POLYGONS":
                        // The subcatchment is found by name, so rows that come before
                        // SUBCATCHMENTS, or name an unknown subcatchment, are dropped.
                        Subcatchment s = subcatchments.FirstOrDefault(x => x.Name.Equals(t[0]));
                        if (s != null && t.Length >= 3) s.vertices.Add(new point3D(d(t[1]), d(t[2])));
                        break;
                }
            }
        }
        #endregion

        #region results
        /// <summary>"ERROR nnn: text" / "WARNING nnn: text" lines of the report; an object named in the text ("Node J1", "Link C3", ...)
        /// is kept as the error's link.</summary>
        public void loadErrors(string rptFile)
        {
            // Messages from an earlier report are discarded.
            errors.Clear();
            foreach (string raw in File.ReadAllLines(rptFile))
            {
                string line = raw.Trim();
                int lev = line.StartsWith("ERROR") ? 1 : line.StartsWith("WARNING") ? 2 : 0;
                if (lev == 0) continue;
                MsgError e = new MsgError { level = lev, message = line };
                int c = line.IndexOf(':');
                // The text before ':' gives the code. For example, "ERROR 211" gives 211, and a
                // non-numeric word leaves the code at 0.
                string[] head = (c > 0 ? line.Substring(0, c) : line).Split(' ');
                if (head.Length > 1) int.TryParse(head[1], out e.code);
                if (c > 0) e.bodymessage = line.Substring(c + 1).Trim();
                string[] w = e.bodymessage.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Reads the words in pairs (keyword, name), trimming a trailing '.' or ','. The
                // first Node or Link whose tag is not empty sets link. For example, "... at Node
                // J1." looks up "J1".
                for (int i = 0; i + 1 < w.Length; i++)
                {
                    Node n = (w[i] == "Node" || w[i] == "node") ? findNode(w[i + 1].TrimEnd('.', ',')) : null;
                    Link k = (w[i] == "Link" || w[i] == "link" || w[i] == "Conduit" || w[i] == "conduit") ? findLink(w[i + 1].TrimEnd('.', ',')) : null;
                    string tag = n != null ? n.Tag : k != null ? k.Tag : "";
                    if (!string.IsNullOrEmpty(tag)) { e.link = tag; break; }
                }
                errors.Add(e);
            }
        }

        /// <summary>
        /// Must appear both at the start and at the end of the file.
        /// </summary>
        const int MAGIC = 516114522;
        int flowUnits;
        public int Nperiods, reportStep, NsubcatchResults, NnodeResults, NlinkResults, links;
        public string[] subcIDs = new string[0], nodesIDs = new string[0], linksIDs = new string[0];
        public Dictionary<string, string> subcNames = new Dictionary<string, string>(), nodeNames = new Dictionary<string, string>(), linkNames = new Dictionary<string, string>();
        public double[,,] subcResultData, nodesResultData, linksResultData;
        public DateTime reportStart;

        /// <summary>
        /// Reads a SWMM 5 binary output: counts and IDs, the reporting variables, then for each period the values of every
        /// subcatchment, node and link. Returns 0, or the engine's error code (-1 for a file that is not a SWMM output).
        /// The name maps give each ID the model's name when the object was exported from the model, "" otherwise.
        /// </summary>
        public int loadOutput(Stream s)
        {
            using (BinaryReader r = new BinaryReader(s))
            {
                long len = s.Length;
                // A file shorter than 52 bytes is rejected before any seek.
                if (len < 52) return -1;
                // The trailer is six ints: two not used here, the start of the results, the number
                // of periods, the engine error code and the magic number.
                s.Seek(len - 24, SeekOrigin.Begin);
                r.ReadInt32();
                r.ReadInt32();
                int posResults = r.ReadInt32();
                Nperiods = r.ReadInt32();
                int err = r.ReadInt32();
                if (r.ReadInt32() != MAGIC) return -1;
                // An engine error is returned before the header is read, so the earlier result
                // arrays stay in place.
                if (err != 0) return err;
                s.Seek(0, SeekOrigin.Begin);
                if (r.ReadInt32() != MAGIC) return -1;
                // Skips the value that follows the magic number.
                r.ReadInt32();
                flowUnits = r.ReadInt32();
                NsubcatchResults = r.ReadInt32();
                NnodeResults = r.ReadInt32();
                NlinkResults = links = r.ReadInt32();
                int npoll = r.ReadInt32();
                // Each ID is an int length followed by that many chars.
                Func<int, string[]> ids = n => Enumerable.Range(0, n).Select(i => new string(r.ReadChars(r.ReadInt32()))).ToArray();
                subcIDs = ids(NsubcatchResults);
                nodesIDs = ids(NnodeResults);
                linksIDs = ids(NlinkResults);
                // Pollutant IDs and their unit codes are read only to move past them.
                ids(npoll);
                for (int i = 0; i < npoll; i++) r.ReadInt32();
                // Each input-property block is a count np, then np codes, then np values per
                // object; the whole block is skipped with one seek.
                int np = r.ReadInt32(); s.Seek(4 * (np + np * NsubcatchResults), SeekOrigin.Current);
                np = r.ReadInt32(); s.Seek(4 * (np + np * NnodeResults), SeekOrigin.Current);
                np = r.ReadInt32(); s.Seek(4 * (np + np * NlinkResults), SeekOrigin.Current);
                int[] nv = new int[4];
                // Four variable lists (subcatchments, nodes, links, system), each a count followed
                // by codes. Only the counts are kept, to size the result arrays and to skip the
                // system values.
                for (int k = 0; k < 4; k++) { nv[k] = r.ReadInt32(); s.Seek(4 * nv[k], SeekOrigin.Current); }
                // The start date is stored as days after 30 Dec 1899. For example, 1.5 gives 31
                // Dec 1899 at 12:00.
                reportStart = new DateTime(1899, 12, 30).AddDays(r.ReadDouble());
                reportStep = r.ReadInt32();
                subcResultData = new double[Nperiods, NsubcatchResults, nv[0]];
                nodesResultData = new double[Nperiods, NnodeResults, nv[1]];
                linksResultData = new double[Nperiods, NlinkResults, nv[2]];
                // Jumps to the results block at the position taken from the trailer.
                s.Seek(posResults, SeekOrigin.Begin);
                for (int p = 0; p < Nperiods; p++)
                {
                    // Each period begins with its date as a double, which is not kept.
                    r.ReadDouble();
                    read(r, subcResultData, p, NsubcatchResults, nv[0]);
                    read(r, nodesResultData, p, NnodeResults, nv[1]);
                    read(r, linksResultData, p, NlinkResults, nv[2]);
                    // The system values (4 bytes each) close each period and are skipped.
                    s.Seek(4 * nv[3], SeekOrigin.Current);
                }
            }
            HashSet<string> sub = new HashSet<string>(subcatchments.Select(x => x.Name));
            HashSet<string> nod = new HashSet<string>(junctions.Cast<Node>().Concat(outfalls).Concat(storages).Select(x => x.Name));
            HashSet<string> lnk = new HashSet<string>(conduits.Cast<Link>().Concat(otherLinks).Select(x => x.Name));
            // Distinct is applied before ToDictionary, so a repeated ID does not raise a
            // duplicate-key error.
            subcNames = subcIDs.Distinct().ToDictionary(x => x, x => sub.Contains(x) ? x : "");
            nodeNames = nodesIDs.Distinct().ToDictionary(x => x, x => nod.Contains(x) ? x : "");
            linkNames = linksIDs.Distinct().ToDictionary(x => x, x => lnk.Contains(x) ? x : "");
            return 0;
        }

        /// <summary>
        /// Fills one period in object-then-variable order, widening each 4-byte float to double.
        /// </summary>
        static void read(BinaryReader r, double[,,] a, int p, int n, int nv)
        {
            for (int i = 0; i < n; i++)
                for (int v = 0; v < nv; v++) a[p, i, v] = r.ReadSingle();
        }

        /// <summary>
        /// Flow-unit codes below 3 are US units, so depth and velocity are in feet.
        /// </summary>
        bool us { get { return flowUnits < 3; } }

        /// <summary>
        /// One factor per flow-unit code, in SWMM's order CFS, GPM, MGD, CMS, LPS, MLD, each
        /// converting to m³/s.
        /// </summary>
        static readonly double[] toCMS = { 0.028316846592, 6.30901964e-5, 0.0438126364, 1, 0.001, 1 / 86.4 };

        /// <summary>
        /// The code is clamped to 0..5. For example, with LPS (code 4), 250 becomes 0.25 m³/s.
        /// </summary>
        public double getConvSimulMC_SEC(double q) { return q * toCMS[Math.Min(Math.Max(flowUnits, 0), 5)]; }

        public double getConvSimulLPS(double q) { return getConvSimulMC_SEC(q) * 1000; }

        /// <summary>
        /// Feet to metres for US units; SI values are returned unchanged.
        /// </summary>
        public double getConvSimulM(double h) { return us ? h * 0.3048 : h; }

        public double getConvSimulM_SEC(double v) { return us ? v * 0.3048 : v; }
        #endregion
    }
}
