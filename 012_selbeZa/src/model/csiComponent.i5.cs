// The type id of an object class by its object name (for the expression resolver); objects by a variable's value; styles; commands from a view; simulation playback; the territory object.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>The style of that name (for that element when given), from this model or else the base types archive.</summary>
        public csiStile getStile(string nome, string elemento)
        {
            foreach (csiComponent c in new[] { this, cmpTipiBase })
            {
                if (c == null) continue;
                foreach (csiObject o in c.getObjects(csiSchemaModel.csiStile, "Nome", nome))
                    if (o is csiStile && (elemento == null || ((csiStile)o).Elemento.Equals(elemento))) return (csiStile)o;
            }
            return null;
        }

        public csiStile getStile(string nome) { return getStile(nome, null); }

        /// <summary>A command raised from a view: the view becomes its target.</summary>
        public Dictionary<string, string> switchCommand(object view, csiActionCommand ac)
        {
            ac.target = view;
            return switchCommand(ac);
        }

        /// <summary>
        /// The chart of a simulation variable of an object: its recorded values (type 178, by the object's name) against the
        /// hours from its first record.
        /// </summary>
        public csiChartData getSimulChartData(csiChartMode mode, csiObject obj, string var)
        {
            csiChartData cd = new csiChartData { Title = obj.getName() + " - " + var, AsseXTitle = "Tempo [h]", AsseYTitle = var };
            csiSeriesDataChart s = new csiSeriesDataChart(var, cd.AsseXTitle, var, csiChartType.Line);
            DateTime? t0 = null;
            foreach (DataRow r in getDataTable(csiType_Irrigo.csiSimulRec).Rows)
            {
                if (Convert.ToString(r["Oggetto"]) != obj.getName() || Convert.ToString(r["Variabile"]) != var) continue;
                DateTime t = (DateTime)r["Tempo"];
                if (t0 == null) t0 = t;
                s.addPoint((t - t0.Value).TotalHours, double.Parse(Convert.ToString(r["Valore"]), CultureInfo.InvariantCulture));
            }
            cd.addSeries(s);
            return cd;
        }

        public csiSimulazione getSimulObject() { return getObject(csiType_Irrigo.csiSimulazione, 1) as csiSimulazione; }

        /// <summary>Writes onto the named objects the recorded values whose instant is in [da, a) .</summary>
        public void play_simulate(DateTime da, DateTime a, bool bRedraw)
        {
            DataTable t = getDataTable(csiType_Irrigo.csiSimulRec);
            if (!t.Columns.Contains("Tempo")) return;
            foreach (DataRow r in t.Rows)
            {
                DateTime tm = Convert.ToDateTime(r["Tempo"], CultureInfo.InvariantCulture);
                if (tm < da || tm >= a) continue;
                csiObject o = getCsiObjectByName(Convert.ToString(r["Oggetto"]));
                if (o == null) continue;
                double v;
                string s = Convert.ToString(r["Valore"]);
                if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) o.setVar(Convert.ToString(r["Variabile"]), v);
                else o.setVar(Convert.ToString(r["Variabile"]), s);
            }
            csiSimulazione sim = getSimulObject();
            if (sim != null) sim.DataCorrente = da;
        }

        public void play_simulate(DateTime tempo, bool bRedraw) { play_simulate(tempo, tempo.AddSeconds(1), bRedraw); }
    

        public csiObject getTerritorio() { return getObject(csiConstants.CSI_TERRITORIO, 1); }
    }
}
