/*
 * Writes and reads KML with SharpKml for the network models. Export builds a document with shared
 * styles and one "Rete" folder holding a points folder for manholes and a lines folder for pipes,
 * each placemark pointing at its style by a "#id" reference, then saves it to the output file.
 * export and import pick the routine from the model extension, and export reports any failure as
 * false. importPuntiTopografici reads every placemark of a KML file, converts its position to UTM
 * and adds it to the component as a topographic point.
 */
using System;
using System.Linq;
using selbeZa;
using SharpKml.Engine;
using SharpKml.Dom;
using SharpKml.Base;
using System.IO;

namespace brineLix
{
    public class Kml
    {
        public static string[] getExportMode(csiComponent component)
        {
            return new string[] { "Rete" };
        }

        public static bool export(csiComponent component, string filenameOut, string[] options)
        {
            // Only an exact ".acq" or ".fgn" extension is exported, and the sewer routine never
            // gets the options; any other extension writes nothing yet returns true.
            if (component.getModelExt().Equals(".acq"))
            {
                try
                {
                    exportAcq(component, filenameOut, options);
                }
                catch
                {
                    return false;
                }
            }
            else if (component.getModelExt().Equals(".fgn"))
            {
                try
                {
                    exportFgn(component, filenameOut, null);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        public static void exportPuntiTopografici(csiComponent component, string filenameOut, System.Collections.Generic.Dictionary<string, string> sheets)
        {
        }

        public static void exportAcq(csiComponent component, string filenameOut, string[] options)
        {
            // FileMode.CreateNew at the end throws if the file exists, so an old file is removed
            // first.
            if (System.IO.File.Exists(filenameOut))
                System.IO.File.Delete(filenameOut);

            Document doc = new Document();
            KmlFile kml = KmlFile.Create(doc, false);

            // Define a pushpin
            Style s1 = new Style();
            // This id and "condotta" below must match the "#pozzetto" and "#condotta" style
            // references set on the placemarks.
            s1.Id = "pozzetto";
            s1.Icon = new IconStyle();
            s1.Icon.Color = new Color32(Convert.ToByte(255), Convert.ToByte(0), Convert.ToByte(255), Convert.ToByte(0));
            // ColorMode.Random asks KML viewers to apply a random variation to the base colour for
            // each placemark using this style.
            s1.Icon.ColorMode = ColorMode.Random;
            s1.Icon.Icon = new IconStyle.IconLink(new Uri("http://maps.example/models/mapimages/pozzetto.png"));
            s1.Icon.Scale = 1.1d;
            doc.AddStyle(s1);

            Style s2 = new Style();
            s2.Id = "condotta";
            s2.Line = new LineStyle();
            s2.Line.Color = new Color32(Convert.ToByte(255), Convert.ToByte(0), Convert.ToByte(255), Convert.ToByte(0));
            s2.Line.ColorMode = ColorMode.Random;
            s2.Line.Width = (double)5;
            doc.AddStyle(s2);

            Folder fold_net = new Folder();
            fold_net.Id = "Rete";
            fold_net.Name = "Rete";
            doc.AddFeature(fold_net);

            var items = component.getObjects(csiClasse.pozzetto);
            // A null list leaves out its folder entirely; the "Rete" folder is written even when
            // both lists are null.
            if (items != null)
            {
                Folder fold = new Folder();
                fold.Name = "Pozzetti";
                fold_net.AddFeature(fold);

                foreach (var item in items)
                {
                    // Each item must be a csiProduct: otherwise o is null, the next line throws
                    // and export returns false.
                    var o = item as csiProduct;
                    point3D p = new point3D(o.getX(), o.getY(), o.getZ());
                    Point point = new Point();
                    // The model's coordinates go into the KML unchanged, with no projection to
                    // longitude and latitude.
                    point.Coordinate = new Vector(p.x, p.y, p.z);
                    Placemark pm = new Placemark();
                    pm.Id = item.ID.ToString();
                    pm.Geometry = point;
                    pm.Name = item.getVarS("Nome");
                    pm.StyleUrl = new Uri("#pozzetto", UriKind.Relative);
                    fold.AddFeature(pm);
                }
            }

            items = component.getObjects(csiClasse.condotta);
            if (items != null)
            {
                Folder fold = new Folder();
                fold.Name = "Condotte";
                fold_net.AddFeature(fold);

                foreach (var item in items)
                {
                    var pts = item.loadCoords();
                    LineString ls = new LineString();
                    ls.Id = item.ID.ToString();
                    ls.Coordinates = new CoordinateCollection();
                    // Every stored vertex becomes one line point, in the order loadCoords returns
                    // them.
                    for (int i = 1; i <= pts.Length; i++)
                        ls.Coordinates.Add(new Vector(pts[i - 1].x, pts[i - 1].y, pts[i - 1].z));

                    Placemark pm = new Placemark();
                    pm.Id = item.ID.ToString();
                    pm.Geometry = ls;
                    pm.Name = item.getVarS("Nome");
                    pm.Description = new Description();
                    // The tooltip text built with these draw settings becomes the placemark
                    // description.
                    pm.Description.Text = item.getTooltip(new csiDrawMode(null, selbeZa.coordFlags.all, false, false));
                    pm.StyleUrl = new Uri("#condotta", UriKind.Relative);
                    fold.AddFeature(pm);
                }
            }
            using (System.IO.FileStream stream = new System.IO.FileStream(filenameOut, System.IO.FileMode.CreateNew))
                kml.Save(stream);
        }

        /// <summary>
        /// The sewer network as exportAcq writes the water network: a "Rete" folder with the manholes as points
        /// ("Pozzetti") and the collectors as lines ("Collettori", their tooltip as description).
        /// </summary>
        public static void exportFgn(csiComponent component, string filenameOut, string[] options)
        {
            Document doc = new Document();
            KmlFile kml = KmlFile.Create(doc, false);

            Style s1 = new Style();
            s1.Id = "pozzetto";
            s1.Icon = new IconStyle();
            s1.Icon.Color = new Color32(Convert.ToByte(255), Convert.ToByte(0), Convert.ToByte(255), Convert.ToByte(0));
            s1.Icon.ColorMode = ColorMode.Random;
            s1.Icon.Icon = new IconStyle.IconLink(new Uri("http://maps.example/models/mapimages/pozzetto.png"));
            s1.Icon.Scale = 1.1d;
            doc.AddStyle(s1);

            Style s2 = new Style();
            s2.Id = "collettore";
            s2.Line = new LineStyle();
            // Unlike the water network, the collector colour is fixed with ColorMode.Normal rather
            // than given a random variation.
            s2.Line.Color = new Color32(Convert.ToByte(255), Convert.ToByte(139), Convert.ToByte(69), Convert.ToByte(19));
            s2.Line.ColorMode = ColorMode.Normal;
            s2.Line.Width = (double)5;
            doc.AddStyle(s2);

            Folder fold_net = new Folder();
            fold_net.Id = "Rete";
            fold_net.Name = "Rete";
            doc.AddFeature(fold_net);

            var items = component.getObjects(csiClasse.pozzettoFogna);
            if (items != null)
            {
                Folder fold = new Folder();
                fold.Name = "Pozzetti";
                fold_net.AddFeature(fold);
                foreach (var item in items)
                {
                    Placemark pm = new Placemark();
                    pm.Id = item.ID.ToString();
                    // Manholes are read through getX, getY and getZ of the object itself, without
                    // the cast used for the water network.
                    pm.Geometry = new Point { Coordinate = new Vector(item.getX(), item.getY(), item.getZ()) };
                    pm.Name = item.getVarS("Nome");
                    pm.StyleUrl = new Uri("#pozzetto", UriKind.Relative);
                    fold.AddFeature(pm);
                }
            }

            // Collectors use their own "collettore" style, while the manhole style is the same as
            // in exportAcq.
            items = component.getObjects(csiClasse.collettore);
            if (items != null)
            {
                Folder fold = new Folder();
                fold.Name = "Collettori";
                fold_net.AddFeature(fold);
                foreach (var item in items)
                {
                    LineString ls = new LineString();
                    ls.Id = item.ID.ToString();
                    ls.Coordinates = new CoordinateCollection();
                    foreach (point3D p in item.loadCoords())
                        ls.Coordinates.Add(new Vector(p.x, p.y, p.z));

                    Placemark pm = new Placemark();
                    pm.Id = item.ID.ToString();
                    pm.Geometry = ls;
                    pm.Name = item.getVarS("Nome");
                    pm.Description = new Description();
                    pm.Description.Text = item.getTooltip(new csiDrawMode(null, selbeZa.coordFlags.all, false, false));
                    pm.StyleUrl = new Uri("#collettore", UriKind.Relative);
                    fold.AddFeature(pm);
                }
            }
            // FileMode.Create overwrites an existing file, so unlike exportAcq no delete is needed
            // first.
            using (FileStream stream = new FileStream(filenameOut, FileMode.Create))
                kml.Save(stream);
        }

        public static string[] getImportMode(csiComponent component)
        {
            return new string[] { "Rete" };
        }

        public static void import(csiComponent component, string filenameIn, string[] options)
        {
            // Only the extension chooses the importer, and options reach only the water routine;
            // any other extension imports nothing.
            if (component.getModelExt().Equals(".acq"))
            {
                importAcq(component, filenameIn, options);
            }
            else if (component.getModelExt().Equals(".fgn"))
            {
                importFgn(component, filenameIn, null);
            }
        }

        public static void importPuntiTopografici(csiComponent component, string filenameIn, System.Collections.Generic.Dictionary<string, string> sheets)
        {
            try
            {
                // FileMode.Open requires the file to exist; the stream stays open until all points
                // are added and saved.
                using (System.IO.Stream s = System.IO.File.Open(filenameIn, System.IO.FileMode.Open))
                {
                    KmlFile kml = KmlFile.Load(s);
                    // Flatten walks the whole element tree, so placemarks nested in any folder or
                    // document are read, not just top-level ones.
                    var ptms = kml.Root.Flatten().OfType<Placemark>();
                    foreach (Placemark o in ptms)
                    {
                        string zonaOut = "";
                        double nord = 0, est = 0;
                        // The zone returned in zonaOut is not used. Any failure here, such as a
                        // placemark with no position, leaves the loop and is rethrown to the caller.
                        // Points already added stay in the component, but Save is skipped.
                        GIS.LLtoUTM(o.CalculateLookAt().Latitude.Value, o.CalculateLookAt().Longitude.Value, ref nord, ref est, ref zonaOut);



                        // Northing goes in as x and easting as y; the altitude comes from the same
                        // computed view, and CalculateLookAt runs once per use, three times per
                        // placemark.
                        point3D p = new point3D(nord, est, o.CalculateLookAt().Altitude.Value);
                        string n = o.Name;
                        // Only an empty name is replaced by the name from getNextName for
                        // topographic points; a null name is passed on as it is.
                        if (n == "")
                            n = component.getNextName(csiClasse.puntoTopografico, "");

                        csiPuntoTopografico.add(
                            component,
                            n,
                            p);
                    }

                    // The component is saved once, after every placemark has been added.
                    component.Save();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void importAcq(csiComponent component, string filenameIn, string[] options)
        {
        }

        public static void importFgn(csiComponent component, string filenameIn, string[] options)
        {

        }
    }
}
