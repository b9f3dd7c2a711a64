// The drainage network's time series and time patterns (rain hyetographs, multipliers).
namespace selbeZa
{
    /// <summary>
    /// Drainage-network time series: all storage and behaviour come from csiTimeSerie, and this
    /// class only supplies its object name and its type id.
    /// </summary>
    public class csiRDTimeSeries : csiTimeSerie
    {
        public csiRDTimeSeries(csiComponent component) : base(component) { }

        public csiRDTimeSeries(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override string objectName() { return "RDTimeSeries"; }

        /// <summary>
        /// The type id is taken from the result category serietemporale (1015) rather than written
        /// as a literal, so the two values stay equal.
        /// </summary>
        public override int csiType() { return (int)csiResults.csiInfoCat.serietemporale; }
    }

    /// <summary>
    /// Drainage-network time pattern: like the series above, it only names itself and fixes its
    /// type id on top of csiTimePattern.
    /// </summary>
    public class csiRDTimePattern : csiTimePattern
    {
        public csiRDTimePattern(csiComponent component) : base(component) { }

        public csiRDTimePattern(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override string objectName() { return "RDTimePattern"; }

        public override int csiType() { return 1014; }
    }
}
