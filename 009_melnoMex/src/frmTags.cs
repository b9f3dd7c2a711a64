/*
 * A dialog for editing the tags of one or more objects as a list, joined with ";" into one string
 * when saved. The caller fills objs before showing the form. Load reads the current tags from the
 * first object only. OK hands the joined string to that object's component for the whole array.
 * The combo's suggestions are carried over to the next opening through a static field that is set
 * on closing and read on load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public class frmTags : System.Windows.Forms.Form
    {
        /// <summary>
        /// Must be set before the form loads; a null or empty array makes Load close the form at
        /// once.
        /// </summary>
        public csiObject[] objs;

        /// <summary>
        /// Static, so it outlives the form instance: FormClosing stores the combo's item collection
        /// here and the next form's Load copies those items into its own combo.
        /// </summary>
        private static ComboBox.ObjectCollection storedTags;


        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.ComboBox TagsToAddComboBox;
        private ListBox lboxTags;
        private Button btnRemove;
        private Button btnAdd;

        public frmTags()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Joins the list items with ";" and no trailing separator, e.g. items "a", "b", "c" give
        /// "a;b;c" and an empty list gives "".
        /// </summary>
        private void OKbutton_Click(object sender, EventArgs e)
        {
            string tags = "";
            for (int i = 1; i <= this.lboxTags.Items.Count; i++)
            {
                tags += this.lboxTags.Items[i - 1]?.ToString();
                if (i < lboxTags.Items.Count) tags += ";";
            }

            try
            {
                csiComponent component = objs[0].component;
                foreach (csiObject item in objs)
                {
                    // The component of the first object receives the whole array and the joined
                    // string.
                    component.setTags(objs, tags);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // OKbutton carries DialogResult.OK, which would close the dialog; resetting it to
                // None keeps the form open after the error so the user can retry or cancel.
                this.DialogResult = DialogResult.None;
                return;
            }

            Close();
        }

        private void TagsComboBox_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void frmTags_Load(object sender, EventArgs e)
        {
            if ((objs == null) || (objs.Length == 0))
            {
                this.Close();
                return;
            }
            if (objs.Length == 1)
                this.Text = "Modifica Tags di " + objs[0].getLinkName();
            else
                this.Text = "Modifica Tags di " + objs.Length.ToString() + " elementi";

            string currentTagsStr;
            // Only the first object's "Tags" variable seeds the list, even when several objects
            // are edited.
            currentTagsStr = objs[0].getVarS("Tags");

            if (currentTagsStr != null && currentTagsStr != "")
            {
                // Splitting "a;b" gives two entries; an empty or null string skips this block, so
                // the list starts empty.
                string[] currentTags = currentTagsStr.Split(';');
                if (currentTags != null && currentTags.Length != 0)
                    foreach (string cT in currentTags)
                    {
                        this.lboxTags.Items.Add(cT);
                    }
            }

            if (storedTags != null)
            {
                foreach (object item in storedTags)
                {
                    TagsToAddComboBox.Items.Add(item);
                }
            }

        }

        private void frmTags_FormClosing(object sender, FormClosingEventArgs e)
        {
            storedTags = TagsToAddComboBox.Items;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (this.TagsToAddComboBox.Text != "")
            {
                string tag = TagsToAddComboBox.Text;
                // Adds only tags not already listed, using exact string match, and also records a
                // new tag as a combo suggestion for later openings.
                if (this.lboxTags.Items.IndexOf(tag) < 0)
                {
                    this.lboxTags.Items.Add(tag);
                    if (this.TagsToAddComboBox.Items.IndexOf(tag) == -1)
                    { this.TagsToAddComboBox.Items.Add(tag); }
                }
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (this.lboxTags.SelectedItems.Count > 0)
                for (int i = 1; i <= this.lboxTags.SelectedItems.Count; i++)
                {
                    this.lboxTags.Items.Remove(this.lboxTags.SelectedItems[i - 1]);
                }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKbutton = new System.Windows.Forms.Button();
            this.TagsToAddComboBox = new System.Windows.Forms.ComboBox();
            this.lboxTags = new System.Windows.Forms.ListBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(67, 285);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(52, 23);
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "Annulla";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKbutton.Location = new System.Drawing.Point(134, 285);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(44, 23);
            this.OKbutton.TabIndex = 4;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            this.TagsToAddComboBox.FormattingEnabled = true;
            this.TagsToAddComboBox.Location = new System.Drawing.Point(20, 248);
            this.TagsToAddComboBox.Margin = new System.Windows.Forms.Padding(2);
            this.TagsToAddComboBox.Name = "TagsToAddComboBox";
            this.TagsToAddComboBox.Size = new System.Drawing.Size(202, 21);
            this.TagsToAddComboBox.TabIndex = 7;
            this.TagsToAddComboBox.TextChanged += new System.EventHandler(this.TagsComboBox_TextChanged);
            this.lboxTags.FormattingEnabled = true;
            this.lboxTags.Location = new System.Drawing.Point(20, 13);
            this.lboxTags.Name = "lboxTags";
            this.lboxTags.Size = new System.Drawing.Size(202, 173);
            this.lboxTags.TabIndex = 8;
            this.btnRemove.Location = new System.Drawing.Point(20, 192);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(59, 23);
            this.btnRemove.TabIndex = 9;
            this.btnRemove.Text = "Elimina";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnAdd.Location = new System.Drawing.Point(20, 221);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(59, 23);
            this.btnAdd.TabIndex = 10;
            this.btnAdd.Text = "Aggiungi";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(242, 324);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lboxTags);
            this.Controls.Add(this.TagsToAddComboBox);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTags";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modifica Tags";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTags_FormClosing);
            this.Load += new System.EventHandler(this.frmTags_Load);
            this.ResumeLayout(false);
        }
    }
}
