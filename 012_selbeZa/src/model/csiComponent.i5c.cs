// Model configurations (type 156, "Configurazioni"): a configuration is the set of rows of T156 sharing its Nome; each row changes
// one parameter (Parametro) to Valore on the elements of a kind (TipoElemento, e.g. "RDTratto") named Elemento (all of them when empty).
using System;
using System.Collections.Generic;
using System.Data;

namespace selbeZa
{
    public partial class csiComponent
    {
        readonly Dictionary<string, List<Tuple<csiObject, string, object>>> configurationBackup = new Dictionary<string, List<Tuple<csiObject, string, object>>>();

        /// <summary>Applies the configuration to the model, keeping the values it replaces for restoreModel.</summary>
        public void setConfigurationModel(string nome)
        {
            List<Tuple<csiObject, string, object>> saved = new List<Tuple<csiObject, string, object>>();
            DataTable t = getDataTable((int)objectType.tRDConfig);
            foreach (DataRow r in t.Rows)
            {
                Func<string, string> val = c => t.Columns.Contains(c) && r[c] != DBNull.Value ? r[c].ToString() : "";
                if (val("Nome") != nome || val("Parametro") == "") continue;
                int ot = getCsiTypeByName(val("TipoElemento"));
                if (ot == 0) continue;
                foreach (csiObject o in getObjects(ot))
                {
                    if (val("Elemento") != "" && o.getVarS("Nome") != val("Elemento")) continue;
                    saved.Add(Tuple.Create(o, val("Parametro"), o.getVar(val("Parametro"))));
                    o.setVar(val("Parametro"), val("Valore"));
                }
            }
            configurationBackup[nome] = saved;
        }

        /// <summary>Puts back the values the configuration replaced (results written meanwhile stay).</summary>
        public void restoreModel(string nome)
        {
            List<Tuple<csiObject, string, object>> saved;
            if (!configurationBackup.TryGetValue(nome, out saved)) return;
            for (int i = saved.Count - 1; i >= 0; i--) saved[i].Item1.setVar(saved[i].Item2, saved[i].Item3);
            configurationBackup.Remove(nome);
        }
    }
}
