// Survey points (type 523): a named point with its elevation; adding one near an existing point reuses it.
using System.ComponentModel;

namespace selbeZa
{
    public class csiPuntoTopografico : csiElement
    {
        /// <summary>While on, add returns the point already within geometry.PREC of the position instead of a new one.</summary>
        public static bool bCheckNear = true;

        public csiPuntoTopografico(csiComponent component) : base(component, 0) { }

        public csiPuntoTopografico(csiComponent component, int index) : base(component, index) { }

        public override int csiType() { return (int)csiOT.PuntoTopografico; }

        public override string objectName() { return "PuntoTopografico"; }

        [DisplayName("Est"), Description("Coordinata X")]
        public double X { get { return getX(0); } set { setX(0, value); } }

        [DisplayName("Nord"), Description("Coordinata Y")]
        public double Y { get { return getY(0); } set { setY(0, value); } }

        /// <summary>The first point within prec of pt in plan, or null.</summary>
        public static csiPuntoTopografico find(csiComponent component, point3D pt, double prec)
        {
            csiObject[] pts = component.getObjects((int)csiOT.PuntoTopografico);
            if (pts != null)
                foreach (csiObject o in pts)
                    if (new point3D(o.getX(0), o.getY(0)).Equal2D(pt, prec)) return o as csiPuntoTopografico;
            return null;
        }

        /// <summary>A new point at p named Nome (the next free "P" name when empty or taken).</summary>
        public static csiPuntoTopografico add(csiComponent component, string Nome, point3D p)
        {
            if (bCheckNear)
            {
                csiPuntoTopografico near = find(component, p, geometry.PREC);
                if (near != null) return near;
            }
            csiPuntoTopografico pt = new csiPuntoTopografico(component);
            pt.createDataRow();
            pt.setDefault();
            int t = pt.csiType();
            pt.Nome = Nome == "" || component.getObject(t, "Nome", Nome) != null ? component.getNextName(t, "P") : Nome;
            pt.X = p.x;
            pt.Y = p.y;
            pt.setVar("Z", p.z);
            component.addNewObject(pt);
            return pt;
        }
    }
}
