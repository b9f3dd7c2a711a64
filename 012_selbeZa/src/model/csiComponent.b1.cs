namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>The component's driver ("FgnNet", "AcqNet" ...).</summary>
        public string DriverName { get { return getDriverName(); } }
    }
}
