// A time series: its values as text "date|value;date|value..." (dates in the invariant format).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace selbeZa
{
    public class csiTimeSerie : csiObject
    {
        public csiTimeSerie(csiComponent component) : base(component, 0) { }

        public csiTimeSerie(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "TimeSerie"; }

        public override int csiType() { return 266; }

        [Description("Nome della serie"), Category("A) Generali")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Browsable(false)]
        public List<TimeValue> Serie
        {
            get
            {
                List<TimeValue> l = new List<TimeValue>();
                foreach (string s in getVarS("Serie").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] v = s.Split('|');
                    l.Add(new TimeValue { data = DateTime.Parse(v[0], CultureInfo.InvariantCulture), value = ExtConvert.ToDouble(v[1]) });
                }
                return l;
            }
        }
    }
}
