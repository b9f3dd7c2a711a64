// The model's unit system; a base type by category and name; the component a shared archive is listed from; an object's edit template; refreshing the edit views that show an object.
namespace selbeZa
{
    public partial class csiComponent
    {
        public csiUnits units = new csiUnits();

        /// <summary>The base type of that name in the category (or a subcategory "categoria.x"), from this model or else the base types archive.</summary>
        public csiTipo getTipo(string categoria, string nome)
        {
            foreach (csiComponent c in new[] { this, cmpTipiBase })
            {
                if (c == null) continue;
                foreach (csiObject o in c.getObjects(262, "Nome", nome))
                {
                    csiTipo t = o as csiTipo;
                    if (t != null && (t.Categoria.Equals(categoria) || t.Categoria.StartsWith(categoria + "."))) return t;
                }
            }
            return null;
        }

        /// <summary>The component the archive's objects are listed from: the archive itself when the model keeps them only in memory (mode 2), else the model.</summary>
        public csiComponent getCmpBase(string name)
        {
            string n = name.ToLowerInvariant();
            int mode = n == "tipologie" ? dbmTipologie : n == "anagrafica" ? dbmAnagrafica : n == "prezzi" ? dbmPrezzi : 0;
            csiComponent archivio = getCmpArchivio(name);
            return mode == 2 && archivio != null ? archivio : this;
        }

        /// <summary>The report template of the object's edit form (output\&lt;model ext&gt;\&lt;object&gt;.Template.&lt;mode&gt;.docx); "" when there is none.</summary>
        public string getDataEditTemplateFilename(csiObject obj, int mode)
        {
            string f = getOutputPath() + getModelExt().Substring(1) + "\\" + obj.objectName() + ".Template." + mode + ".docx";
            return System.IO.File.Exists(f) ? f : "";
        }

        public void UpdateDataEditViews(csiObject obj)
        {
            foreach (IEdsView v in views.ToArray())
            {
                IEdsEditView ev = v as IEdsEditView;
                csiObject shown = ev == null ? null : ev.getObj();
                if (shown != null && shown.csiType() == obj.csiType() && shown.ID == obj.ID) ev.getData(obj);
            }
        }
    }

    /// <summary>A unit system: "SI", or "EN" when English units are chosen (option SDM.English).</summary>
    public class csiUnits
    {
        public string udm = csiConfig.getValue("SDM.English", false) ? "EN" : "SI";
    }
}
