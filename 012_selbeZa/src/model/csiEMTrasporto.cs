// A transport element of a network (a pipe or a channel): the elements it connects and holds, and the settings all of them share.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiEMTrasporto : csiProduct
    {
        // Pick-lists of the grid, filled by the element being edited.
        public static string[] _ListofOrigini = new string[0];
        public static string[] _ListofRecapiti = new string[0];
        // Lengths and slopes computed from the geometry (the network's LungCalcAutom / PendCalcAutom).
        public static bool bLengthAutom;
        public static bool bPendAutom;
        public static bool bVisualizzaVertici;
        // The territory (ground levels) and frame the network is drawn on; cleared when a model closes.
        public static csiTerritorio territorio;
        public static csiRifInfo rif;
        public static double tolleranzaXYselezione = geometry.PREC;

        public csiEMTrasporto(csiComponent component, int index) : base(component, index) { }

        public virtual List<int> getTipiOrigine() { return new List<int>(); }
        public virtual List<int> getTipiRecapito() { return new List<int>(); }
        public virtual List<int> getTipoElementiInterni() { return new List<int>(); }
        public virtual List<int> getTipoElementiEsterni() { return new List<int>(); }
    }
}
