// Stand-in for the SharpKml library (KML 2.2 reading and writing), which can't be had here. It holds only what the
// program calls: a document of styles, folders and placemarks (point or line) written as KML 2.2 and read back;
// Flatten walks the tree; CalculateLookAt gives the centre of a placemark's coordinates.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SharpKml.Base;
using SharpKml.Dom;

namespace SharpKml.Base
{
	/// <summary>A colour as KML writes it: aabbggrr.</summary>
	public struct Color32
	{
		public byte Alpha, Blue, Green, Red;

		public Color32(byte alpha, byte blue, byte green, byte red)
		{
			Alpha = alpha; Blue = blue; Green = green; Red = red;
		}

		public override string ToString()
		{
			return string.Format("{0:x2}{1:x2}{2:x2}{3:x2}", Alpha, Blue, Green, Red);
		}

		public static Color32 Parse(string s)
		{
			uint v = Convert.ToUInt32(s.Trim(), 16);
			return new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
		}
	}

	public class Vector
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double? Altitude { get; set; }

		public Vector() { }

		public Vector(double latitude, double longitude)
		{
			Latitude = latitude; Longitude = longitude;
		}

		public Vector(double latitude, double longitude, double altitude) : this(latitude, longitude)
		{
			Altitude = altitude;
		}
	}
}

namespace SharpKml.Dom
{
	public enum ColorMode { Normal, Random }

	public abstract class Element
	{
		internal virtual IEnumerable<Element> Children { get { return Enumerable.Empty<Element>(); } }
	}

	public class Description
	{
		public string Text { get; set; }
	}

	public abstract class Feature : Element
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public Description Description { get; set; }
		public Uri StyleUrl { get; set; }
	}

	public abstract class Container : Feature
	{
		private readonly List<Feature> features = new List<Feature>();
		public IEnumerable<Feature> Features { get { return features; } }
		public void AddFeature(Feature feature) { features.Add(feature); }
		internal override IEnumerable<Element> Children { get { return features; } }
	}

	public class Document : Container
	{
		private readonly List<Style> styles = new List<Style>();
		public IEnumerable<Style> Styles { get { return styles; } }
		public void AddStyle(Style style) { styles.Add(style); }
	}

	public class Folder : Container { }

	public class Placemark : Feature
	{
		public Geometry Geometry { get; set; }
		internal override IEnumerable<Element> Children { get { return Geometry == null ? base.Children : new Element[] { Geometry }; } }
	}

	public abstract class Geometry : Element
	{
		public string Id { get; set; }
		internal abstract IEnumerable<Vector> Vertices { get; }
	}

	public class Point : Geometry
	{
		public Vector Coordinate { get; set; }
		internal override IEnumerable<Vector> Vertices { get { return Coordinate == null ? new Vector[0] : new[] { Coordinate }; } }
	}

	public class CoordinateCollection : List<Vector> { }

	public class LineString : Geometry
	{
		public CoordinateCollection Coordinates { get; set; }
		internal override IEnumerable<Vector> Vertices { get { return Coordinates ?? new CoordinateCollection(); } }
	}

	public class LookAt
	{
		public double? Latitude { get; set; }
		public double? Longitude { get; set; }
		public double? Altitude { get; set; }
	}

	public class IconStyle
	{
		public class IconLink
		{
			public Uri Href { get; set; }
			public IconLink(Uri href) { Href = href; }
		}

		public Color32? Color { get; set; }
		public ColorMode? ColorMode { get; set; }
		public double? Scale { get; set; }
		public IconLink Icon { get; set; }
	}

	public class LineStyle
	{
		public Color32? Color { get; set; }
		public ColorMode? ColorMode { get; set; }
		public double? Width { get; set; }
	}

	public class Style
	{
		public string Id { get; set; }
		public IconStyle Icon { get; set; }
		public LineStyle Line { get; set; }
	}
}

