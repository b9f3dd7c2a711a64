// Sewer collectors and open channels added from a reach's name and outline; the manholes' shared drawing settings.
using System;

namespace selbeZa
{
    public partial class csiCollettoreScarico : csiEMTrasporto
    {
        public csiCollettoreScarico(csiComponent component) : base(component, 0) { }

        public override int csiType() { return 115; }

        /// <summary>Plan length of the outline.</summary>
        public double Lunghezza
        {
            get
            {
                point3D[] c = loadCoords(0);
                double l = 0;
                if (c != null) for (int i = 1; i < c.Length; i++) l += Math.Sqrt(Math.Pow(c[i].x - c[i - 1].x, 2) + Math.Pow(c[i].y - c[i - 1].y, 2));
                return l;
            }
        }

        /// <summary>Fall from the first to the last vertex over the plan length (0 when the length is nil).</summary>
        public double pendenza
        {
            get
            {
                point3D[] c = loadCoords(0);
                double l = Lunghezza;
                return c == null || l == 0 ? 0 : (c[0].z - c[c.Length - 1].z) / l;
            }
        }

        public static csiCollettoreScarico add(csiComponent component, string Nome, point3D[] coords)
        {
            return (csiCollettoreScarico)csiEMTrasporto.add(component, new csiCollettoreScarico(component), Nome, coords);
        }
    }

    public partial class csiCanale : csiEMTrasporto
    {
        public csiCanale(csiComponent component) : base(component, 0) { }

        public override int csiType() { return 127; }

        public static csiCanale add(csiComponent component, string Nome, point3D[] coords)
        {
            return (csiCanale)csiEMTrasporto.add(component, new csiCanale(component), Nome, coords);
        }
    }

    public partial class csiEMTrasporto
    {
        /// <summary>Registers el with the outline coords, named Nome unless an element of its type already is.</summary>
        internal static csiEMTrasporto add(csiComponent component, csiEMTrasporto el, string Nome, point3D[] coords)
        {
            el.createDataRow();
            el.setDefault();
            if (component.getObject(el.csiType(), "Nome", Nome) == null) el.Nome = Nome;
            el.saveCoords(0, coords);
            component.addNewObject(el);
            return el;
        }
    }

    public partial class csiPozzetto
    {
        /// <summary>Manholes' automatic height: whether it is on and the drop it adds.</summary>
        public static bool bHautom;
        public static double DHAutom;
        public static csiRifInfo rif;
        public static csiTerritorio territorio;
    }
}
