/*
 * Builds a modal input form from an XML description and returns what the user entered. execute
 * loads the file, picks every FormView whose Name matches, and turns each FormItem into a control
 * through the add methods, which all append to flowLayoutPanel in document order. After ShowDialog
 * returns, the OK handler has copied each named control's text into the controls dictionary, which
 * execute returns and getValue reads. The component field must be set before execute when the form
 * lists an edsComboBox item, and setWidth should come before any ComboBox item, because the box
 * width is read when the box is made.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace melnoMex
{
    public partial class edsFlowDialog : Form
    {
        /// <summary>
        /// Maps each named control to its Text (a CheckBox to its checked state), filled only when
        /// OK is pressed; stays empty on cancel.
        /// </summary>
        public Dictionary<string, string> controls = null;
        /// <summary>
        /// Source of the objects listed by addEdsComboBox; the constructor leaves it unset.
        /// </summary>
        public csiComponent component;
        public edsFlowDialog()
        {
            InitializeComponent();
            // Created here so the OK handler and getValue have a dictionary even if execute is
            // never called.
            controls = new Dictionary<string, string>();
        }

        public void setWidth(int width)
        {
            Width = width;
        }

        public void addLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            flowLayoutPanel.Controls.Add(label);
        }
        public void addTextBox(string name, string text)
        {
            TextBox tb = new TextBox();
            tb.Name = name;
            tb.Text = text;
            flowLayoutPanel.Controls.Add(tb);
        }

        public void addComboBox(string name, string[] items, int selected)
        {
            ComboBox cm = new ComboBox();
            cm.Name = name;
            cm.DropDownStyle = ComboBoxStyle.DropDownList;
            // Reads the form width at this moment, so a later setWidth does not resize boxes
            // already added.
            cm.Width = Width - 10;
            for (int i = 1; i <= items.Length; i++)
                cm.Items.Add(items[i - 1]);
            // Selected is 1-based: 1 picks items[0], 0 gives index -1 and leaves the box with no
            // selection, and a value above items.Length throws.
            cm.SelectedIndex = selected - 1;
            cm.Parent = flowLayoutPanel;
            flowLayoutPanel.Controls.Add(cm);
        }

        public void addEdsComboBox(string name, int ot_type, string propName)
        {
            csiObject obj;
            ComboBox cm = new ComboBox();
            cm.Name = name;
            cm.DropDownStyle = ComboBoxStyle.DropDownList;
            int NumData = component.getDataCount(ot_type);
            // Objects are addressed 1-based, from 1 up to the count for ot_type; each one adds the
            // string value of propName as one entry.
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                obj = component.getObject(ot_type, i);
                cm.Items.Add(obj.getVarS(propName));
            }

            // Preselects the first object; with no objects of that type the list is empty and this
            // assignment throws.
            cm.SelectedIndex = 0;
            flowLayoutPanel.Controls.Add(cm);

        }


        public void addDate(string name)
        {
            DateTimePicker dtp = new DateTimePicker();
            dtp.Name = name;
            // OK records the control's Text, so the stored value is the date written in the short
            // date format.
            dtp.Format = DateTimePickerFormat.Short;

            flowLayoutPanel.Controls.Add(dtp);
        }

        public void addCheckBox(string name, string text)
        {
            CheckBox cb = new CheckBox();
            cb.Name = name;
            cb.Text = text;

            // When OK is pressed its name maps to "True" or "False", not to the caption text.
            flowLayoutPanel.Controls.Add(cb);
        }

        public void addUpDown(string name,decimal min, decimal max, decimal increment, decimal value, int dec)
        {
            NumericUpDown up = new NumericUpDown();
            up.Name = name;
            up.Increment = increment;
            up.Minimum = min;
            up.Maximum = max;
            // Value is assigned after Minimum and Maximum so it is checked against the XML range
            // rather than the default one; a value outside that range throws.
            up.Value = value;
            // OK records Text, so the stored string shows exactly this many decimal places.
            up.DecimalPlaces = dec;
            flowLayoutPanel.Controls.Add(up);

        }

        public void resize()
        {
        }

        public Dictionary<string, string> execute(string filename, string dialogName)
        {
            string dialog="";
            string type;
            string description;
            string value;
            string min;
            string max;
            string increment;
            string var = "";
            string selected = "0";
            string otype = "0";
            string dec = "0";
            string propName = "";

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filename);
            // Only FormView elements directly under the EdiModIniDataSet root are searched; if
            // several share dialogName, the items of all of them are appended in order.
            XmlNodeList formsList = xmlDoc.SelectNodes("EdiModIniDataSet/FormView");
            foreach (XmlNode formNode in formsList)
            {
                // Reset for each FormView so that a form without a Name attribute is never matched
                // through the previous form's name.
                dialog = "";
                foreach (XmlAttribute attribute in formNode.Attributes)
                {
                    if (attribute.Name == "Name")
                        dialog = attribute.Value;
                }
                if (dialog == dialogName)
                {
                    foreach (XmlNode node in formNode)
                    {
                        // Children other than FormItem are skipped.
                        if(node.Name == "FormItem")
                        { 
                            // Every attribute is reset for each item so a missing attribute never
                            // carries a value over from the previous item; Selected, ObjType and
                            // Dec fall back to "0".
                            type = "";
                            description = "";
                            value = "";
                            min = "";
                            max = "";
                            increment = "";
                            var = "";
                            selected = "0";
                            otype = "0";
                            propName = "";

                            dec = "0";
                            foreach (XmlAttribute nodeAttribute in node.Attributes)
                            {
                                if (nodeAttribute.Name == "Type")
                                    type = nodeAttribute.Value;
                                else if (nodeAttribute.Name == "Description")
                                    description = nodeAttribute.Value;
                                else if (nodeAttribute.Name == "Value")
                                    value = nodeAttribute.Value;
                                else if (nodeAttribute.Name == "Min")
                                    min = nodeAttribute.Value;
                                else if (nodeAttribute.Name == "Max")
                                    max = nodeAttribute.Value;
                                else if (nodeAttribute.Name == "Increment")
                                    increment = nodeAttribute.Value;
                                else if (nodeAttribute.Name == "Var")
                                    var = nodeAttribute.Value;
                                else if (nodeAttribute.Name == "Selected")
                                    selected = nodeAttribute.Value;
                                else if (nodeAttribute.Name == "ObjType")
                                    otype = nodeAttribute.Value;
                                else if (nodeAttribute.Name == "PropName")
                                    propName = nodeAttribute.Value;
                                else if (nodeAttribute.Name == "Dec")
                                    dec = nodeAttribute.Value;
                            }

                            // Type names are compared case-sensitively, and an unknown Type adds
                            // nothing. Labels get no Name, so OK does not record them.
                            if (type.Equals("Label"))
                                addLabel(description);
                            else if (type.Equals("TextBox"))
                                addTextBox(var, description);
                            else if (type.Equals("ComboBox"))
                            {
                                // Value "A;B;C" with Selected "2" gives three choices with B
                                // selected; without Selected none is selected.
                                string[] choices = value.Split(';');
                                addComboBox(var, choices, int.Parse(selected));
                            }
                            else if (type.Equals("edsComboBox"))
                            {
                                // ObjType must be an integer, since int.Parse throws on anything
                                // else, including a missing attribute that has become "0" only
                                // when absent.
                                addEdsComboBox(var, int.Parse(otype), propName);
                            }
                            else if (type.Equals("CheckBox"))
                                addCheckBox(var, description);
                            else if (type.Equals("Date"))
                                addDate(var);
                            else if (type.Equals("UpDown"))
                            {
                                // Min, Max, Increment and Value have no defaults and must all be
                                // present, since decimal.Parse throws on an empty string; the
                                // numbers are read with the current culture's number format.
                                addUpDown(var, decimal.Parse(min), decimal.Parse(max), decimal.Parse(increment), decimal.Parse(value), int.Parse(dec));
                            }
                        }
                    }
                }
            }

            Text = dialogName;
            // Blocks until the form closes; by then controls holds the entered values after OK, or
            // nothing after cancel or closing the window.
            ShowDialog();
            return controls;
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            foreach (Control ctrl in flowLayoutPanel.Controls)
            {
                // Only controls with a Name are recorded, so labels and any input item without Var
                // are left out. Each Name must be unique within the form, because Dictionary.Add
                // throws on a repeated key.
                if (!ctrl.Name.Equals(""))
                {
                    if (ctrl is CheckBox)
                        controls.Add(ctrl.Name, ((CheckBox)ctrl).Checked.ToString());
                    else
                        controls.Add(ctrl.Name, ctrl.Text);
                }
            }
            // Ends the ShowDialog call in execute; the button's DialogResult marks the result as
            // OK.
            Close();
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /* public Get value */
        public string getValue(string name)
        {
            // Returns "" both for an absent name, as after cancel, and for a control left empty,
            // so callers cannot tell these cases apart.
            string value = "";
            if (controls.TryGetValue(name, out value))
                return value;
            else
                return "";
        }
    }
}
