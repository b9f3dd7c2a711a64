// A data row for an object: a fresh one, or the one it is bound to.
namespace selbeZa
{
    public partial class csiObject
    {
        /// <summary>bNew gives the object a new detached row even when it already has one (a clone then no longer shares its original's row).</summary>
        public void createDataRow(bool bNew)
        {
            if (bNew) row = null;
            createDataRow();
        }
    }
}
