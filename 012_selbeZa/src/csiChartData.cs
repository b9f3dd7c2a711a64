// Data of a chart: title, axis titles and series; the chart mode an object is asked for.
using System.Collections.Generic;

namespace selbeZa
{
    public class csiChartMode
    {
        public int mode;
    }

    public class csiSeriesData
    {
    }

    public class csiChartData
    {
        public string Title;
        public string AsseXTitle;
        public string AsseYTitle;
        public double? minX;
        public List<csiSeriesData> series = new List<csiSeriesData>();

        public void addSeries(csiSeriesData s)
        {
            series.Add(s);
        }
    }
}
