/*
 * Loads a grid of nodes, each with an ID, a position and nine parameter sets of ag, Fo and Tc (one
 * per return period in TRs), from a spreadsheet or from a compact binary file into the static grid
 * list, and can write the grid back as binary or as semicolon text. To get values at a point,
 * findCell(lat, lon) stores each node's distance, sorts grid by it and keeps the four nearest in
 * cell. interpolateCell then blends those nodes by inverse distance, so it must follow that call.
 * getParameters instead reads a JSON result kept under the key "parasisma" and picks one parameter
 * set by the SL code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using OX = DocumentFormat.OpenXml;
using OXS = DocumentFormat.OpenXml.Spreadsheet;
using OXP = DocumentFormat.OpenXml.Packaging;
using System.Web.Script.Serialization;


namespace selbeZa
{
    public class spettri
    {
        /// <summary>
        /// Labels eight of the return periods with the values 0 to 7; the methods in this class
        /// index parameters by position in TRs instead.
        /// </summary>
        public enum iTR
        {
            TR30 = 0,
            TR50 = 1,
            TR72 = 2,
            TR101 = 3,
            TR201 = 4,
            TR475 = 5,
            TR975 = 6,
            TR2475 = 7
        }

        /// <summary>
        /// Eight-byte prefix of the binary grid file: a fixed marker int followed by the node count
        /// N, which tells loadGridFromBinary how many node records follow.
        /// </summary>
        public class header
        {
            public int magic = 240364;
            public int N = 0;
            public void write(BinaryWriter writer)
            {
                writer.Write(magic);
                writer.Write(N);
            }
            public void read(BinaryReader reader)
            {
                magic = reader.ReadInt32();
                N = reader.ReadInt32();
            }
        }

        /// <summary>
        /// One parameter set, serialized as four doubles (32 bytes) in the order TR, ag, Fo, Tc;
        /// read must consume the fields in the same order that write emits them.
        /// </summary>
        public class nodeParameter
        {
            public double TR;
            public double ag;
            public double Fo;
            public double Tc;
            public void write(BinaryWriter writer)
            {
                writer.Write(TR);
                writer.Write(ag);
                writer.Write(Fo);
                writer.Write(Tc);
            }
            public void read(BinaryReader reader)
            {
                TR = reader.ReadDouble();
                ag = reader.ReadDouble();
                Fo = reader.ReadDouble();
                Tc = reader.ReadDouble();
            }
        }

        /// <summary>
        /// Grid point that is equal to another by ID alone and ordered by dist, which is scratch
        /// state filled in by findCell(lat, lon) rather than data from the file.
        /// </summary>
        public class node : IEquatable<node>, IComparable<node>
        {
            public int index;
            public int ID;
            public LatLon latlon;
            public double TR;
            public nodeParameter[] parameters;
            public double dist;
            /// <summary>
            /// Allocates nine empty parameter slots so that read fills exactly nine records.
            /// </summary>
            public node()
            {
                this.latlon = new LatLon(0, 0);
                this.parameters = new nodeParameter[9];
            }
            public node(int index,int ID,double lat,double lon)
            {
                this.index = index;
                this.ID = ID;
                this.latlon = new LatLon(lat,lon);
                this.parameters = new nodeParameter[9];
            }

            public node(node n)
            {
                this.index = n.index;
                this.ID = n.ID;
                this.latlon = new LatLon(n.latlon.lat,n.latlon.lon);
            }

            /// <summary>
            /// Record layout: index and ID as int32, lat and lon as doubles, then one 32-byte
            /// nodeParameter per slot; with nine slots each node takes 4+4+8+8+9*32 = 312 bytes.
            /// Every slot must be non-null when this runs.
            /// </summary>
            public void write(BinaryWriter writer)
            {
                writer.Write(index);
                writer.Write(ID);
                writer.Write(latlon.lat);
                writer.Write(latlon.lon);
                for (int i = 1; i <= this.parameters.Length; i++)
                {
                    this.parameters[i - 1].write(writer);
                }
            }
            /// <summary>
            /// The number of parameter records read equals the existing array length, so the node
            /// must come from the parameterless constructor (nine slots) to match what write
            /// produced.
            /// </summary>
            public void read(BinaryReader reader)
            {
                index = reader.ReadInt32();
                ID = reader.ReadInt32();
                latlon.lat = reader.ReadDouble();
                latlon.lon = reader.ReadDouble();
                for (int i = 1; i <= this.parameters.Length; i++)
                {
                    parameters[i - 1] = new nodeParameter();
                    this.parameters[i - 1].read(reader);
                }
            }
            /// <summary>
            /// Orders nodes by ascending dist so that grid.Sort() puts the nearest node first;
            /// equal distances compare as 0.
            /// </summary>
            public int CompareTo(node comparenode)
            {
                    // A null value means that this object is greater.
                if (comparenode == null)
                    return 1;
                else {
                    if (this.dist < comparenode.dist)
                        return -1;
                    else if (this.dist > comparenode.dist)
                        return 1;
                    else
                        return 0;   
                }
             }

            public bool Equals(node other)
            {
                if (other == null) return false;
                return (this.ID.Equals(other.ID));
            }
            /// <summary>
            /// Passes longitude before latitude for both points to geometry.calcDist.
            /// </summary>
            public double getDist(double lat,double lon)
            {
                return geometry.calcDist(lon, lat, latlon.lon, latlon.lat);
            }
        }

        /// <summary>
        /// Shared store for all nodes; it is loaded once and reordered in place by findCell(lat,
        /// lon).
        /// </summary>
        public static List<node> grid = new List<node>();
        /// <summary>
        /// Holds the four nearest nodes from the last findCell(lat, lon) call.
        /// </summary>
        public static List<node> cell = new List<node>();
        public static header head = new header();
        /// <summary>
        /// Nine return periods; position j-1 here is the parameters slot that loadGrid fills from
        /// the columns getCol gives for that period.
        /// </summary>
        public static int[] TRs = new int[] { 30, 50, 72, 101, 140, 201, 475, 975, 2475 };

        public static double getSheetD(OXP.WorksheetPart wp, string CellName, double defValue)
        {
            double ret = defValue;
            OXS.Cell cell = wp.Worksheet.Descendants<OXS.Cell>().
                    Where(c => c.CellReference == CellName).FirstOrDefault();

            if (cell != null)
            {
                try
                {
                    ret = Convert.ToDouble(cell.InnerText);
                }
                catch { }
            }
            return ret;
        }
        /// <summary>
        /// Same lookup as getSheetD but with Convert.ToInt32, so text like "2.5" or empty text
        /// throws inside the try and yields defValue.
        /// </summary>
        public static int getSheetI(OXP.WorksheetPart wp, string CellName, int defValue)
        {
            int ret = defValue;
            OXS.Cell cell = wp.Worksheet.Descendants<OXS.Cell>().
                    Where(c => c.CellReference == CellName).FirstOrDefault();

            if (cell != null)
            {
                try
                {
                    ret = Convert.ToInt32(cell.InnerText);
                }
                catch { }
            }
            return ret;
        }

        /// <summary>
        /// Returns the raw CellValue text; a cell without a CellValue throws a
        /// NullReferenceException that is caught, giving defValue. For shared-string cells this
        /// text is the index into the string table.
        /// </summary>
        public static string getSheetS(OXP.WorksheetPart wp, string CellName, string defValue)
        {
            string ret = defValue;
            OXS.Cell cell = wp.Worksheet.Descendants<OXS.Cell>().
                    Where(c => c.CellReference == CellName).FirstOrDefault();

            if (cell != null)
            {
                try
                {
                    ret = cell.CellValue.Text;
                }
                catch { }
            }
            return ret;
        }

        /// <summary>
        /// Clears grid, then rebuilds it from the sheet named "Foglio1" over the fixed row range 3
        /// to 10753, giving 10751 nodes whose index is the row minus 2 (row 3 becomes 1). Columns B
        /// to D give ID and coordinates, and each return period's three columns come from getCol.
        /// If the sheet is absent, grid is left empty.
        /// </summary>
        public static void loadGrid(string filename)
        {
            using (OXP.SpreadsheetDocument document = OXP.SpreadsheetDocument.Open(filename, false))
            {
                grid.Clear();

                OXS.Sheet sheet = document.WorkbookPart.Workbook.Descendants<OXS.Sheet>().
                    Where(s => s.Name == "Foglio1").FirstOrDefault();
                if (sheet != null)
                {
                    OXP.WorksheetPart wp = (OXP.WorksheetPart) document.WorkbookPart.GetPartById(sheet.Id);    
                    if (wp != null)
                    {
                        for (int i = 3; i <= 10753; i++)
                        {
                            // Prints the row number as progress.
                            Console.WriteLine(i);
                            int index = getSheetI(wp, "A" + i.ToString(), 0);
                            int ID = getSheetI(wp, "B" + i.ToString(), 0);

                            double lat = ExtConvert.ToDouble(getSheetS(wp, "C" + i.ToString(), "0"));
                            double lon = ExtConvert.ToDouble(getSheetS(wp, "D" + i.ToString(), "0"));
                            node n = new node(i - 2, ID, lon, lat);
                            // Each slot j-1 takes ag, Fo and Tc from the columns for TRs[j-1]; for
                            // example j=5 is period 140 and reads columns Q, R and S of the row.
                            for (int j = 1; j <= 9; j++)
                            {                                         
                                string[] str = getCol(TRs[j - 1]);
                                if (str != null)
                                {
                                    n.parameters[j - 1] = new nodeParameter();
                                    n.parameters[j - 1].ag = ExtConvert.ToDouble(getSheetS(wp, str[0] + i.ToString(), "0"));
                                    n.parameters[j - 1].Fo = ExtConvert.ToDouble(getSheetS(wp, str[1] + i.ToString(), "0"));
                                    n.parameters[j - 1].Tc = ExtConvert.ToDouble(getSheetS(wp, str[2] + i.ToString(), "0"));
                                }
                            }
                            grid.Add(n);
                        }                          
                    }
                }
                
            }
                
        }

        /// <summary>
        /// Creates or overwrites the file; head.N is set from grid.Count before the header is
        /// written, so the reader knows how many 312-byte node records follow.
        /// </summary>
        public static void saveGridAsBinary(string filename)
        {
            using (FileStream fs = File.Open(filename, FileMode.Create))
            {
                using (BinaryWriter writer = new BinaryWriter(fs, Encoding.UTF8, false))
                {
                    head.N = grid.Count;
                    head.write(writer);
                    for (int i = 1; i <= grid.Count; i++)
                        grid[i - 1].write(writer);
                }
            }
        }

        /// <summary>
        /// Does nothing when grid already holds nodes, so repeated calls reuse the first load;
        /// clearing grid first forces a reload. The node count comes from the header, and records
        /// are read in sequence in the layout node.write produced.
        /// </summary>
        public static void loadGridFromBinary(string filename)
        {
            if (grid.Count == 0)
            {
                using (FileStream fs = File.Open(filename, FileMode.Open))
                {
                    using (BinaryReader reader = new BinaryReader(fs, Encoding.UTF8, false))
                    {
                        head.read(reader);
                        for (int i = 1; i <= head.N; i++)
                        {
                            node n = new node();
                            n.read(reader);
                            grid.Add(n);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one line per node as ID;lon;lat;index, longitude first, with the coordinates
        /// formatted by ExtConvert.ToString.
        /// </summary>
        public static void saveGridAsPT(string filename)
        {
            List<string> xyzstring = new List<string>();
            for (int i = 1; i <= grid.Count; i++)
                xyzstring.Add(string.Format("{0};{1};{2};{3}",
                        grid[i - 1].ID,
                        ExtConvert.ToString(grid[i - 1].latlon.lon),
                        ExtConvert.ToString(grid[i - 1].latlon.lat),
                        grid[i - 1].index));
            File.WriteAllLines(filename, xyzstring.ToArray());
        }

        /// <summary>
        /// Returns the first node with that ID, or null when none matches.
        /// </summary>
        public static node findCell(int ID)
        {
            return grid.Find(x => x.ID == ID);
        }
        /// <summary>
        /// Stores in every node's dist the absolute distance to the point, sorts grid ascending and
        /// keeps the first four in cell. This changes grid's order for later callers, ties may end
        /// up in any order, and at least four nodes are needed or the indexing throws. The returned
        /// nodes keep their dist values, which interpolateCell relies on.
        /// </summary>
        public static node[] findCell(double lat, double lon)
        {
            for (int i = 1; i <= grid.Count; i++)               
                    grid[i - 1].dist = Math.Abs(grid[i - 1].getDist(lat, lon));

            grid.Sort();
            cell = new List<node>(new node[4] { grid[0], grid[1], grid[2], grid[3] });
            return cell.ToArray();
        }

        /// <summary>
        /// Maps a return period to its ag, Fo and Tc columns, runs of three letters from E onward:
        /// 30 uses E to G, 140 uses Q to S, 2475 uses AC to AE. Any other value returns null, and
        /// loadGrid then leaves that slot empty.
        /// </summary>
        public static string[] getCol(double TR)
        {
            if (TR == 30) return new string[3] { "E", "F", "G" };
            else if (TR == 50) return new string[3] { "H", "I", "J" };
            else if (TR == 72) return new string[3] { "K", "L", "M" };
            else if (TR == 101) return new string[3] { "N", "O", "P" };
            else if (TR == 140) return new string[3] { "Q", "R", "S" };
            else if (TR == 201) return new string[3] { "T", "U", "V" };
            else if (TR == 475) return new string[3] { "W", "X", "Y" };
            else if (TR == 975) return new string[3] { "Z", "AA", "AB" };
            else if (TR == 2475) return new string[3] { "AC", "AD", "AE" };
            else return null;
        }

        /// <summary>
        /// Inverse-distance weighting of the given nodes, done separately for each of the nine
        /// slots with the dist values set by findCell. Example: nodes at dist 1 and 3 with ag 0.2
        /// and 0.1 get weights 1 and 1/3, so ag = (0.2 + 0.0333) / 1.3333 = 0.175.
        /// </summary>
        public static node interpolateCell(node[] nodes, double lat, double lon)
        {
            node interpolatedNode = new node(0, 0, lat, lon);
            interpolatedNode.parameters = new nodeParameter[9];
            
            for (int j = 1; j <= 9; j++)
            {
                double sumAg = 0;
                double sumFo = 0;
                double sumTc = 0;
                double sumw = 0;
                for (int i = 1; i <= nodes.Length; i++)
                {
                    // A node exactly at the point would have infinite weight, so its values
                    // replace whatever was summed and the loop stops; sumw = 1 makes the division
                    // return them unchanged.
                    if (nodes[i - 1].dist == 0)
                    {
                        sumAg = nodes[i - 1].parameters[j - 1].ag;
                        sumFo = nodes[i - 1].parameters[j - 1].Fo;
                        sumTc = nodes[i - 1].parameters[j - 1].Tc;
                        sumw = 1;
                        break;
                    }
                    else
                    {                                            
                        double w = 1/nodes[i-1].dist;
                        sumAg += nodes[i-1].parameters[j - 1].ag * w;
                        sumFo += nodes[i-1].parameters[j - 1].Fo * w;
                        sumTc += nodes[i-1].parameters[j - 1].Tc * w;
                        sumw += w;
                    }
                }
                
                // With an empty nodes array sumw stays 0, and each value becomes NaN.
                interpolatedNode.parameters[j - 1] = new nodeParameter();
                interpolatedNode.parameters[j-1].ag = sumAg / sumw;
                interpolatedNode.parameters[j - 1].Fo = sumFo / sumw;
                interpolatedNode.parameters[j - 1].Tc = sumTc / sumw;              
            }
            return interpolatedNode; 
        }

        /// <summary>
        /// Shape of the JSON stored as "parasisma": a position, a TR and nine parameter sets. Both
        /// constructors pre-fill every slot, so none is null before deserialization.
        /// </summary>
        public class SismicPOI
        {
            public double lat;
            public double lon;
            public double TR;
            public nodeParameter[] parameters;
            public SismicPOI()
            {                
                parameters = new nodeParameter[9];
                for (int i = 1; i <= 9; i++)
                    parameters[i - 1] = new nodeParameter();
            }

            public SismicPOI(double lat, double lon)
            {
                this.lat = lat;
                this.lon = lon;
                parameters = new nodeParameter[9];
                for (int i = 1; i <= 9; i++)
                    parameters[i - 1] = new nodeParameter();
            }
        }

        /// <summary>
        /// Reads the stored JSON while holding a lock on the shared extOutput collection, so the
        /// lookup does not overlap other code that locks it; returns null when the key is absent.
        /// </summary>
        public static nodeParameter getParameters(double lat, double lon, string SL)
        {
            string result = "";
            bool found;
            lock (csiTaskManager.extOutput) found = csiTaskManager.extOutput.TryGetValue("parasisma", out result);
            if (found)
                return getParameters(result, lat, lon, SL);
            else
                return null;
        }

        /// <summary>
        /// The result depends only on the JSON text and SL: the codes SLO, SLD, SLV and SLC pick
        /// slots 0 to 3 of the deserialized parameters, and any other code returns null.
        /// </summary>
        public static nodeParameter getParameters(string result, double lat, double lon, string SL)
        {
            var javascriptSerializer = new JavaScriptSerializer();
            SismicPOI poi = javascriptSerializer.Deserialize<SismicPOI>(result);

            if (SL == "SLO") return poi.parameters[0];
            else if (SL == "SLD") return poi.parameters[1];
            else if (SL == "SLV") return poi.parameters[2];
            else if (SL == "SLC") return poi.parameters[3];
            else return null;
        }
    }
}
