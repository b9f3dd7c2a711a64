// One entry of a selection or group: the linked object's "ObjectName.Name", its type and ID, and a distance used for ordering.
using System;

namespace selbeZa
{
    public partial class csiObjectInSelection : IComparable<csiObjectInSelection>
    {
        public string name;
        public int ot_type;
        public int objID;
        public double dist;

        public csiObjectInSelection(string name, int ot_type, int objID, double dist)
        {
            this.name = name;
            this.ot_type = ot_type;
            this.objID = objID;
            this.dist = dist;
        }

        public string getLink()
        {
            return ot_type.ToString() + "." + objID.ToString();
        }

        public int CompareTo(csiObjectInSelection other)
        {
            return other == null ? 1 : dist.CompareTo(other.dist);
        }

        public override string ToString()
        {
            return name;
        }
    }
}
