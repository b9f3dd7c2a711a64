// The typologies a model uses: each marked "Utilizzata" when some object of the model names it.
using System;
using System.Collections.Generic;
using System.Data;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>Marks each typology of the model (type 208) "Utilizzata" when an object of the model names it as its Tipologia.</summary>
        public void UpdateUtilizzoTipologie()
        {
            string tTip = "T" + (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA;
            HashSet<string> used = new HashSet<string>();
            foreach (DataTable t in data.Tables)
                if (t.TableName != tTip && t.Columns.Contains("Tipologia"))
                    foreach (DataRow r in t.Rows)
                        used.Add(Convert.ToString(r["Tipologia"]));
            foreach (csiObject o in getObjects((int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA))
                o.setVar("Utilizzata", used.Contains(o.getVarS("Nome")));
        }
    }
}
