// csiComponent members the water-supply and irrigation files use: the standard bill of quantities (csiBuildMod
// overrides it) and the "in use" mark of the model's typologies.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>True for the components that build their bill of quantities from the typologies in use.</summary>
        public virtual bool IsComputoStandard() { return false; }

        /// <summary>Builds the standard price list, bill categories and quantity criteria (components with one override it).</summary>
        public virtual void makeStandardComputo() { }

        /// <summary>The typology names (Tipologia) the objects of the tables name.</summary>
        static HashSet<string> tipologieUsate(IEnumerable<DataTable> tables)
        {
            HashSet<string> used = new HashSet<string>();
            foreach (DataTable t in tables)
                if (t.Columns.Contains("Tipologia"))
                    foreach (DataRow r in t.Rows)
                        used.Add(Convert.ToString(r["Tipologia"]));
            return used;
        }

        /// <summary>
        /// Marks each typology of the model (type 208) "Utilizzata" when an object of the model names it as its Tipologia.
        /// </summary>
        public void UpdateUtilizzoTipologie()
        {
            string tTip = "T" + (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA;
            HashSet<string> used = tipologieUsate(data.Tables.Cast<DataTable>().Where(t => t.TableName != tTip));
            foreach (csiObject o in getObjects((int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA))
                o.setVar("Utilizzata", used.Contains(o.getVarS("Nome")));
        }
    }
}