namespace SharpKml.Engine
{
	public static class ElementExtensions
	{
		/// <summary>The element and every element below it, depth first.</summary>
		public static IEnumerable<Element> Flatten(this Element element)
		{
			yield return element;
			// Children here are only the features of containers and a placemark's geometry, so
			// styles, descriptions and the like are never yielded, unlike SharpKml's Flatten,
			// which walks every child element.
			foreach (Element child in element.Children)
				foreach (Element e in child.Flatten())
					yield return e;
		}
	}

	public static class FeatureExtensions
	{
		/// <summary>Looks at the centre of the box around the placemarks' coordinates; null when there are none.</summary>
		public static LookAt CalculateLookAt(this Feature feature)
		{
			// Only the centre of the coordinates' box is set; no range, tilt or heading is worked
			// out, unlike SharpKml, whose LookAt also gets a range from the size of the bounds.
			var pts = feature.Flatten().OfType<Geometry>().SelectMany(g => g.Vertices).ToList();
			if (pts.Count == 0)
				return null;
			var alts = pts.Where(p => p.Altitude.HasValue).Select(p => p.Altitude.Value).ToList();
			return new LookAt
			{
				Latitude = (pts.Min(p => p.Latitude) + pts.Max(p => p.Latitude)) / 2,
				Longitude = (pts.Min(p => p.Longitude) + pts.Max(p => p.Longitude)) / 2,
				Altitude = alts.Count == 0 ? (double?)null : (alts.Min() + alts.Max()) / 2
			};
		}
	}

	public class KmlFile
	{
		private static readonly XNamespace ns = "http://www.opengis.net/kml/2.2";
		private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		public Element Root { get; private set; }

		public static KmlFile Create(Element root, bool duplicates)
		{
			// The duplicates argument is ignored and ids are never checked, whereas SharpKml given
			// false throws when two elements share an id.
			return new KmlFile { Root = root };
		}

		public void Save(Stream stream)
		{
			var kml = new XElement(ns + "kml", write(Root));
			var doc = new XDocument(new XDeclaration("1.0", "utf-8", null), kml);
			var w = new StreamWriter(stream, new System.Text.UTF8Encoding(false));
			doc.Save(w);
			w.Flush();
		}

		public static KmlFile Load(Stream stream)
		{
			XElement kml = XDocument.Load(stream).Root;
			XElement first = kml.Name.LocalName == "kml" ? kml.Elements().FirstOrDefault() : kml;
			// Root is the first element inside kml (or the file's root when it is not kml), not a
			// Kml element as SharpKml gives for a kml file.
			return new KmlFile { Root = first == null ? null : read(first) };
		}

		private static string coords(IEnumerable<Vector> pts)
		{
			return string.Join(" ", pts.Select(p => p.Longitude.ToString(inv) + "," + p.Latitude.ToString(inv)
				+ (p.Altitude.HasValue ? "," + p.Altitude.Value.ToString(inv) : "")));
		}

		private static XElement write(Element e)
		{
			var f = e as Feature;
			XElement x;
			if (e is Document) x = new XElement(ns + "Document");
			else if (e is Folder) x = new XElement(ns + "Folder");
			else if (e is Placemark) x = new XElement(ns + "Placemark");
			else if (e is Point p)
				return new XElement(ns + "Point", idAttr(p.Id), new XElement(ns + "coordinates", coords(p.Vertices)));
			else if (e is LineString l)
				return new XElement(ns + "LineString", idAttr(l.Id), new XElement(ns + "coordinates", coords(l.Vertices)));
			else throw new NotSupportedException(e.GetType().Name);

			x.Add(idAttr(f.Id));
			if (f.Name != null) x.Add(new XElement(ns + "name", f.Name));
			if (f.Description != null) x.Add(new XElement(ns + "description", f.Description.Text));
			if (f.StyleUrl != null) x.Add(new XElement(ns + "styleUrl", f.StyleUrl.OriginalString));
			if (e is Document d)
				foreach (Style s in d.Styles) x.Add(writeStyle(s));
			if (e is Placemark pm && pm.Geometry != null) x.Add(write(pm.Geometry));
			if (e is Container c)
				foreach (Feature child in c.Features) x.Add(write(child));
			return x;
		}

