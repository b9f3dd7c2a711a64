// What the network components (csiDefNet, csiRetiDeflusso, ...) override: calculation, statistics, exchange files, demo limits.
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>A limit of the demo mode of a component (e.g. the maximum number of reaches).</summary>
    public class csiDemoParameter
    {
        public string descrizione;
        public object value;

        public csiDemoParameter(string descrizione, object value)
        {
            this.descrizione = descrizione;
            this.value = value;
        }

        public int valueI { get { return Convert.ToInt32(value); } }
    }

    public partial class csiComponent
    {
        // The drainage networks' node type, as csiRetiDeflusso names it.
        public const int act_Export2Excel = 1001;

        // The network's results are up to date (set at the end of a calculation, cleared when an input changes).
        public bool bCalculate;

        public Dictionary<string, csiDemoParameter> demoParameters = new Dictionary<string, csiDemoParameter>();

        public virtual void initDemoParameters() { }
        public virtual bool checkModelDemo() { return true; }

        public virtual List<csiObjectMsgLink> calculate(int mode) { return new List<csiObjectMsgLink>(); }
        public virtual double[] calcStatisticheRete(bool bEsploraDati) { return new double[0]; }
        public virtual void importStandardFiles(string path) { }
        public virtual void export2Kml(string filename) { }
        public virtual void export2Excel(string filename) { }
    }
}
