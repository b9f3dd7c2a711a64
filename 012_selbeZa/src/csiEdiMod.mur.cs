// The masonry model's exchange file (.mur): the model's tables written as XML with their schema, and read back
// over the tables it holds.
using System.Data;

namespace selbeZa
{
    public partial class csiEdiMod
    {
        public void ExportEdiMur(string filename)
        {
            data.WriteXml(filename, XmlWriteMode.WriteSchema);
            addMessage("Esportato " + filename);
        }

        public void ImportEdiMur(string filename)
        {
            DataSet d = new DataSet();
            d.ReadXml(filename, XmlReadMode.ReadSchema);
            foreach (DataTable t in d.Tables)
            {
                if (data.Tables.Contains(t.TableName)) data.Tables[t.TableName].Clear();
                data.Merge(t, false, MissingSchemaAction.Add);
            }
            setModified(true);
            UpdateViews(0);
        }
    }
}
