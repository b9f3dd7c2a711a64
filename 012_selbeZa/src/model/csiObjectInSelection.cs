// One entry of a selection or group: the linked object's "ObjectName.Name", its type and ID, and a distance used for ordering.
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiObjectInSelection : IComparable<csiObjectInSelection>
    {
        public string nome;
        public int ot_type;
        public int objID;
        public double dist;

        public csiObjectInSelection(string name, int ot_type, int objID, double dist)
        {
            this.nome = name;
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
            return nome;
        }

        // Link lists as text for the user: to and from "type.ID;..." or "ObjectName.Nome;...".
        /// <summary>The links "type.ID" joined by ';' ("" for none): a link holds no component to name the objects from.</summary>
        public static string getDescriptionList(csiObjectLink[] links)
        {
            List<string> l = new List<string>();
            if (links != null)
                foreach (csiObjectLink k in links)
                    l.Add(k.getLink());
            return string.Join(";", l);
        }

        /// <summary>
        /// The links "type.ID" joined by ';' of the objects in the list, each given as "type.ID" or "ObjectName.Nome";
        /// objects the component doesn't hold are left out.
        /// </summary>
        public static string getLinkList(csiComponent component, string descriptions)
        {
            List<string> l = new List<string>();
            foreach (string item in (descriptions ?? "").Split(';'))
            {
                string d = item.Trim();
                int dot = d.IndexOf('.');
                if (dot <= 0) continue;
                int t, id;
                csiObject o;
                if (int.TryParse(d.Substring(0, dot), out t) && int.TryParse(d.Substring(dot + 1), out id))
                    o = id >= 1 ? component.getObject(t, id) : null;
                else
                {
                    t = component.getCsiTypeByName(d.Substring(0, dot));
                    o = t == 0 ? null : component.getObject(t, "Nome", d.Substring(dot + 1));
                }
                if (o != null) l.Add(o.getLink());
            }
            return string.Join(";", l);
        }
    }
}
