/*
 * Builds a dialog at run time from an XML description and returns what the user entered. execute
 * loads the file and finds each FormView under the EdiModIniDataSet root whose Name attribute
 * equals the requested dialog name. For each FormItem it calls the add method that matches its
 * Type, and each of these appends a control to a top-down flow panel. It then shows the form
 * modally and returns controls, which the OK handler fills with one entry per named control. The
 * add methods can also be called directly before the form is shown, and getValue reads the results
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Xml;

using selbeZa;

namespace melnoMex
{
    // gestione dialogo ini
    public class edsFlowDialog : Form
    {
        /// <summary>
        /// Filled only when OK is clicked, mapping each named control's Name to its Text (a check
        /// box's to its checked state). It stays empty after Cancel.
        /// </summary>
        public Dictionary<string, string> controls;
        /// <summary>
        /// Must be assigned before addEdsComboBox runs, including through an "edsComboBox" item in
        /// execute, because that method reads its entries from this component.
        /// </summary>
        public csiComponent component;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Panel BottomPanel;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OKbutton;
        public edsFlowDialog()
        {
            InitializeComponent();
            // The dictionary is created once per instance and is not cleared by execute.
            controls = new Dictionary<String, String>();
        }

        // impostazione della larghezza
        public void setWidth(int width)
        {
            // addComboBox sizes each combo from the form's Width at the time it is added, so this
            // must be called before any combos are added in order to affect them.
            this.Width = width;
        }


        // aggiunta della label
        public void addLabel(String text) 
        {
            // Labels get no Name, so the OK handler leaves them out of the results.
            Label label1 = new Label();
            label1.Text = text;
            flowLayoutPanel.Controls.Add(label1);
        }

        // aggiunta della textbox
        public void addTextBox(String name, String text)
        {
            // The name becomes the result key. The text is the starting value, which execute takes
            // from the Description attribute.
            TextBox textBox = new TextBox();
            textBox.Name = name;
            textBox.Text = text;
            flowLayoutPanel.Controls.Add(textBox);
        }

        // aggiunta della combo con gli elementi dati
        public void addComboBox(String name, String[] items, int selected)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.Name = name;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Width = this.Width - 10;

            for (int i = 1; i <= items.Length; i++)
            {
                comboBox.Items.Add(items[i-1]);
            }
            // selected is 1-based: 2 selects items[1], and 0 gives -1, which leaves nothing
            // selected. A value larger than the item count throws.
            comboBox.SelectedIndex = selected-1;
            comboBox.Parent = flowLayoutPanel;
            flowLayoutPanel.Controls.Add(comboBox);
        }

        // aggiunta della combo leggendo il contenuto dal componente
        public void addEdsComboBox(String name, int ot_type, String propName)
        {
            csiObject obj;
            ComboBox comboBox = new ComboBox();
            comboBox.Name = name;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            
            component.getDataCount(ot_type);
            // Objects are fetched by 1-based index, and each one contributes the string value of
            // its propName property.
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                obj = component.getObject(ot_type, i);
                comboBox.Items.Add(obj.getVarS(propName));
            }
            // With no objects, the combo is left empty and its text, and so the result, is "".
            if (comboBox.Items.Count > 0)
                comboBox.SelectedIndex = 0;
            flowLayoutPanel.Controls.Add(comboBox);
        }

        // aggiunta di una data
        public void addDate(String name)
        {
            DateTimePicker dtPicker = new DateTimePicker();
            dtPicker.Name = name;
            // With the Short format, the text returned on OK is the short date in the current
            // culture.
            dtPicker.Format = DateTimePickerFormat.Short;
            flowLayoutPanel.Controls.Add(dtPicker);
        }

        // aggiunta di un checktbox
        public void addCheckBox(String name, String text)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = name;
            checkBox.Text = text;
            flowLayoutPanel.Controls.Add(checkBox);
        }

        // aggiunta di un up down
        public void addUpDown(String name, decimal min, decimal max, decimal increment, decimal value, int dec)
        {
            NumericUpDown numericUpDown = new NumericUpDown();
            numericUpDown.Name = name;
            numericUpDown.Increment = increment;
            numericUpDown.Minimum = min;
            numericUpDown.Maximum = max;
            // Value must lie between min and max or the assignment throws. For example, min 0, max
            // 10, increment 0.5, value 2.5 and dec 1 shows and returns "2.5".
            numericUpDown.Value = (decimal)value;
            numericUpDown.DecimalPlaces = dec;
            flowLayoutPanel.Controls.Add(numericUpDown);
        }

        public  void resize()
        {

        }


        // esecuzione dialogo
        public Dictionary<string, string> execute(String filename, String dialogName)
        {
            // ciclo di lettura degli oggetti dell'interfaccia
            String[] items;
            // The name is reset for each FormView so that one without a Name attribute never
            // inherits the previous match.
            String dName = "";
            XmlDocument xd = new XmlDocument();
            // With no resolver, external resources referenced from the XML are not fetched while
            // loading.
            xd.XmlResolver = null;
            xd.Load(filename);
            // Every FormView with a matching name contributes controls, so two sections with the
            // same name are merged in document order.
            foreach (XmlNode xmlElement in xd.SelectNodes("EdiModIniDataSet/FormView"))
            {
                dName = "";
                foreach (XmlAttribute xa in xmlElement.Attributes)
                {
                    if (xa.Name == "Name") dName = xa.Value;
                }
                if (dName == dialogName)
                {
                    foreach (XmlNode xn in xmlElement.ChildNodes)
                    {
                        if (xn.Name == "FormItem")
                        {
                            // Missing attributes keep these defaults. An UpDown without Min, Max,
                            // Increment or Value fails in decimal.Parse on "", and the parse uses
                            // the current culture's decimal separator.
                            String Type         = "";
                            String Description  = "";
                            String Value        = "";
                            String Min          = "";
                            String Max          = "";
                            String Increment    = "";
                            String Var          = "";
                            String Selected     = "0";
                            String ObjType      = "0";
                            String Dec          = "0";
                            String PropName     = "";

                            foreach (XmlAttribute xa in xn.Attributes)
                            {
                                // Attribute names are compared case-sensitively, and unrecognized
                                // attributes are ignored.
                                if (xa.Name == "Type")          Type = xa.Value;
                                else if (xa.Name == "Description")   Description = xa.Value;
                                else if (xa.Name == "Value")         Value = xa.Value;
                                else if (xa.Name == "Min")           Min = xa.Value;
                                else if (xa.Name == "Max")           Max = xa.Value;
                                else if (xa.Name == "Increment")     Increment = xa.Value;
                                else if (xa.Name == "Var")           Var = xa.Value;
                                else if (xa.Name == "Selected")      Selected = xa.Value;
                                else if (xa.Name == "ObjType")       ObjType = xa.Value;
                                else if (xa.Name == "PropName")      PropName = xa.Value;
                                else if (xa.Name == "Dec")           Dec = xa.Value;
                            }

                            // inserimento degli oggetti
                            if (Type.Equals("Label"))
                            {
                                addLabel(Description);
                            }
                            else if (Type.Equals("TextBox"))
                            {
                                addTextBox(Var, Description);
                            }
                            else if (Type.Equals("ComboBox"))
                            {
                                // For example, Value "A;B;C" with Selected "2" lists three entries
                                // and selects "B"; without a Selected attribute, nothing is
                                // selected.
                                items = Value.Split(new char[]{';'});
                                addComboBox(Var, items, int.Parse(Selected));
                            }
                            else if (Type.Equals("edsComboBox"))
                            {
                                // ObjType picks which kind of object is read from component, and
                                // PropName picks which property of each object is shown.
                                addEdsComboBox(Var, int.Parse(ObjType), PropName);
                            }
                            else if (Type.Equals("CheckBox"))
                            {
                                addCheckBox(Var, Description);
                            }
                            else if (Type.Equals("Date"))
                            {
                                addDate(Var);
                            }
                            else if (Type.Equals("UpDown"))
                            {
                                addUpDown(Var, decimal.Parse(Min), decimal.Parse(Max), decimal.Parse(Increment), decimal.Parse(Value), int.Parse(Dec)); 
                            }
                        }
                    }
                }
            }
            // The dialog's title is the requested dialog name itself.
            this.Text = dialogName;
            // This blocks until the form closes. The returned dictionary is filled only if OK was
            // clicked.
            ShowDialog();
            return controls;
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            // dialogo finito, inserisco i risultati in un hashtable
            foreach (Control c in flowLayoutPanel.Controls)
            {
                // Labels get no Name and are skipped. Names must be unique, since Add throws on a
                // repeated key. A date picker contributes its Short-formatted text, an up-down
                // its displayed value and a check box its checked state.
                if (!c.Name.Equals(""))
                    controls.Add(c.Name, c is CheckBox ? ((CheckBox)c).Checked.ToString() : c.Text);
            }
            // The explicit Close ends the modal loop after the results are collected; the button's
            // OK DialogResult would close the form as well.
            Close();
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        // ricupero del valore dato il nome
        public String getValue(String name)
        {
            // A missing name and a control with empty text both give "", so callers cannot tell
            // them apart.
            string value = "";
            if (controls.TryGetValue(name, out value))
                return value;
            return "";
        }
        #region regioni predefinite
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region codice generato da Windows Form Designer
        /// <summary>
        /// AcceptButton makes Enter trigger OKbutton. The flow panel fills the space above
        /// BottomPanel and sizes itself to its contents, and the auto-sized form grows with it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(edsFlowDialog));
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKbutton = new System.Windows.Forms.Button();
            this.BottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoSize = true;
            this.flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(206, 102);
            this.flowLayoutPanel.TabIndex = 0;
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.CancelButton);
            this.BottomPanel.Controls.Add(this.OKbutton);
            this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomPanel.Location = new System.Drawing.Point(0, 74);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(206, 28);
            this.BottomPanel.TabIndex = 1;
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.CancelButton.Image = global::melnoMex.Properties.Resources.cancel;
            this.CancelButton.Location = new System.Drawing.Point(149, 0);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(29, 28);
            this.CancelButton.TabIndex = 1;
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OKbutton
            // 
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKbutton.Dock = System.Windows.Forms.DockStyle.Right;
            this.OKbutton.Image = global::melnoMex.Properties.Resources.OK;
            this.OKbutton.Location = new System.Drawing.Point(178, 0);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(28, 28);
            this.OKbutton.TabIndex = 0;
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // edsFlowDialog
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(206, 102);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.flowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "edsFlowDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.BottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
