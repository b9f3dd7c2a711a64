// The model's data (E): one DataTable per object type, named "T<type>", in the component's DataSet.
using System.Data;

namespace selbeZa
{
    public partial class csiComponent
    {
        public DataSet data = new DataSet("Model");

        public DataTable getDataTable(int ot_type)
        {
            string name = "T" + ot_type.ToString();
            if (!data.Tables.Contains(name))
            {
                DataTable t = data.Tables.Add(name);
                t.Columns.Add("ID", typeof(int));
            }
            return data.Tables[name];
        }
    }
}
