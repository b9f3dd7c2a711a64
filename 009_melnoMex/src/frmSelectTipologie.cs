/*
 * A tool window for choosing the element, style, category and tipologia that new elements receive,
 * working through the shared component. loadElementi lists alias objects first, then the objects
 * reachable from csiObj's access list; choosing an entry reloads categories and tipologie, and
 * also styles for non-alias entries. Changing a combo's selection writes the choice back: the
 * tipologia goes into the alias's config object or onto csiObj through setDefaultObject, and the
 * style onto the default object of ot_type. Setting SelectedIndex in code raises these handlers,
 * so reloading a list can also store a value. component and csiObj must be set before the form
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using selbeZa;

namespace melnoMex
{
    public partial class frmSelectTipologie : Form
    {
        /// <summary>
        /// Supplies aliases, config objects, access lists and the object lists queried by type
        /// code; every handler dereferences it.
        /// </summary>
        public csiComponent component;
        /// <summary>
        /// Type of the last non-alias entry chosen in ElementiComboBox; alias entries leave it
        /// unchanged, and the style handler reads it.
        /// </summary>
        public int ot_type;
        /// <summary>
        /// Object whose access list drives the element list, and whose Tipologia and Stile are
        /// edited for non-alias entries.
        /// </summary>
        public csiObject csiObj;
        public IEdsView view;
        /// <summary>
        /// csiType of each non-alias entry in list order; entry i of ElementiComboBox past the
        /// aliases maps to _listElementi[i - alias count].
        /// </summary>
        public List<int> _listElementi = new List<int>();
        /// <summary>
        /// Item list for StileComboBox; loadStili passes it to fillStringList and replaces it with
        /// the result.
        /// </summary>
        private string[] _list = new string[] { "(non assegnato)" };

        public frmSelectTipologie()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Filling the element list here selects its first entry, which runs the whole load chain.
        /// </summary>
        private void frmSelectTipologie_Load(object sender, System.EventArgs e)
        {
            loadElementi();
        }

        private void cmbObjects_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ElementiComboBox.SelectedIndex >= 0)
            {
                // Example: with 3 aliases, index 4 reads _listElementi[1] and loads that object.
                if (ElementiComboBox.SelectedIndex >= component.csiAliasObjects.Values.Count)
                {
                    ot_type = _listElementi[ElementiComboBox.SelectedIndex - component.csiAliasObjects.Values.Count];
                    csiObj = component.getObject(ot_type);
                }

                // Alias entries take categories and tipologie from the alias's config object;
                // styles are not reloaded for them.
                if (ElementiComboBox.SelectedIndex < component.csiAliasObjects.Values.Count)
                {
                    csiObjectAlias oAlias = component.csiAliasObjects.Values.ToArray()[ElementiComboBox.SelectedIndex];
                    loadCategorieTipologie(oAlias);
                    loadTipologie(oAlias);
                }
                else
                {
                    int ot = _listElementi[ElementiComboBox.SelectedIndex - component.csiAliasObjects.Values.Count];
                    csiObj = component.getObject(ot);
                    if (object.Equals(csiObj, null) == false)
                    {
                        // For non-alias entries the defaults come from the config object of the
                        // object's type.
                        csiConfigObject tObj = component.getTypeObject(csiObj.csiType());
                        loadCategorieTipologie(tObj);
                        loadTipologie(tObj);
                        loadStili();
                    }
                }
            }
        }

        /// <summary>
        /// Also runs when a load method sets the index, so an auto-selected tipologia is stored at
        /// once.
        /// </summary>
        private void cmbTipologie_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ElementiComboBox.SelectedIndex >= 0)
            {
                if (ElementiComboBox.SelectedIndex < component.csiAliasObjects.Values.Count)
                {
                    csiObjectAlias oAlias = component.csiAliasObjects.Values.ToArray()[ElementiComboBox.SelectedIndex];
                    csiConfigObject tObj = null;

                    // Aliases without a config object are left unchanged.
                    if (component.csiConfigObjects.TryGetValue(oAlias.ot_type, out tObj))
                        tObj.defaultTipologia = (string)TipologieComboBox.SelectedItem;
                }
                else
                {
                    if (object.Equals(csiObj, null) == false)
                    {
                        csiObj.setVar("Tipologia", (string)TipologieComboBox.SelectedItem);
                        component.setDefaultObject(csiObj);
                    }
                }
            }
        }

        public void loadElementi()
        {
            ElementiComboBox.Items.Clear();
            foreach (csiObjectAlias oAlias in component.csiAliasObjects.Values)
            {
                ElementiComboBox.Items.Add(oAlias.objectName);
            }

            _listElementi.Clear();
            // csiObj must be non-null here; only access entries whose object exists are added,
            // which keeps _listElementi aligned with the list.
            List<csiObjectAccess> lAccess = component.getAccessObject(csiObj.csiType());
            if (object.Equals(lAccess, null) == false)
            {
                for (int i = 1; i <= lAccess.Count; i++)
                {
                    csiObjectAccess acc = lAccess[i - 1];
                    csiObject o = component.getObject(acc.ot_type);

                    if (object.Equals(o, null) == false)
                    {
                        ElementiComboBox.Items.Add(o.objectName());
                        _listElementi.Add(o.csiType());
                    }
                }
            }

            // Setting index 0 raises cmbObjects_SelectedIndexChanged when the index changes,
            // loading the dependent combos.
            if (ElementiComboBox.Items.Count > 0)
                ElementiComboBox.SelectedIndex = 0;
        }
        /// <summary>
        /// Lists the Descrizione of every type 226 object, from the component or, only when it
        /// returns null, from cmpTipologie, then selects the alias's default category; returns
        /// before clearing anything if the alias has no config object.
        /// </summary>
        private void loadCategorieTipologie(csiObjectAlias alias)
        {
            csiConfigObject tObj;

            if (component.csiConfigObjects.TryGetValue(alias.ot_type, out tObj) == false)
                return;

            CategorieComboBox.Items.Clear();

            csiObject[] tObjects = component.getObjects(226);
            if (object.Equals(tObjects, null) == true) if (object.Equals(component.cmpTipologie, null) == false)
                    tObjects = component.cmpTipologie.getObjects(226);
            if (object.Equals(tObjects, null) == true) return;

            foreach (csiObject o in tObjects)
            {
                CategorieComboBox.Items.Add(o.getVarS("Descrizione"));
            }

            // IndexOf gives -1 when the default is absent, leaving nothing selected; a change
            // raises CategorieComboBox_SelectedIndexChanged, which refills tipologie from the
            // category text.
            if (CategorieComboBox.Items.Count > 0)
                CategorieComboBox.SelectedIndex = CategorieComboBox.Items.IndexOf(tObj.defaultCategoriaTipologia);
        }
        /// <summary>
        /// Lists the Nome of type 208 objects whose Categoria equals the alias's default category,
        /// falling back to cmpTipologie only on a null result, not on an empty one.
        /// </summary>
        private void loadTipologie(csiObjectAlias alias)
        {
            TipologieComboBox.Items.Clear();

            csiConfigObject tObj;
            if (component.csiConfigObjects.TryGetValue(alias.ot_type, out tObj) == false)
                return;

            csiObject[] tObjects = component.getObjects(208, "Categoria", tObj.defaultCategoriaTipologia);
            if (object.Equals(tObjects, null) == true) if (object.Equals(component.cmpTipologie, null) == false)
                    tObjects = component.cmpTipologie.getObjects(208, "Categoria", tObj.defaultCategoriaTipologia);
            if (object.Equals(tObjects, null) == true) return;

            foreach (csiObject o in tObjects)
            {
                TipologieComboBox.Items.Add(o.getVarS("Nome"));
            }

            // The default tipologia is selected if present; unlike the config-object overload,
            // there is no fallback to the first item.
            if (TipologieComboBox.Items.Count > 0)
                TipologieComboBox.SelectedIndex = TipologieComboBox.Items.IndexOf(tObj.defaultTipologia);
        }

        /// <summary>
        /// Merges this element's categories from the component and from cmpTipologie, adding a
        /// cmpTipologie description only if it is not already listed.
        /// </summary>
        private void loadCategorieTipologie(csiConfigObject tObj)
        {
            CategorieComboBox.Items.Clear();

            csiObject[] tObjects = component.getObjects(226, "Elemento", csiObj.objectName());
            if (object.Equals(tObjects, null) == false)
                foreach (csiObject o in tObjects)
                {
                    CategorieComboBox.Items.Add(o.getVarS("Descrizione"));
                }
            if (object.Equals(component.cmpTipologie, null) == false)
            {
                tObjects = component.cmpTipologie.getObjects(226, "Elemento", csiObj.objectName());
                if (object.Equals(tObjects, null) == false)
                    foreach (csiObject o in tObjects)
                    {
                        if (CategorieComboBox.Items.IndexOf(o.getVarS("Descrizione")) == -1)
                            CategorieComboBox.Items.Add(o.getVarS("Descrizione"));
                    }
            }

            // Exceptions from setting the index, including any raised by the chained selection
            // handlers, are swallowed here.
            try
            {
                if (CategorieComboBox.Items.Count > 0)
                    CategorieComboBox.SelectedIndex = CategorieComboBox.Items.IndexOf(tObj.defaultCategoriaTipologia);
            }
            catch { }

            // With no categories, the category and tipologia combos and their labels are hidden
            // together.
            CategorieComboBox.Visible = (CategorieComboBox.Items.Count > 0);
            TipologieComboBox.Visible = (CategorieComboBox.Items.Count > 0);
            TipologiaLabel.Visible = (CategorieComboBox.Items.Count > 0);
            CategoriaLabel.Visible = (CategorieComboBox.Items.Count > 0);
        }
        /// <summary>
        /// Same source as the alias overload, but keyed by the type's config object.
        /// </summary>
        private void loadTipologie(csiConfigObject tObj)
        {
            TipologieComboBox.Items.Clear();

            csiObject[] tObjects = component.getObjects(208, "Categoria", tObj.defaultCategoriaTipologia);
            if (object.Equals(tObjects, null) == true) if (object.Equals(component.cmpTipologie, null) == false)
                    tObjects = component.cmpTipologie.getObjects(208, "Categoria", tObj.defaultCategoriaTipologia);
            if (object.Equals(tObjects, null) == true) return;

            foreach (csiObject o in tObjects)
            {
                TipologieComboBox.Items.Add(o.getVarS("Nome"));
            }

            if (TipologieComboBox.Items.Count > 0)
                TipologieComboBox.SelectedIndex = TipologieComboBox.Items.IndexOf(tObj.defaultTipologia);

            // When the stored default is missing, the first tipologia is chosen, and
            // cmbTipologie_SelectedIndexChanged saves it as the new value.
            if (TipologieComboBox.Items.Count > 0 && TipologieComboBox.SelectedIndex==-1) //auto definizione tipologia ...
                TipologieComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds tipologie for the category currently shown in CategorieComboBox, preselecting
        /// the value from storedTipologia.
        /// </summary>
        private void loadTipologie()
        {
            TipologieComboBox.Items.Clear();

            csiObject[] tObjects = component.getObjects(208, "Categoria", CategorieComboBox.Text);
            if (object.Equals(tObjects, null) == true) if (object.Equals(component.cmpTipologie, null) == false)
                    tObjects = component.cmpTipologie.getObjects(208, "Categoria", CategorieComboBox.Text);
            if (object.Equals(tObjects, null) == true) return;

            foreach (csiObject o in tObjects)
            {
                TipologieComboBox.Items.Add(o.getVarS("Nome"));
            }

            if (TipologieComboBox.Items.Count > 0)
                TipologieComboBox.SelectedIndex = TipologieComboBox.Items.IndexOf(storedTipologia());

            if (TipologieComboBox.Items.Count > 0 && TipologieComboBox.SelectedIndex == -1) //auto default ...
                TipologieComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns the default tipologia from the selected alias's config object, or for other
        /// entries from the config object of csiObj's type; null when neither exists.
        /// </summary>
        private string storedTipologia()
        {
            csiConfigObject tObj = null;
            if (ElementiComboBox.SelectedIndex >= 0 && ElementiComboBox.SelectedIndex < component.csiAliasObjects.Values.Count)
            {
                csiObjectAlias oAlias = component.csiAliasObjects.Values.ToArray()[ElementiComboBox.SelectedIndex];
                if (component.csiConfigObjects.TryGetValue(oAlias.ot_type, out tObj))
                    return tObj.defaultTipologia;
            }
            else if (object.Equals(csiObj, null) == false)
            {
                tObj = component.getTypeObject(csiObj.csiType());
                if (object.Equals(tObj, null) == false)
                    return tObj.defaultTipologia;
            }
            return null;
        }
        private void loadStili()
        {
            StileComboBox.Items.Clear();

            // The element name shown in the list filters type 258 objects, and their Nome values
            // form the style list.
            _list = component.fillStringList(_list, 258, "Nome", "Elemento", ElementiComboBox.Text, true);
            StileComboBox.Items.AddRange(_list);

            // Selecting the object's current Stile raises StileComboBox_SelectedIndexChanged when
            // the index changes, which writes it back to the default object.
            if (object.Equals(csiObj, null) == false)
                StileComboBox.SelectedIndex = StileComboBox.Items.IndexOf(csiObj.getVarS("Stile"));
        }

        /// <summary>
        /// A user close only hides the form and cancels closing, so the same instance and its state
        /// can be shown again; other close reasons proceed.
        /// </summary>
        private void frmSelectTipologie_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }

        private void RefreshButton_Click(object sender, EventArgs e)
        {
            loadElementi();
        }

        private void CategorieComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadTipologie();
        }

        /// <summary>
        /// Fetches the default object for ot_type, sets its Stile to the shown text and stores it
        /// back.
        /// </summary>
        private void StileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            csiObject csiObj = component.getDefaultObject2(ot_type);

            csiObj.setVar("Stile", StileComboBox.Text);
            component.setDefaultObject(csiObj);
        }

    }
}
