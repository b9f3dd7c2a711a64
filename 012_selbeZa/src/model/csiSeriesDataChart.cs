// A chart series built point by point: name, axis titles, chart type and its (x, y) points.
using System.Collections.Generic;

namespace selbeZa
{
    public class csiSeriesDataChart : csiSeriesData
    {
        public string name;
        public string titleX;
        public string titleY;
        public csiChartType type;
        public List<point2D> points = new List<point2D>();

        public csiSeriesDataChart(string name, string titleX, string titleY, csiChartType type)
        {
            this.name = name;
            this.titleX = titleX;
            this.titleY = titleY;
            this.type = type;
        }

        public void addPoint(double x, double y)
        {
            points.Add(new point2D(x, y));
        }
    }
}
