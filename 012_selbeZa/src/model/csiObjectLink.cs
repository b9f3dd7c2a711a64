// A link to a model object, written "ot_type.ID"; lookups of objects by link, by "ObjectName.Name" and by key name.
using System;

namespace selbeZa
{
    /// <summary>
    /// Type 0 means no link: getCsiObject returns null for it without asking the component.
    /// </summary>
    public class csiObjectLink
    {
        public int ot_type;
        public int objID;

        public csiObjectLink(int ot_type, int objID)
        {
            this.ot_type = ot_type;
            this.objID = objID;
        }

        /// <summary>
        /// Only the last two dot-separated parts are read, so "7.12.34" gives type 12 and ID 34.
        /// With fewer than two parts, both fields stay 0. A part that fails to parse also leaves
        /// its field 0, so "12.x" gives type 12 and ID 0.
        /// </summary>
        public csiObjectLink(string link)
        {
            string[] p = (link ?? "").Split('.');
            if (p.Length < 2) return;
            int.TryParse(p[p.Length - 2], out ot_type);
            int.TryParse(p[p.Length - 1], out objID);
        }

        public string getLink()
        {
            return ot_type.ToString() + "." + objID.ToString();
        }

        /// <summary>
        /// Parses through the constructor, so a malformed link yields 0.
        /// </summary>
        public static int getType(string link)
        {
            return new csiObjectLink(link).ot_type;
        }

        public static int getObjID(string link)
        {
            return new csiObjectLink(link).objID;
        }

        /// <summary>
        /// An empty array gives "". Otherwise each link is written as "type.ID", joined by ';'.
        /// </summary>
        public static string getLinks(csiObjectLink[] links)
        {
            return string.Join(";", Array.ConvertAll(links, l => l.getLink()));
        }

        public csiObject getCsiObject(csiComponent component)
        {
            // The object is found by its "ID" variable, compared as text.
            return ot_type == 0 ? null : component.getObject(ot_type, "ID", objID.ToString());
        }

        public static csiObject getCsiObject(csiComponent component, string link)
        {
            return new csiObjectLink(link).getCsiObject(component);
        }

        /// <summary>
        /// The text before the first dot is the type's name, and everything after it is the value,
        /// which may itself contain dots: "Parametro.a.b" looks for value "a.b". An empty name, a
        /// missing or leading dot, or an unknown type name gives null.
        /// </summary>
        static csiObject byName(csiComponent component, string linkName, bool bKey)
        {
            if (string.IsNullOrEmpty(linkName)) return null;
            int dot = linkName.IndexOf('.');
            if (dot <= 0) return null;
            int ot_type = component.getCsiTypeByName(linkName.Substring(0, dot));
            if (ot_type == 0) return null;
            // With bKey set, the variable matched is the one named by getPropKeyName of
            // component.getObject(ot_type); otherwise it is "Nome".
            string var = bKey ? component.getObject(ot_type).getPropKeyName() : "Nome";
            return component.getObject(ot_type, var, linkName.Substring(dot + 1));
        }

        public static csiObject getCsiObjectByName(csiComponent component, string linkName)
        {
            return byName(component, linkName, false);
        }

        public static csiObject getCsiObjectByKeyName(csiComponent component, string linkName)
        {
            return byName(component, linkName, true);
        }

        public static string getPos(csiComponent component, string link)
        {
            csiObject o = getCsiObject(component, link);
            // Gives "0" when the link doesn't resolve to an object, otherwise Pos as text.
            return o == null ? "0" : o.Pos.ToString();
        }
    }
}
