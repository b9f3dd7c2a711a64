// A component's alias types, configured type objects and default objects; the Tags of a selection; the typologies
// folder and lookup by name; a table's change notifications held off while objects are pasted in.
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace selbeZa
{
    public partial class csiComponent
    {
        public Dictionary<int, csiObjectAlias> csiAliasObjects = new Dictionary<int, csiObjectAlias>();

        /// <summary>The default category and typology configured for the type (null when none is).</summary>
        public csiConfigObject getTypeObject(int ot_type)
        {
            csiConfigObject o;
            return csiConfigObjects.TryGetValue(ot_type, out o) ? o : null;
        }


        /// <summary>The values of the variable over the objects of the type that match a DataTable filter expression.</summary>
        public string[] fillStringList(string[] list, int ot_type, string var, string filter, bool bNone)
        {
            List<string> l = new List<string>();
            if (bNone) l.Add("(non assegnato)");
            DataTable t = getDataTable(ot_type);
            if (t.Columns.Contains(var))
                l.AddRange(t.Select(filter ?? "").Select(r => System.Convert.ToString(r[var])));
            return l.ToArray();
        }

        /// <summary>Gives every object the same Tags (';'-separated).</summary>
        public void setTags(csiObject[] objs, string tags)
        {
            foreach (csiObject o in objs)
                o.setVar("Tags", tags);
        }

        /// <summary>Holds off (false) or gives back (true) the change notifications and index upkeep of the type's table.</summary>
        public void setSyncronizeTable(int ot_type, bool bSync)
        {
            DataTable t = getDataTable(ot_type);
            if (bSync) t.EndLoadData();
            else t.BeginLoadData();
        }

        /// <summary>The typology by name from the model, else from the typologies archive; null when missing.</summary>
        public csiTipologia getTipologiaByNome(string nome)
        {
            return getTipologia(nome, true);
        }

        /// <summary>The folder of the typology files (edsPath\models\tipologie\).</summary>
        public string getTipologiesPath()
        {
            return edsPath + "\\models\\tipologie\\";
        }

        /// <summary>The next free name of the type, on the name radix configured for the type ("" when none is).</summary>
        public string getNextName(int ot_type)
        {
            csiConfigObject c = getTypeObject(ot_type);
            return getNextName(ot_type, c == null || c.defaultRadixName == null ? "" : c.defaultRadixName);
        }

        /// <summary>Makes the object the current one of its type.</summary>
        public void setCurrentObject(csiObject obj)
        {
            setCurrentObject(obj.csiType(), obj.ID);
        }

        /// <summary>The program's etc folder, with the separator after it.</summary>
        public string getEtcPath()
        {
            return csiTaskManager.getEtcPath() + "\\";
        }
    }
}
