/*
 * Reads a delimited text file, lets the user link each input column to an output field or category
 * parameter, and writes the rows out as an XML archive of Tipologia elements. Load fills the
 * categories, and the category change builds the output and shape lists. LoadFile reads the lines
 * and resets every mapping. Link and UnLink store the mappings both as 1-based column indices in
 * the c* fields and as "header->output" text in INListBox. convert reads those back for each data
 * row. INListBox and FattConvListBox items share positions with the header cells, so item i
 * belongs to column i.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using selbeZa;

namespace melnoMex
{
    public partial class frmImportTipologie : Form
    {
        /// <summary>
        /// Header cells of the first line; their count fixes the number of columns, and UnLink
        /// restores an item's text from here.
        /// </summary>
        string[] columnIn0;
        /// <summary>
        /// Cells of the data row being written; convert sets this before getValueStandard or
        /// getValueParameter read from it.
        /// </summary>
        string[] columnIn;
        string parameters = "";
        string[] parameters_list;

        /// <summary>
        /// Every line of the loaded file, header included; null until the first load, which convert
        /// checks before writing anything.
        /// </summary>
        string[] linesIn;
        /// <summary>
        /// The c* fields hold the 1-based index of the input column linked to each standard field,
        /// 0 meaning unlinked; linking the third column to Peso sets cPeso = 3, read later as
        /// columnIn[2].
        /// </summary>
        int cNome = 0;
        int cDescrizione = 0;
        int cBase = 0;
        int cAltezza = 0;
        int cDiametro = 0;
        int cSpessore = 0;
        int cPeso = 0;

        /// <summary>
        /// Lines are split on this character and on tab without dropping empty entries, so two
        /// separators in a row yield an empty cell.
        /// </summary>
        char separator = ' ';

        /// <summary>
        /// Must be assigned before the form loads when categories have parameters, because Load
        /// selects a category and InitOutput calls it for each parameter.
        /// </summary>
        public csiComponent component;

        public frmImportTipologie()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finds the linked column for a standard field and applies that column's conversion
        /// factor. A factor of exactly "1" returns the cell text unchanged. Otherwise both are
        /// parsed with the current culture and multiplied: cell "2.5" with factor "10" gives "25".
        /// An unlinked field or unknown name gives "".
        /// </summary>
        string getValueStandard(string name)
        {
            int c = 0;
            if (name.Equals("Peso"))
                c = cPeso;
            else if (name.Equals("Base"))
                c = cBase;
            else if (name.Equals("Altezza"))
                c = cAltezza;
            else if (name.Equals("Diametro"))
                c = cDiametro;
            else if (name.Equals("Spessore"))
                c = cSpessore;
            if (c > 0)
            {
                string fc = Convert.ToString(FattConvListBox.Items[c - 1]);
                if (fc.Equals("1"))
                    return columnIn[c - 1];
                double d = Convert.ToDouble(columnIn[c - 1]);
                d *= Convert.ToDouble(fc);
                return d.ToString();
            }
            return "";
        }

        /// <summary>
        /// Same conversion as getValueStandard, for an explicit 1-based column cCol rather than a
        /// looked-up field.
        /// </summary>
        string getValueParameter(string name, int cCol)
        {
            string fc = Convert.ToString(FattConvListBox.Items[cCol - 1]);
            if (fc.Equals("1"))
                return columnIn[cCol - 1];
            double d = Convert.ToDouble(columnIn[cCol - 1]);
            d *= Convert.ToDouble(fc);
            return d.ToString();
        }

        /// <summary>
        /// Clears the lists and zeroes every c* index so no stale index points into the new file.
        /// Then it adds one input item and one factor "1" per header cell. A missing or empty path
        /// makes ReadAllLines throw. An empty file leaves the lists empty with linesIn set to an
        /// empty array.
        /// </summary>
        void LoadFile(string filename)
        {
            FileInputInfoLabel.Text = "";
            INListBox.Items.Clear();
            FattConvListBox.Items.Clear();
            cNome = cDescrizione = cBase = cAltezza = cDiametro = cSpessore = cPeso = 0;
            linesIn = System.IO.File.ReadAllLines(filename);

            if (linesIn.Length == 0)
                return;
            columnIn0 = linesIn[0].Split(new char[] { separator, '\t' });
            if (columnIn0 == null || columnIn0.Length == 0)
                return;
            // The line count includes the header row.
            FileInputInfoLabel.Text = "righe caricate: " + (linesIn.Length).ToString() + " colonne: " + (columnIn0.Length).ToString();
            for (int i = 1; i <= columnIn0.Length; i++)
            {
                INListBox.Items.Add(columnIn0[i - 1]);
                FattConvListBox.Items.Add("1");
            }
        }

        /// <summary>
        /// Lists the eight fixed outputs, then the selected category's parameters, with the unit in
        /// brackets when getParameterUdM returns one.
        /// </summary>
        void InitOutput()
        {
            OUTListBox.Items.Clear();
            OUTListBox.Items.Add("Nome");
            OUTListBox.Items.Add("Descrizione");
            OUTListBox.Items.Add("Costo");
            OUTListBox.Items.Add("Peso");
            OUTListBox.Items.Add("Base[cm]");
            OUTListBox.Items.Add("Altezza[cm]");
            OUTListBox.Items.Add("Diametro[cm]");
            OUTListBox.Items.Add("Spessore[cm]");

            parameters = csiComponent.getTipologiaParameters((string)CategoriaComboBox.SelectedItem);
            // RemoveEmptyEntries drops empty pieces from doubled or trailing semicolons, which
            // keeps param[0] below from reading an empty string.
            parameters_list = parameters.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (!Object.Equals(parameters_list, null))
                for (int i = 1; i <= parameters_list.Length; i++)
                {
                    string param = parameters_list[i - 1];
                    // An entry starting with '[' names a group, which
                    // extractParametersFromCategoria expands into its own semicolon-separated
                    // parameters.
                    if (param[0] != '[')
                    {
                        string U_M = component.getParameterUdM(param);
                        if (!U_M.Equals(""))
                            OUTListBox.Items.Add(param + "[" + U_M + "]");
                        else
                            OUTListBox.Items.Add(param);
                    }
                    else
                    {
                        string[] params1 = component.extractParametersFromCategoria(param).Split(new char[] { ';' });
                        if (!Object.Equals(parameters_list, null))
                            for (int j = 1; j <= params1.Length; j++)
                            {
                                string p1 = params1[j - 1];
                                string U_M = component.getParameterUdM(p1);
                                if (!U_M.Equals(""))
                                    OUTListBox.Items.Add(p1 + "[" + U_M + "]");
                                else
                                    OUTListBox.Items.Add(p1);
                            }
                    }
                }
        }

        /// <summary>
        /// Index 0 is always the "(non assegnato)" placeholder, which stays selected after every
        /// rebuild.
        /// </summary>
        void InitTipologieShapes()
        {
            ShapeComboBox.Items.Clear();
            ShapeComboBox.Items.Add("(non assegnato)");
            string shapes = csiComponent.getTipologiaShapes((string)CategoriaComboBox.SelectedItem);
            if (!shapes.Equals(""))
            {
                string[] list = shapes.Split(new char[] { ';' });
                if (!Object.Equals(list, null))
                    for (int i = 1; i <= list.Length; i++)
                    {
                        ShapeComboBox.Items.Add(list[i - 1]);
                    }
            }
            ShapeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Standard fields return false because convert writes them as attributes from the c*
        /// indices; everything else, Costo included, becomes a Parametro element.
        /// </summary>
        bool isParam(string varName)
        {
            if (varName.StartsWith("Nome")) return false;
            if (varName.StartsWith("Descrizione")) return false;
            if (varName.Equals("Base[cm]")) return false;
            if (varName.Equals("Altezza[cm]")) return false;
            if (varName.Equals("Diametro[cm]")) return false;
            if (varName.Equals("Spessore[cm]")) return false;
            if (varName.Equals("Peso")) return false;
            return true;
        }

        /// <summary>
        /// Writes four fixed Set elements and then one Tipologia per non-empty data row.
        /// </summary>
        void convert(string outfilename)
        {
            if (linesIn == null)
                return;
            System.Xml.XmlWriterSettings xmlWriterSettings1 = new System.Xml.XmlWriterSettings();
            xmlWriterSettings1.Indent = true;
            // Turning off character checking lets cell text with characters invalid in XML be
            // written without an exception.
            xmlWriterSettings1.CheckCharacters = false;

            using System.Xml.XmlWriter xml = System.Xml.XmlWriter.Create(outfilename, xmlWriterSettings1);

            xml.WriteStartDocument();
            xml.WriteStartElement("ArchivioTipologie");

            xml.WriteStartElement("Set");
            xml.WriteAttributeString("Var", "Categoria");
            xml.WriteAttributeString("Value", (string)CategoriaComboBox.SelectedItem);
            xml.WriteEndElement();

            xml.WriteStartElement("Set");
            xml.WriteAttributeString("Var", "Materiale");
            xml.WriteAttributeString("Value", "acciaio");
            xml.WriteEndElement();

            xml.WriteStartElement("Set");
            xml.WriteAttributeString("Var", "Layer");
            xml.WriteAttributeString("Value", (string)CategoriaComboBox.SelectedItem);
            xml.WriteEndElement();

            xml.WriteStartElement("Set");
            xml.WriteAttributeString("Var", "Costo.Udm");
            xml.WriteAttributeString("Value", "kg");
            xml.WriteEndElement();

            // Starts at r = 2 to skip the header line. An empty line is skipped. A row with
            // fewer cells than a mapped column index throws IndexOutOfRangeException.
            for (int r = 2; r <= linesIn.Length; r++)
            {
                columnIn = linesIn[r - 1].Split(new char[] { separator, '\t' });
                if (!Object.Equals(columnIn, null) && linesIn[r - 1].Length > 0)
                {
                    xml.WriteStartElement("Tipologia");
                    if (cNome > 0)
                        xml.WriteAttributeString("Name", columnIn[cNome - 1]);
                    // Without a linked description column, the name cell is used as the
                    // description too.
                    if (cDescrizione > 0)
                        xml.WriteAttributeString("Description", columnIn[cDescrizione - 1]);
                    else if (cNome > 0)
                        xml.WriteAttributeString("Description", columnIn[cNome - 1]);
                    if (cPeso > 0)
                        xml.WriteAttributeString("Peso", getValueStandard("Peso"));

                    // Geometria is written for every row, even when no dimension column is linked.
                    xml.WriteStartElement("Geometria");
                    xml.WriteAttributeString("Forma", "(non assegnato)");
                    if (cBase > 0)
                        xml.WriteAttributeString("B", getValueStandard("Base"));
                    if (cAltezza > 0)
                        xml.WriteAttributeString("H", getValueStandard("Altezza"));
                    if (cDiametro > 0)
                        xml.WriteAttributeString("D", getValueStandard("Diametro"));
                    if (cSpessore > 0)
                        xml.WriteAttributeString("Spessore", getValueStandard("Spessore"));
                    xml.WriteEndElement();

                    // Link targets are parsed from the item text: "X->Sezione[mm]" gives
                    // "Sezione[mm]", which is trimmed to "Sezione", while "H->Altezza[cm]" is
                    // skipped by isParam.
                    for (int i = 1; i <= columnIn0.Length; i++)
                    {
                        string link = Convert.ToString(INListBox.Items[i - 1]);
                        int n = link.IndexOf("->");
                        if (n > -1)
                        {
                            string param = link.Substring(n + 2, link.Length - n - 2);
                            if (isParam(param))
                            {
                                n = param.IndexOf("[");
                                if (n > -1)
                                    param = param.Substring(0, n);
                                xml.WriteStartElement("Parametro");
                                xml.WriteAttributeString("Nome", param);
                                xml.WriteAttributeString("Valore", getValueParameter(param, i));
                                xml.WriteEndElement();
                            }
                        }
                    }

                    xml.WriteEndElement();
                }
            }

            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Flush();
            xml.Close();

            // Shown only after the writer has closed, so no exception was raised while writing.
            MessageBox.Show("Importazione effettuata con successo");
        }

        /// <summary>
        /// Setting SelectedIndex raises SelectedIndexChanged, which builds the output and shape
        /// lists. An empty category array makes index 0 throw.
        /// </summary>
        private void frmImportTipologie_Load(object sender, EventArgs e)
        {
            FileFormatComboBox.SelectedIndex = 0;
            this.CategoriaComboBox.Items.AddRange(csiComponent.getTipologiaCategorieStandard());
            CategoriaComboBox.SelectedIndex = 0;
        }

        private void SelectFileButton_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = "";
            openFileDialog1.DefaultExt = "txt";
            openFileDialog1.Filter = "File di testo|*.txt";
            // The file name was cleared above, so a cancelled dialog leaves it empty and nothing
            // changes; the XML path defaults to the input name with an .xml extension.
            if (this.openFileDialog1.ShowDialog() != DialogResult.None)
                if (openFileDialog1.FileName != "")
                {
                    InputFileTextBox.Text = openFileDialog1.FileName;
                    XMLFileTextBox.Text = System.IO.Path.ChangeExtension(openFileDialog1.FileName, "xml");
                }
        }

        private void LoadFileButton_Click(object sender, EventArgs e)
        {
            LoadFile(InputFileTextBox.Text);
        }

        /// <summary>
        /// Unlinking first clears any earlier mapping of this column, so each column carries one
        /// link at a time. For category parameters the item text is the only record of the link.
        /// </summary>
        private void LinkButton_Click(object sender, EventArgs e)
        {
            if (INListBox.SelectedIndex == -1 || OUTListBox.SelectedIndex == -1)
                return;
            UnLinkButton_Click(sender, e);
            string out_2 = Convert.ToString(OUTListBox.Items[OUTListBox.SelectedIndex]);
            INListBox.Items[INListBox.SelectedIndex] = columnIn0[INListBox.SelectedIndex] + "->" + OUTListBox.Items[OUTListBox.SelectedIndex];
            // Nome and Descrizione match by prefix; the dimensions and Peso must match exactly,
            // unit suffix included.
            if (out_2.StartsWith("Nome")) 
                cNome = INListBox.SelectedIndex + 1;
            if (out_2.StartsWith("Descrizione")) 
                cDescrizione = INListBox.SelectedIndex + 1;
            if (out_2.Equals("Base[cm]")) 
                cBase = INListBox.SelectedIndex + 1;
            if (out_2.Equals("Altezza[cm]")) 
                cAltezza = INListBox.SelectedIndex + 1;
            if (out_2.Equals("Diametro[cm]")) 
                cDiametro = INListBox.SelectedIndex + 1;
            if (out_2.Equals("Spessore[cm]")) 
                cSpessore = INListBox.SelectedIndex + 1;
            if (out_2.Equals("Peso")) 
                cPeso = INListBox.SelectedIndex + 1;
        }

        /// <summary>
        /// Restores the plain header text and zeroes every c* index that points at the selected
        /// column.
        /// </summary>
        private void UnLinkButton_Click(object sender, EventArgs e)
        {
            if (INListBox.SelectedIndex == -1)
                return;
            INListBox.Items[INListBox.SelectedIndex] = columnIn0[INListBox.SelectedIndex];
            if (cNome == INListBox.SelectedIndex + 1)
                cNome = 0;
            if (cDescrizione == INListBox.SelectedIndex + 1)
                cDescrizione = 0;
            if (cBase == INListBox.SelectedIndex + 1)
                cBase = 0;
            if (cAltezza == INListBox.SelectedIndex + 1)
                cAltezza = 0;
            if (cDiametro == INListBox.SelectedIndex + 1)
                cDiametro = 0;
            if (cSpessore == INListBox.SelectedIndex + 1)
                cSpessore = 0;
            if (cPeso == INListBox.SelectedIndex + 1)
                cPeso = 0;
        }

        /// <summary>
        /// Rebuilds the output and shape lists; the links already written into INListBox text are
        /// kept.
        /// </summary>
        private void CategoriaComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitOutput();
            InitTipologieShapes();
        }

        private void CreateButton_Click(object sender, EventArgs e)
        {
            convert(XMLFileTextBox.Text);
        }

        /// <summary>
        /// The factor is stored exactly as typed and parsed only during convert; only the exact
        /// text "1" skips parsing.
        /// </summary>
        private void FattConvListBox_DoubleClick(object sender, EventArgs e)
        {
            if (FattConvListBox.SelectedIndex > -1)
            {
                string fc = Convert.ToString(FattConvListBox.Items[FattConvListBox.SelectedIndex]);
                if (edsUtility.InputBox("Modifica fattore di conversione", Convert.ToString(INListBox.Items[FattConvListBox.SelectedIndex]), ref fc) == DialogResult.OK)
                    FattConvListBox.Items[FattConvListBox.SelectedIndex] = fc;
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
