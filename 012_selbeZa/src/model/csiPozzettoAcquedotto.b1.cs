namespace selbeZa
{
    public partial class csiPozzettoAcquedotto
    {
        /// <summary>Registers a new manhole at the point, named P1, P2 ...</summary>
        public static csiPozzettoAcquedotto add(csiComponent component, point3D p)
        {
            csiPozzettoAcquedotto o = new csiPozzettoAcquedotto(component);
            o.createDataRow();
            o.setDefault();
            o.Nome = component.getNextName(o.csiType(), "P");
            o.setX(p.x);
            o.setY(p.y);
            o.setVar("Z", p.z);
            component.addNewObject(o);
            return o;
        }
    }
}
