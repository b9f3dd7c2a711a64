// Keeps an object's model (CAD) and map (lat/lng) coordinates in step, through the territory's reference point.
using System;

namespace selbeZa
{
    /// <summary>
    /// The territory's X, Y (model, metres) and Lat, Lng (degrees) name the same point; around it the map is taken as a local plane
    /// (equirectangular, Earth radius 6378137 m).
    /// </summary>
    public static class csiGeoreferenziazione
    {
        const double R = 6378137;

        static csiObject riferimento(csiComponent component)
        {
            csiObject t = component.getTerritorio();
            return t != null && (t.getVarD("Lat") != 0 || t.getVarD("Lng") != 0) ? t : null;
        }

        public static bool canGeoreference(csiComponent component) { return riferimento(component) != null; }

        static point3D toGIS(csiObject r, point3D p)
        {
            double lat0 = r.getVarD("Lat"), k = Math.PI / 180 * R;
            return new point3D(r.getVarD("Lng") + (p.x - r.getVarD("X")) / (k * Math.Cos(lat0 * Math.PI / 180)), lat0 + (p.y - r.getVarD("Y")) / k, p.z);
        }

        static point3D toCAD(csiObject r, point3D p)
        {
            double lat0 = r.getVarD("Lat"), k = Math.PI / 180 * R;
            return new point3D(r.getVarD("X") + (p.x - r.getVarD("Lng")) * k * Math.Cos(lat0 * Math.PI / 180), r.getVarD("Y") + (p.y - lat0) * k, p.z);
        }

        /// <summary>From model coordinates: writes the object's map position (x = Lng, y = Lat).</summary>
        public static void updateObjByCAD(csiComponent component, csiObject obj, point3D p)
        {
            csiObject r = riferimento(component);
            if (r == null) return;
            point3D g = toGIS(r, p);
            obj.setX(csiDrawMode.LatLng, g.x);
            obj.setY(csiDrawMode.LatLng, g.y);
        }

        public static void updateObjByCAD(csiComponent component, csiObject obj, point3D[] coords)
        {
            csiObject r = riferimento(component);
            if (r == null || coords == null) return;
            obj.saveCoords(csiDrawMode.LatLng, Array.ConvertAll(coords, p => toGIS(r, p)));
        }

        /// <summary>From map coordinates (x = Lng, y = Lat): writes the object's model position.</summary>
        public static void updateObjByGIS(csiComponent component, csiObject obj, point3D p)
        {
            csiObject r = riferimento(component);
            if (r == null) return;
            point3D c = toCAD(r, p);
            obj.setX(0, c.x);
            obj.setY(0, c.y);
        }

        public static void updateObjByGIS(csiComponent component, csiObject obj, point3D[] coords)
        {
            csiObject r = riferimento(component);
            if (r == null || coords == null) return;
            obj.saveCoords(0, Array.ConvertAll(coords, p => toCAD(r, p)));
        }
    }
}
