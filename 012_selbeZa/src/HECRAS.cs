// The HEC-RAS project as text: the project (.prj), plan (.pNN), steady-flow (.fNN) and geometry (.gNN) files of a river model.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// HECRAS keeps one project's plans, flows and geometries in lists. Each add method appends the
    /// new object and returns it. The getCur methods return the last object added, or null when
    /// that list is empty, so the "current" item is always the most recent one.
    /// </summary>
    public class HECRAS
    {
        /// <summary>
        /// VERSION is written as "Program Version=" into the plan, flow and geometry text.
        /// </summary>
        const string VERSION = "5.07";
        static readonly CultureInfo ci = CultureInfo.InvariantCulture;

        /// <summary>
        /// Writes up to three decimals, right-aligned in 8 characters: 12.3456 gives "12.346"
        /// padded to "  12.346". PadLeft never cuts, so a longer value widens its field and shifts
        /// the rest of the line.
        /// </summary>
        static string n8(double v) { return v.ToString("0.###", ci).PadLeft(8); }
        /// <summary>
        /// Writes up to six decimals in 16 characters; it is used for plan coordinates.
        /// </summary>
        static string n16(double v) { return v.ToString("0.######", ci).PadLeft(16); }

        // Values in fixed-width fields, perLine to a line.
        static IEnumerable<string> righe(IEnumerable<string> campi, int perLine)
        {
            // The fields are listed once so that Skip/Take can slice them by position. With 9
            // fields and perLine 4 the lines hold 4, 4 and 1 fields, and empty input yields no
            // line.
            List<string> l = campi.ToList();
            for (int i = 0; i < l.Count; i += perLine) yield return string.Concat(l.Skip(i).Take(perLine));
        }

        public class Project { public string title = ""; }

        public class Plan
        {
            public string file, title, shortId, typeFlow, geom, flow;

            public string[] getAsStrings()
            {
                // A typeFlow that starts with "Uns", in any case, writes "Run UNet= 1"; any other
                // value writes "Run Sediment= 0". addPlan turns a null typeFlow into "", so
                // StartsWith does not meet null for plans made there.
                return new[] { "Plan Title=" + title, "Program Version=" + VERSION, "Short Identifier=" + shortId, "Geom File=" + geom, "Flow File=" + flow,
                    "Subcritical Flow", typeFlow.StartsWith("Uns", StringComparison.OrdinalIgnoreCase) ? "Run UNet= 1" : "Run Sediment= 0" };
            }
        }

        /// <summary>A steady flow with one profile.</summary>
        public class Flow
        {
            public string file, title;

            public string[] getAsStrings()
            {
                // Every flow is written with one profile, named "PF 1".
                return new[] { "Flow Title=" + title, "Program Version=" + VERSION, "Number of Profiles= 1", "Profile Names=PF 1" };
            }
        }

        public class Geom
        {
            public string file, title;
            /// <summary>
            /// Reaches and stations are kept apart and are linked only by Station.reach matching
            /// Reach.name.
            /// </summary>
            public List<Reach> reachs = new List<Reach>();
            public List<Station> stations = new List<Station>();

            public class Reach
            {
                public string name, river, text;
                public point2D[] points;
            }

            /// <summary>A cross-section: its river station, the plan line it lies on, stations and elevations, the main channel banks and the three Manning's n.</summary>
            public class Station
            {
                public string rs, reach;
                public point3D[] cutLine = new point3D[0];
                public point2D[] section = new point2D[0];
                /// <summary>
                /// left and right are the bank stations along the section and are written as "Bank
                /// Sta". The Manning's n default to 0.07 on the overbanks and 0.04 in the channel.
                /// </summary>
                public double left, right, nLob = 0.07, nCh = 0.04, nRob = 0.07;

                public Station(string rs, string reach)
                {
                    this.rs = rs;
                    this.reach = reach;
                }

                /// <summary>
                /// A null array becomes an empty one, so getAsStrings can take its Length.
                /// </summary>
                public void setCutLine(point3D[] p) { cutLine = p ?? new point3D[0]; }

                public void setCrossSection(point2D[] p) { section = p ?? new point2D[0]; }

                public void setMainChannel(double left, double right) { this.left = left; this.right = right; }

                public void setManning(double lob, double ch, double rob) { nLob = lob; nCh = ch; nRob = rob; }
            }

            public Reach addReach(string name, string river, point2D[] points, string text)
            {
                // Null points become an empty array, which writes "Reach XY= 0" and no text
                // position.
                Reach r = new Reach { name = name, river = river, points = points ?? new point2D[0], text = text };
                reachs.Add(r);
                return r;
            }

            public string[] getAsStrings()
            {
                // The title was copied from project.title when addGeometry ran.
                List<string> l = new List<string> { "Geom Title=" + title, "Program Version=" + VERSION, "" };
                foreach (Reach r in reachs)
                {
                    l.Add("River Reach=" + r.river.PadRight(16) + "," + r.name.PadRight(16));
                    l.Add("Reach XY= " + r.points.Length + " ");
                    l.AddRange(righe(r.points.SelectMany(p => new[] { n16(p.x), n16(p.y) }), 4));
                    // The label goes at the middle point, index Length/2: 5 points give index 2,
                    // and 4 points also give index 2.
                    if (r.points.Length > 0) l.Add("Rch Text X Y=" + (r.points[r.points.Length / 2].x).ToString(ci) + "," + (r.points[r.points.Length / 2].y).ToString(ci));
                    l.Add("");
                    // Only stations whose reach equals this reach's name are taken, by
                    // case-sensitive comparison, ordered by decreasing river station. "120.5",
                    // "80" and "100" come out as 120.5, 100, 80. Each rs must parse as an
                    // invariant-culture number or double.Parse throws.
                    foreach (Station s in stations.Where(x => x.reach.Equals(r.name)).OrderByDescending(x => double.Parse(x.rs, ci)))
                    {
                        // The left, channel and right lengths are all written as 0.
                        l.Add("Type RM Length L Ch R = 1 ," + s.rs.PadRight(8) + ",0,0,0");
                        l.Add("XS GIS Cut Line=" + s.cutLine.Length);
                        l.AddRange(righe(s.cutLine.SelectMany(p => new[] { n16(p.x), n16(p.y) }), 4));
                        l.Add("#Sta/Elev= " + s.section.Length + " ");
                        // With 10 fields to a line, each line holds 5 station/elevation pairs.
                        l.AddRange(righe(s.section.SelectMany(p => new[] { n8(p.x), n8(p.y) }), 10));
                        // The Manning table starts at the first section station, or at 0 when the
                        // section is empty.
                        double x0 = s.section.Length > 0 ? s.section[0].x : 0;
                        l.Add("#Mann= 3 , 0 , 0 ");
                        // The three n regions start at x0 (nLob), the left bank (nCh) and the
                        // right bank (nRob). Each start is followed by its n and a 0, and all nine
                        // values go on one line.
                        l.AddRange(righe(new[] { x0, s.nLob, 0, s.left, s.nCh, 0, s.right, s.nRob, 0 }.Select(n8), 9));
                        l.Add("Bank Sta=" + s.left.ToString(ci) + "," + s.right.ToString(ci));
                        l.Add("");
                    }
                }
                return l.ToArray();
            }
        }

        public Project project = new Project();
        public List<Plan> plans = new List<Plan>();
        public List<Flow> flows = new List<Flow>();
        public List<Geom> geoms = new List<Geom>();

        public Plan addPlan(string file, string title, string shortId, string typeFlow, string geom, string flow)
        {
            Plan p = new Plan { file = file, title = title, shortId = shortId, typeFlow = typeFlow ?? "", geom = geom, flow = flow };
            plans.Add(p);
            return p;
        }

        public Flow addSteadyFlow(string file, string title)
        {
            Flow f = new Flow { file = file, title = title };
            flows.Add(f);
            return f;
        }

        public Geom addGeometry(string file)
        {
            // The title is copied only at creation, so a later change to project.title does not
            // reach this geometry.
            Geom g = new Geom { file = file, title = project.title };
            geoms.Add(g);
            return g;
        }

        public Plan getCurPlan() { return plans.LastOrDefault(); }

        public Flow getCurFlow() { return flows.LastOrDefault(); }

        public Geom getCurGeom() { return geoms.LastOrDefault(); }

        public string[] getAsPrjFile()
        {
            List<string> l = new List<string> { "Proj Title=" + project.title };
            // "Current Plan" is written only when a plan exists, and it names the last plan added.
            if (plans.Count > 0) l.Add("Current Plan=" + getCurPlan().file);
            l.Add("Default Exp/Contr=0.3,0.1");
            l.Add("SI Units");
            // All geometry files are listed first, then all flow files, then all plan files, each
            // in the order they were added.
            l.AddRange(geoms.Select(g => "Geom File=" + g.file));
            l.AddRange(flows.Select(f => "Flow File=" + f.file));
            l.AddRange(plans.Select(p => "Plan File=" + p.file));
            return l.ToArray();
        }
    }
}
