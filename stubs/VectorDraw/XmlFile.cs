// Stand-in for part of the outside CAD engine (VectorDraw), which can't be had here: DWG/DXF can't be written,
// so a document is saved and opened in the stand-in's own XML form: its layers and the entities of the model
// space, each entity with its type and its public fields of plain values (numbers, text, points, vertices).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Serialize
{
    public static class vdXmlFile
    {
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        public static bool Write(vdDocument doc, string fileName)
        {
            try
            {
                var root = new XElement("vdDocument");
                foreach (vdLayer l in doc.Layers)
                    root.Add(new XElement("Layer", new XAttribute("Name", l.Name), new XAttribute("On", l.On), new XAttribute("Frozen", l.Frozen)));
                foreach (vdFigure f in doc.ActiveLayOut.Entities.Where(e => !e.Deleted))
                {
                    var e = new XElement("Entity", new XAttribute("Type", f.GetType().FullName));
                    if (f.Layer != null) e.Add(new XAttribute("Layer", f.Layer.Name));
                    foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        string v = ToText(fi.GetValue(f));
                        if (v != null) e.Add(new XElement(fi.Name, v));
                    }
                    root.Add(e);
                }
                root.Save(fileName);
                return true;
            }
            catch (Exception) { return false; }
        }

        public static bool Read(vdDocument doc, string fileName)
        {
            XElement root;
            try { root = XElement.Load(fileName); } catch (Exception) { return false; }
            if (root.Name != "vdDocument") return false;
            foreach (XElement l in root.Elements("Layer"))
            {
                vdLayer layer = doc.Layers.Add((string)l.Attribute("Name"));
                layer.On = (bool)l.Attribute("On"); layer.Frozen = (bool)l.Attribute("Frozen");
            }
            foreach (XElement e in root.Elements("Entity"))
            {
                Type t = typeof(vdDocument).Assembly.GetType((string)e.Attribute("Type"));
                if (t == null) continue;
                var f = (vdFigure)Activator.CreateInstance(t);
                f.SetUnRegisterDocument(doc);
                if (e.Attribute("Layer") != null) f.Layer = doc.Layers.Add((string)e.Attribute("Layer"));
                foreach (XElement v in e.Elements())
                {
                    FieldInfo fi = t.GetField(v.Name.LocalName);
                    if (fi != null) fi.SetValue(f, FromText(fi.FieldType, v.Value));
                }
                doc.ActiveLayOut.Entities.AddItem(f);
            }
            return true;
        }

        static string ToText(object v)
        {
            switch (v)
            {
                case null: return null;
                case string s: return s;
                case double d: return d.ToString("R", inv);
                case bool b: return b.ToString();
                case Enum en: return en.ToString();
                case vdColor c: return c.ByLayer ? "ByLayer" : c.ByBlock ? "ByBlock" : c.ToInt32().ToString(inv);
                case System.Collections.Generic.List<int> l: return string.Join(",", l);
                case Vertexes vs: return string.Join(";", vs.Select(p => P(p) + "," + p.Bulge.ToString("R", inv)));
                case gPoints ps: return string.Join(";", ps.Select(P));
                case gPoint p: return P(p);
                default: return null;
            }
        }

        static string P(gPoint p) => p.x.ToString("R", inv) + "," + p.y.ToString("R", inv) + "," + p.z.ToString("R", inv);

        static object FromText(Type t, string s)
        {
            if (t == typeof(string)) return s;
            if (t == typeof(double)) return double.Parse(s, inv);
            if (t == typeof(bool)) return bool.Parse(s);
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t == typeof(vdColor))
                return s == "ByLayer" ? new vdColor { ByLayer = true } : s == "ByBlock" ? new vdColor { ByBlock = true } : new vdColor(System.Drawing.Color.FromArgb(int.Parse(s, inv)));
            if (t == typeof(System.Collections.Generic.List<int>)) return s.Length == 0 ? new System.Collections.Generic.List<int>() : s.Split(',').Select(x => int.Parse(x, inv)).ToList();
            double[][] rows = s.Length == 0 ? new double[0][] : s.Split(';').Select(r => r.Split(',').Select(x => double.Parse(x, inv)).ToArray()).ToArray();
            if (t == typeof(Vertexes)) return new Vertexes(rows.Select(r => new Vertex(new gPoint(r[0], r[1], r[2]), r[3])));
            if (t == typeof(gPoints)) return new gPoints(rows.Select(r => new gPoint(r[0], r[1], r[2])));
            if (t == typeof(Vector)) return new Vector(rows[0][0], rows[0][1], rows[0][2]);
            return new gPoint(rows[0][0], rows[0][1], rows[0][2]);
        }
    }
}
