// A wall panel of a masonry building.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiSetto : csiBuildingElement
    {
        /// <summary>
        /// Uses index 0; the second constructor passes the caller's index to csiBuildingElement
        /// instead.
        /// </summary>
        public csiSetto(csiComponent component) : base(component, 0) { }

        public csiSetto(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// Piano and Muro together are the key getMuro uses to find the panel's wall.
        /// </summary>
        public string Piano
        {
            get { return getVarS("Piano"); }
            set { setVar("Piano", value); }
        }

        public string Muro
        {
            get { return getVarS("Muro"); }
            set { setVar("Muro", value); }
        }

        public double alfa
        {
            get { return getVarD("alfa"); }
            set { setVar("alfa", value); }
        }

        public double De
        {
            get { return getVarD("De"); }
            set { setVar("De", value); }
        }

        public double Du
        {
            get { return getVarD("Du"); }
            set { setVar("Du", value); }
        }

        /// <summary>
        /// In this base class every calculation returns 0 and getVdPoints returns an empty list; a
        /// subclass must override them to produce values.
        /// </summary>
        public virtual double calcKm(double a, double b, double c) { return 0; }
        public virtual double calcMu() { return 0; }
        public virtual double calcVt() { return 0; }
        public virtual double getV(double delta) { return 0; }
        public virtual double getVu() { return 0; }
        public virtual List<point2D> getVdPoints() { return new List<point2D>(); }

        // The ductility shared by all wall panels of a calculation.
        public static double mu;

        // The wall a panel belongs to (same name and floor).
        public csiMuro getMuro()
        {
            // The lookup is on type 401 and matches both Nome against Muro and Piano against
            // Piano, so a wall name used on another floor does not match; the as cast yields null
            // when the result is not a csiMuro.
            return component.getObject(401, "Nome", Muro, "Piano", Piano) as csiMuro;
        }
    }
}
