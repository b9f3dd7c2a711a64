/*
 * A window for editing groups: it fills a list of elements and a combo box of groups from
 * `component`, and shows the members of the chosen group. Buttons add, remove, move up or move
 * down members, and create or delete whole groups. Each editing method looks the group up again by
 * the combo box text, changes it through `IGroup`, then reloads `elements_group` from the group
 * and redraws the member list with `refreshListGroup`. `component`, the two type codes and
 * `filter` must be set before the form loads, because the Load handler reads them all.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using selbeZa;

namespace melnoMex
{
    public class frmGroupsManager : System.Windows.Forms.Form
    {
        #region Campi
        /// <summary>
        /// Source of every lookup, list and removal on this form, so it must be set before the form
        /// is shown.
        /// </summary>
        public csiComponent component;
        /// <summary>
        /// Members of the group shown last, kept in step with `GroupListBox`: item k of the list
        /// box is entry k of this array.
        /// </summary>
        private csiObjectInSelection[] elements_group;
        #endregion

        public int element_ot_type;
        public int group_ot_type;
        /// <summary>
        /// Passed only when filling the element list, so groups are always listed in full.
        /// </summary>
        public string filter = "";

        #region Interfaccia grafica
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox ElementsListBox;
        private System.Windows.Forms.ListBox GroupListBox;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.Button UpButton;
        private System.Windows.Forms.Button DownButton;
        private System.Windows.Forms.ComboBox GroupsComboBox;
        private System.Windows.Forms.Button NewButton;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.Label ElementiLabel;
        private System.Windows.Forms.Button DeleteButton;
        private System.Windows.Forms.Button ExitButton;
        private System.Windows.Forms.Label GruppiLabel;
        #endregion

        #region Inizializzazione e distruzione costruttori
        public frmGroupsManager()
        {
            InitializeComponent();
        }
        #endregion
        #region Eventi interfaccia grafica
        private void ExitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Elements and groups are filled first; then New and Remove are shown only when
        /// `group_ot_type` is 925 and hidden for any other value.
        /// </summary>
        private void frmGroups_Load(object sender, EventArgs e)
        {
            this.loadElements();
            this.loadGroups();
            if (this.group_ot_type != 925)
            {
                this.NewButton.Visible = false;
                this.RemoveButton.Visible = false;
            }
            else
            {
                this.NewButton.Visible = true;
                this.RemoveButton.Visible = true;
            }
        }
        #endregion
        #region I metodi
        /// <summary>
        /// Takes the label text from the element type's list name and fills the list with the
        /// "Nome" values of that type that pass `filter`.
        /// </summary>
        public void loadElements()
        {
            string[] names = null;
            ElementiLabel.Text = component.getObject(this.element_ot_type).objectListName();
            names = component.fillStringList(names, element_ot_type, "Nome", this.filter, false);
            this.ElementsListBox.Items.AddRange(names);		//popolo la lista degli elementi
        }

        public void loadGroups()
        {
            string[] names = null;
            GruppiLabel.Text = component.getObject(this.group_ot_type).objectListName();
            names = component.fillStringList(names, group_ot_type, "Nome", false);
            // Clearing first lets this run again after a group is created without listing the same
            // names twice.
            this.GroupsComboBox.Items.Clear();
            this.GroupsComboBox.Items.AddRange(names);		//popolo la lista dei gruppi
        }

        /// <summary>
        /// Null members are listed with a placeholder, as in selectGroup.
        /// </summary>
        public void refreshListGroup()
        {
            this.GroupListBox.Items.Clear();
            if (!Object.Equals(this.elements_group, null))
            {
                for (int i = 1; i <= this.elements_group.Length; i++)
                {
                    csiObjectInSelection cObj = this.elements_group[i - 1];
                    if (!Object.Equals(cObj, null))
                    {
                        this.GroupListBox.Items.Add(cObj.nome);
                    }
                    else
                    {
                        this.GroupListBox.Items.Add("SCONOSCIUTA");
                    }
                }

            }
        }

        /// <summary>
        /// Runs whenever the combo box selection changes; when no group has that name, the member
        /// list stays empty and `elements_group` keeps its old value.
        /// </summary>
        public void selectGroup()
        {
            string nome_gruppo = this.GroupsComboBox.Text;
            IGroup gruppo = (IGroup)this.component.getObject(this.group_ot_type, "Nome", nome_gruppo);
            this.GroupListBox.Items.Clear();
            if (!Object.Equals(gruppo, null))
            {
                this.elements_group = gruppo.getElements();
                if (!Object.Equals(elements_group, null))
                {
                    for (int i = 1; i <= this.elements_group.Length; i++)
                    {
                        csiObjectInSelection cObj = this.elements_group[i - 1];
                        if (!Object.Equals(cObj, null))
                        {
                            this.GroupListBox.Items.Add(cObj.nome);
                        }
                        else
                        {
                            this.GroupListBox.Items.Add("SCONOSCIUTA");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the element chosen on the left to the group named in the combo box, with a
        /// message when no group is named or the element or group can't be found.
        /// </summary>
        public void addElement()
        {
            if (ElementsListBox.SelectedIndex != -1)
            {
                String gruppo = GroupsComboBox.Text;
                if (gruppo.Equals(""))
                {
                    csiActionCommand.ShowMessage(this.component, this, "Selezionare un gruppo");
                    return;
                }
                String nome = (String)ElementsListBox.Items[ElementsListBox.SelectedIndex];
                csiObject obj = component.getObject(element_ot_type, "Nome", nome);
                // When the main lookup fails, elements of type 208 are searched again in
                // `cmpTipologie`, if that object exists.
                if (Object.Equals(obj, null) && element_ot_type == 208 && !Object.Equals(component.cmpTipologie, null))
                    obj = this.component.cmpTipologie.getObject(element_ot_type, "Nome", nome);
                if (!Object.Equals(obj, null))
                {
                    csiObject group = component.getObject(group_ot_type, "Nome", gruppo);
                    if(Object.Equals(group,null))
                    {
                        csiActionCommand.ShowMessage(this.component, this, "Il gruppo è inesistente!");
                        return;
                    }

                    // The group's "Elementi" value is a list of links joined by ";". For example
                    // "A" plus link "B" gives "A;B", while an empty value gives just "B", with no
                    // leading separator.
                    String elements = @group.getVarS("Elementi");
                    if (!elements.Equals(""))
                        elements += ";";
                    elements += obj.getLink();
                    ((IGroup)(group)).setElements(elements);
                    // Reads the members back from the group rather than adding to the local array,
                    // so the list shows what `setElements` stored.
                    this.elements_group = ((IGroup)(group)).getElements();
                    this.refreshListGroup();
                }
                else
                {
                    csiActionCommand.ShowMessage(this.component, this, "L'elemento è inesistente!");
                }
            }
        }

        /// <summary>
        /// Removes the member selected in the group list, which must be a group named in the combo
        /// box. The position passed is the list index plus one, matching the 1-based counter used
        /// to fill the list, so the first row is position 1.
        /// </summary>
        public void delElement()
        {
            if(GroupListBox.SelectedIndex != -1)
            {
                String nome = GroupsComboBox.Text;
                IGroup obj = (IGroup)this.component.getObject(this.group_ot_type, "Nome", nome);
                if(!Object.Equals(obj, null))
                {
                    // The list is reloaded only when the group reports that the removal succeeded.
                    if(obj.remove(GroupListBox.SelectedIndex + 1))
                    {
                        this.elements_group = obj.getElements();
                        this.refreshListGroup();
                    }
                }
            }
        }

        public void upElement()
        {
            // Index 0 is excluded because the first member can't move up.
            if(GroupListBox.SelectedIndex > 0)
            {
                String nome = GroupsComboBox.Text;
                IGroup obj = (IGroup)this.component.getObject(this.group_ot_type, "Nome", nome);
                if (!Object.Equals(obj, null))
                {
                    if (obj.up(GroupListBox.SelectedIndex + 1))
                    {
                        this.elements_group = obj.getElements();
                        this.refreshListGroup();
                    }
                }
            }
        }

        public void downElement()
        {            
            // Only rows up to `Count - 2` may move down. With 5 rows, indexes 0 to 3 qualify and
            // the last row, index 4, does not.
            if (GroupListBox.SelectedIndex > -1 &&
                GroupListBox.SelectedIndex <= GroupListBox.Items.Count - 2)
            {
                String nome = GroupsComboBox.Text;
                IGroup obj = (IGroup)this.component.getObject(this.group_ot_type, "Nome", nome);
                if (!Object.Equals(obj, null))
                {
                    if (obj.down(GroupListBox.SelectedIndex + 1))
                    {
                        elements_group = obj.getElements();
                        this.refreshListGroup();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Uses the typed combo box text as the new group's name and refuses it when a group with
        /// that name already exists. After creating it, the combo box is filled again so the new
        /// name appears.
        /// </summary>
        private void NewButton_Click(object sender, EventArgs e)
        {
            if (!Object.Equals((IGroup)this.component.getObject(this.group_ot_type, "Nome", this.GroupsComboBox.Text), null))
            {
                csiActionCommand.ShowMessage(this.component, this, "Il gruppo: " + this.GroupsComboBox.Text + " già esiste");
                return;
            }
            else
            {
                csiGerarchiaTubazioni.add(this.component, this.GroupsComboBox.Text);
                this.loadGroups();
            }
        }

        private void GroupsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.selectGroup();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            this.addElement();
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            this.delElement();
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            this.upElement();
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            this.downElement();
        }

        /// <summary>
        /// Deletes the named group after a Yes/No confirmation, then empties the member list and
        /// drops the name from the combo box without reloading from `component`.
        /// </summary>
        private void RemoveButton_Click(object sender, System.EventArgs e)
        {
            string nome = this.GroupsComboBox.Text;
            IGroup gruppo = (IGroup)this.component.getObject(this.group_ot_type, "Nome", nome);
            if (!Object.Equals(gruppo, null))
            {
                DialogResult dr = MessageBox.Show("Eliminare il gruppo " + nome + "?", "Avvertenza", MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    // The group is removed by its own type and ID.
                    this.component.removeObject(((csiObject)gruppo).csiType(), ((csiObject)gruppo).ID);
                    this.GroupListBox.Items.Clear();
                    this.GroupsComboBox.Items.Remove((object)nome);
                }
            }
        }

        #region InizializeComponent
        /// <summary>
        /// Disposes the designer container only on an explicit dispose; the base class releases the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!Object.Equals(components, null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires each button, the combo box selection change and the
        /// form's Load event to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGroupsManager));
            this.ElementsListBox = new System.Windows.Forms.ListBox();
            this.GroupListBox = new System.Windows.Forms.ListBox();
            this.AddButton = new System.Windows.Forms.Button();
            this.UpButton = new System.Windows.Forms.Button();
            this.DownButton = new System.Windows.Forms.Button();
            this.GroupsComboBox = new System.Windows.Forms.ComboBox();
            this.NewButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.ElementiLabel = new System.Windows.Forms.Label();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.GruppiLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ElementsListBox
            // 
            this.ElementsListBox.FormattingEnabled = true;
            this.ElementsListBox.HorizontalScrollbar = true;
            this.ElementsListBox.Location = new System.Drawing.Point(12, 34);
            this.ElementsListBox.Name = "ElementsListBox";
            this.ElementsListBox.Size = new System.Drawing.Size(252, 355);
            this.ElementsListBox.TabIndex = 0;
            // 
            // GroupListBox
            // 
            this.GroupListBox.FormattingEnabled = true;
            this.GroupListBox.HorizontalScrollbar = true;
            this.GroupListBox.Location = new System.Drawing.Point(357, 52);
            this.GroupListBox.Name = "GroupListBox";
            this.GroupListBox.Size = new System.Drawing.Size(287, 342);
            this.GroupListBox.TabIndex = 1;
            // 
            // AddButton
            // 
            this.AddButton.Location = new System.Drawing.Point(270, 100);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(81, 23);
            this.AddButton.TabIndex = 2;
            this.AddButton.Text = "Aggiungi >>";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // UpButton
            // 
            this.UpButton.Image = ((System.Drawing.Image)(resources.GetObject("UpButton.Image")));
            this.UpButton.Location = new System.Drawing.Point(323, 342);
            this.UpButton.Name = "UpButton";
            this.UpButton.Size = new System.Drawing.Size(28, 23);
            this.UpButton.TabIndex = 3;
            this.UpButton.UseVisualStyleBackColor = true;
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
            // 
            // DownButton
            // 
            this.DownButton.Image = ((System.Drawing.Image)(resources.GetObject("DownButton.Image")));
            this.DownButton.Location = new System.Drawing.Point(323, 371);
            this.DownButton.Name = "DownButton";
            this.DownButton.Size = new System.Drawing.Size(28, 23);
            this.DownButton.TabIndex = 4;
            this.DownButton.UseVisualStyleBackColor = true;
            this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
            // 
            // GroupsComboBox
            // 
            this.GroupsComboBox.FormattingEnabled = true;
            this.GroupsComboBox.Location = new System.Drawing.Point(357, 25);
            this.GroupsComboBox.Name = "GroupsComboBox";
            this.GroupsComboBox.Size = new System.Drawing.Size(287, 21);
            this.GroupsComboBox.TabIndex = 5;
            this.GroupsComboBox.SelectedIndexChanged += new System.EventHandler(this.GroupsComboBox_SelectedIndexChanged);
            // 
            // NewButton
            // 
            this.NewButton.Image = global::melnoMex.Properties.Resources._335;
            this.NewButton.Location = new System.Drawing.Point(650, 52);
            this.NewButton.Name = "NewButton";
            this.NewButton.Size = new System.Drawing.Size(28, 23);
            this.NewButton.TabIndex = 6;
            this.NewButton.UseVisualStyleBackColor = true;
            this.NewButton.Click += new System.EventHandler(this.NewButton_Click);
            // 
            // RemoveButton
            // 
            this.RemoveButton.Image = global::melnoMex.Properties.Resources.cancel;
            this.RemoveButton.Location = new System.Drawing.Point(650, 77);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(28, 23);
            this.RemoveButton.TabIndex = 7;
            this.RemoveButton.UseVisualStyleBackColor = true;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // ElementiLabel
            // 
            this.ElementiLabel.AutoSize = true;
            this.ElementiLabel.Location = new System.Drawing.Point(12, 17);
            this.ElementiLabel.Name = "ElementiLabel";
            this.ElementiLabel.Size = new System.Drawing.Size(50, 13);
            this.ElementiLabel.TabIndex = 8;
            this.ElementiLabel.Text = "Elementi:";
            // 
            // DeleteButton
            // 
            this.DeleteButton.Location = new System.Drawing.Point(270, 129);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(81, 23);
            this.DeleteButton.TabIndex = 9;
            this.DeleteButton.Text = "<< Elimina";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new System.Drawing.Point(650, 368);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(36, 23);
            this.ExitButton.TabIndex = 10;
            this.ExitButton.Text = "Esci";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // GruppiLabel
            // 
            this.GruppiLabel.AutoSize = true;
            this.GruppiLabel.Location = new System.Drawing.Point(357, 9);
            this.GruppiLabel.Name = "GruppiLabel";
            this.GruppiLabel.Size = new System.Drawing.Size(41, 13);
            this.GruppiLabel.TabIndex = 11;
            this.GruppiLabel.Text = "Gruppi:";
            // 
            // frmGroupsManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(699, 403);
            this.Controls.Add(this.GruppiLabel);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.ElementiLabel);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.NewButton);
            this.Controls.Add(this.GroupsComboBox);
            this.Controls.Add(this.DownButton);
            this.Controls.Add(this.UpButton);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.GroupListBox);
            this.Controls.Add(this.ElementsListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmGroupsManager";
            this.Text = "Gestione gruppi";
            this.Load += new System.EventHandler(this.frmGroups_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