		private static XAttribute idAttr(string id)
		{
			return id == null ? null : new XAttribute("id", id);
		}

		private static XElement writeStyle(Style s)
		{
			var x = new XElement(ns + "Style", idAttr(s.Id));
			if (s.Icon != null)
			{
				var i = new XElement(ns + "IconStyle");
				if (s.Icon.Color.HasValue) i.Add(new XElement(ns + "color", s.Icon.Color.Value.ToString()));
				if (s.Icon.ColorMode.HasValue) i.Add(new XElement(ns + "colorMode", s.Icon.ColorMode.Value.ToString().ToLowerInvariant()));
				if (s.Icon.Scale.HasValue) i.Add(new XElement(ns + "scale", s.Icon.Scale.Value.ToString(inv)));
				if (s.Icon.Icon != null) i.Add(new XElement(ns + "Icon", new XElement(ns + "href", s.Icon.Icon.Href.OriginalString)));
				x.Add(i);
			}
			if (s.Line != null)
			{
				var l = new XElement(ns + "LineStyle");
				if (s.Line.Color.HasValue) l.Add(new XElement(ns + "color", s.Line.Color.Value.ToString()));
				if (s.Line.ColorMode.HasValue) l.Add(new XElement(ns + "colorMode", s.Line.ColorMode.Value.ToString().ToLowerInvariant()));
				if (s.Line.Width.HasValue) l.Add(new XElement(ns + "width", s.Line.Width.Value.ToString(inv)));
				x.Add(l);
			}
			return x;
		}

		private static List<Vector> readCoords(XElement g)
		{
			var list = new List<Vector>();
			string text = (string)g.Element(g.Name.Namespace + "coordinates") ?? "";
			foreach (string t in text.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] v = t.Split(',');
				var p = new Vector(double.Parse(v[1], inv), double.Parse(v[0], inv));
				if (v.Length > 2) p.Altitude = double.Parse(v[2], inv);
				list.Add(p);
			}
			return list;
		}

		private static Element read(XElement x)
		{
			XNamespace n = x.Name.Namespace;
			Feature f;
			switch (x.Name.LocalName)
			{
				case "Document": f = new Document(); break;
				case "Folder": f = new Folder(); break;
				case "Placemark": f = new Placemark(); break;
				// Anything but Document, Folder and Placemark reads as null and is dropped by the
				// container loop, so styles, and geometry other than Point and LineString, are
				// lost on loading, which SharpKml would keep.
				default: return null;
			}
			f.Id = (string)x.Attribute("id");
			f.Name = (string)x.Element(n + "name");
			if (x.Element(n + "description") != null)
				f.Description = new Description { Text = (string)x.Element(n + "description") };
			if (x.Element(n + "styleUrl") != null)
				f.StyleUrl = new Uri((string)x.Element(n + "styleUrl"), UriKind.RelativeOrAbsolute);
			if (f is Placemark pm)
			{
				XElement g = x.Element(n + "Point");
				if (g != null)
					pm.Geometry = new Point { Id = (string)g.Attribute("id"), Coordinate = readCoords(g).FirstOrDefault() };
				g = x.Element(n + "LineString");
				if (g != null)
				{
					var cc = new CoordinateCollection();
					cc.AddRange(readCoords(g));
					pm.Geometry = new LineString { Id = (string)g.Attribute("id"), Coordinates = cc };
				}
			}
			if (f is Container c)
				foreach (XElement child in x.Elements())
					if (read(child) is Feature cf)
						c.AddFeature(cf);
			return f;
		}
	}
}
