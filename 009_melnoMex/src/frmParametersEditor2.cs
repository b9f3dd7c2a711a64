/*
 * Edits the parameter string of a tipologia or tipo held by component, a ';'-separated list of
 * name=value pairs. Callers set component, ot_type and objID before the form loads. On Load the
 * object is found and its string is split into grid rows, and a picture is loaded from the etc
 * path. The context menu edits point2Dlist values through a data sheet backed by the static _data
 * table, picks string# values from a filtered list, or plots point2Dlist values. Save merges every
 * grid row back into the string and assigns it to the loaded object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using System.IO;
using melnoMex.SecondaryForms;

namespace melnoMex
{
    public partial class frmParametersEditor2 : Form
    {
        /// <summary>
        /// ID of the object to edit; Load matches it, as a string, against the object's ID field.
        /// </summary>
        public int objID;
        /// <summary>
        /// Object kind; Load handles only csiObjType.aTIPOLOGIA and csiObjType.aTIPO, and any other
        /// value leaves the grid empty.
        /// </summary>
        public int ot_type;
        public csiComponent component;
        /// <summary>
        /// Working copy of the name=value pairs: replaced from the loaded object on Load, updated
        /// by SaveUsedParameters, and copied back to the object on Save.
        /// </summary>
        public String parameters;

        /// <summary>
        /// Load sets only the field that matches ot_type, and Save writes to that same field.
        /// </summary>
        public csiTipologia tipologia;
        public csiTipo tipo;

        public String appCode = "";

        /// <summary>
        /// Shared by all instances: it holds the table shown by the data sheet, so getUpdateData
        /// can read the edits back after ShowDataSheet returns.
        /// </summary>
        static public DataTable _data;

        public frmParametersEditor2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Looks up a parameter by its Nome under the oOGGETTOTIPOLOGIA kind; callers treat a null
        /// result as an unknown name.
        /// </summary>
        private csiParametro findParameter(String Name)
        {
            return (csiParametro)component.getObject((int)csiObjType.oOGGETTOTIPOLOGIA, "Nome", Name);
        }

        /// <summary>
        /// Builds the two-column table for a point2Dlist value written as x#y#x#y. Columns are
        /// named from udm when it splits into exactly two parts on ';', otherwise X and Y. Example:
        /// "0#1#2#3" gives rows (0,1) and (2,3); a fifth item would be dropped, because the loop
        /// runs Length/2 times. Any other tipo gives a table with no columns.
        /// </summary>
        public static DataTable createData(string tableName, String tipo, String values, String udm)
        {
            DataTable dataTable = new DataTable();
            dataTable.TableName = tableName;
            dataTable.Columns.Clear();
            if (tipo.StartsWith("point2Dlist"))
            {
                String[] strArray = udm.Split(';');
                String colX = "X";
                String colY = "Y";
                if (strArray != null && strArray.Length == 2)
                {
                    colX = strArray[0];
                    colY = strArray[1];
                }
                dataTable.Columns.Add(new DataColumn(colX));
                dataTable.Columns.Add(new DataColumn(colY));
                String[] strArray2 = values.Split('#');
                // A string with no '#' splits into one item and adds no rows, so an empty value
                // gives an empty table.
                if (strArray2 != null && strArray2.Length > 1)
                {
                    for (int i = 1; i <= strArray2.Length / 2; i += 1)
                    {
                        DataRow row2 = dataTable.NewRow();
                        row2[0] = strArray2[i * 2 - 2];
                        row2[1] = strArray2[i * 2 - 1];
                        dataTable.Rows.Add(row2);
                    }
                }
            }
            return dataTable;
        }

        public static point2D[] createPoint2D(String values)
        {
            List<point2D> points = new List<point2D>();
            String[] strArray2 = values.Split('#');
            if (strArray2 != null && strArray2.Length > 1)
            {
                for (int i = 1; i <= strArray2.Length / 2; i += 1)
                {
                    double X = Convert.ToDouble(strArray2[i * 2 - 2]);
                    double Y = Convert.ToDouble(strArray2[i * 2 - 1]);
                    points.Add(new point2D(X, Y));
                }
            }
            return points.ToArray();
        }

        /// <summary>
        /// Pairs the items as createPoint2D does, but adds each pair to one line series; the chart
        /// menu uses it to plot a cell's value.
        /// </summary>
        public static csiSeriesDataChart createChartSerie(String values)
        {
            csiSeriesDataChart chartSerie = new csiSeriesDataChart("1", "x", "y", csiChartType.Line);
            String[] strArray2 = values.Split('#');
            if (strArray2 != null && strArray2.Length > 1)
            {
                for (int i = 1; i <= strArray2.Length / 2; i += 1)
                {
                    double X = Convert.ToDouble(strArray2[i * 2 - 2]);
                    double Y = Convert.ToDouble(strArray2[i * 2 - 1]);
                    chartSerie.addPoint(X, Y);
                }
            }
            return chartSerie;
        }

        /// <summary>
        /// Reverses createData by joining the first two cells of each _data row as x#y, with '#'
        /// between rows, so rows (0,1),(2,3) give "0#1#2#3". Returns an empty string when _data is
        /// null or tipo is not point2Dlist.
        /// </summary>
        public static string getUpdateData(string tipo)
        {
            string values = "";
            if (object.Equals(_data, null))
                return values;
            if (tipo.StartsWith("point2Dlist"))
            {

                foreach (DataRow row in _data.Rows)
                {
                    // The separator goes before every pair except the first.
                    if (!values.Equals(""))
                        values += "#";
                    values += row[0]?.ToString() + "#" + row[1]?.ToString();
                }
            }
            return values;
        }

        /// <summary>
        /// Each ';' item must split on '=' into exactly two parts, and items whose name
        /// findParameter cannot resolve are skipped. Skipped items stay in parameters through Save,
        /// because saving only replaces or appends pairs.
        /// </summary>
        private void loadUsedParameters()
        {
            this.dataGridView1.Rows.Clear();
            if (!object.Equals(this.parameters, null))
            {
                foreach (String row in parameters.Split(';'))
                {
                    String[] strArray = row.Split('=');
                    if (strArray.Length == 2)
                    {
                        String parName = strArray[0];
                        String parValore = strArray[1];
                        if (!object.Equals(this.findParameter(parName), null))
                        {
                            csiParametro par = findParameter(parName);
                            // An empty value is shown as the parameter's Default when it has one,
                            // and Save then stores that default.
                            if (parValore.Equals(""))
                            {
                                if (!par.Default.Equals(""))
                                {
                                    parValore = par.Default;
                                }
                            }
                            // Cells are description, Nome and value; the other handlers read
                            // column 1 as the lookup key and column 2 as the value.
                            dataGridView1.Rows.Add(new object[] { par.ToString(), par.Nome, parValore });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null cell becomes an empty string, so a row with no value is saved as "Nome=".
        /// </summary>
        private void SaveUsedParameters()
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                UpdateUsedParameter(row.Cells[1].Value?.ToString() + "=" + row.Cells[2].Value?.ToString());
            }
        }

        /// <summary>
        /// Input that does not split into exactly two parts on '=' is ignored, so a value
        /// containing '=' is not stored. A null or empty parameters becomes just s. Otherwise every
        /// item starting with name= is replaced and the items are rejoined with ';'; if none
        /// matched, s is appended. Example: "a=1;b=2" with "b=5" gives "a=1;b=5", and with "c=3"
        /// gives "a=1;b=2;c=3".
        /// </summary>
        private void UpdateUsedParameter(String s)
        {
            String[] strArray = s.Split('=');
            if (strArray.Length != 2)
            {
                return;
            }
            String parName = strArray[0];
            if (object.Equals(this.parameters, null))
            {
                this.parameters = s;
                return;
            }
            if (this.parameters.Equals(""))
            {
                this.parameters = s;
                return;
            }
            String[] strArray2 = this.parameters.Split(';');
            bool flag2 = false;
            for (int i = 1; i <= strArray2.Length; i += 1)
            {
                if (strArray2[i - 1].StartsWith(parName + "="))
                {
                    strArray2[i - 1] = s;
                    flag2 = true;
                }
            }
            if (flag2)
            {
                this.parameters = "";
                for (int j = 1; j <= strArray2.Length; j += 1)
                {
                    this.parameters += strArray2[j - 1];
                    if (j < strArray2.Length)
                    {
                        this.parameters += ";";
                    }
                }
                return;
            }
            this.parameters = this.parameters + ";" + s;
        }

        /// <summary>
        /// The object is searched in component first and then in component.cmpTipologie. If neither
        /// has it, the grid stays empty and the designer title remains.
        /// </summary>
        private void frmParametersEditor_Load(object sender, EventArgs e)
        {
            if (this.ot_type == (int)csiObjType.aTIPOLOGIA)
            {
                tipologia = (csiTipologia)component.getObject(this.ot_type, "ID", objID.ToString());
                if (Equals(tipologia, null) && !Equals(component.cmpTipologie, null))
                {
                    tipologia = (csiTipologia)component.cmpTipologie.getObject(ot_type, "ID", objID.ToString());
                }
                if (Equals(tipologia, null))
                    return;

                this.parameters = tipologia.Parametri;
                this.loadUsedParameters();

                // The title gets the [ARCHIVIO] prefix when the tipologie base is an archive.
                if (this.component.isArchivio("tipologie"))
                    this.Text = "[ARCHIVIO] ";
                else
                    this.Text = "";
                this.Text += tipologia.Descrizione + " --> Parametri";

                // The picture file is named after the tipologia's Elemento; if the file is
                // missing, the designer image stays.
                String imgFile = this.component.getEtcPath() + tipologia.Elemento + ".jpg";
                if (System.IO.File.Exists(imgFile))
                {
                    this.pictureBox1.Load(imgFile);
                }

            }
            else if (this.ot_type == (int)csiObjType.aTIPO)
            {
                tipo = (csiTipo)component.getObject(this.ot_type, "ID", objID.ToString());
                if (Equals(tipo, null) && !Equals(component.cmpTipologie, null))
                {
                    tipo = (csiTipo)component.cmpTipologie.getObject(ot_type, "ID", objID.ToString());
                }
                if (Equals(tipo, null))
                    return;

                this.parameters = tipo.Parametri;
                this.loadUsedParameters();

                if (this.component.isArchivio("tipologie"))
                    this.Text = "[ARCHIVIO] ";
                else
                    this.Text = "";
                this.Text += tipo.Descrizione + " --> Parametri";
                // Same as the tipologia branch, except that the picture file is named after the
                // tipo's Categoria.
                String imgFile = this.component.getEtcPath() + tipo.Categoria + ".jpg";
                if (System.IO.File.Exists(imgFile))
                {
                    this.pictureBox1.Load(imgFile);
                }
            }
        }

        private void CategorieComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.loadUsedParameters();
        }

        /// <summary>
        /// Sends component an AddOgg command for the oOGGETTOTIPOLOGIA kind, with this form as
        /// owner.
        /// </summary>
        private void ModifyParametersButton_Click(object sender, EventArgs e)
        {
            csiActionCommand action = new csiActionCommand(this.component, this);
            action.cmd = (int)csiCmdType.AddOgg;
            action.ot_type = (int)csiObjType.oOGGETTOTIPOLOGIA;
            component.handleCommand(action);
        }

        /// <summary>
        /// Rebuilds the grid from parameters, so cell edits not yet saved are discarded.
        /// </summary>
        private void RefreshButton_Click(object sender, EventArgs e)
        {
            loadUsedParameters();
        }

        /// <summary>
        /// Merges the grid into parameters and then onto whichever object Load set. The button's
        /// DialogResult is OK, so the caller can tell Save from Cancel.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            SaveUsedParameters();
            if (this.ot_type == (int)csiObjType.aTIPOLOGIA && !Equals(this.tipologia, null))
                this.tipologia.Parametri = parameters;
            else if (this.ot_type == (int)csiObjType.aTIPO && !Equals(this.tipo, null))
                this.tipo.Parametri = parameters;
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void UsedParametersListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// The tooltip shows the Limiti of the parameter named in column 1 of the hovered row.
        /// </summary>
        private void dataGridView1_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            String nome = (String)dataGridView1.Rows[e.RowIndex].Cells[1].Value;
            csiParametro par = findParameter(nome);
            if (!Equals(par, null))
                e.ToolTipText = par.Limiti;
        }

        /// <summary>
        /// Works only with exactly one selected row. For point2Dlist, a table is built from the
        /// cell into the shared _data, shown in a data sheet, and the cell is rewritten from _data
        /// right after ShowDataSheet returns. For string#, the text after the first seven
        /// characters is a Categoria pattern with quotes doubled, and the Nome of the chosen
        /// tipologia becomes the value.
        /// </summary>
        private void modificaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 1)
            {
                String nome = (String)dataGridView1.SelectedRows[0].Cells[1].Value;
                csiParametro par = findParameter(nome);
                if (!Equals(par, null))
                {
                    if (par.Tipo.StartsWith("point2Dlist"))
                    {
                        _data = createData(par.Descrizione, par.Tipo, (String)dataGridView1.SelectedRows[0].Cells[2].Value, par.Udm);
                        csiActionCommand.ShowDataSheet(this.component, this, "Dati " + par.Descrizione, _data, null);
                        dataGridView1.SelectedRows[0].Cells[2].Value = getUpdateData(par.Tipo);
                    }
                    else if (par.Tipo.Contains("string#"))
                    {
                        String strTipo = par.Tipo.Substring(7);
                        if (!strTipo.Equals(""))
                        {
                            csiTipologia selectTipologia = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista", (int)csiObjType.aTIPOLOGIA,
                                "Categoria LIKE '" + strTipo.Replace("'", "''") + "'", false, this.component.getCmpArchivio("tipologie"), false);

                            if (!Equals(selectTipologia, null))
                            {
                                dataGridView1.SelectedRows[0].Cells[2].Value = selectTipologia.Nome;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plots the selected point2Dlist value as one line series in a modal frmFlexibleChart;
        /// axis titles come from Udm when it splits into exactly two parts on ';'.
        /// </summary>
        private void visualizzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 1)
            {
                String unitamisura = (String)dataGridView1.SelectedRows[0].Cells[0].Value;
                String nome = (String)dataGridView1.SelectedRows[0].Cells[1].Value;
                csiParametro par = findParameter(nome);
                if (!Equals(par, null))
                {
                    if (par.Tipo.StartsWith("point2Dlist"))
                    {
                        csiSeriesDataChart chartSerie = createChartSerie((String)dataGridView1.SelectedRows[0].Cells[2].Value);
                        if (!Equals(chartSerie, null))
                        {
                            csiChartData chartData = new csiChartData();
                            chartData.Title = par.Descrizione;
                            if (par.Udm != null)
                            {
                                String[] strArray = par.Udm.Split(';');
                                if (strArray != null && strArray.Length == 2)
                                {
                                    chartData.AsseXTitle = strArray[0];
                                    chartData.AsseYTitle = strArray[1];
                                }
                            }
                            chartData.addSeries(chartSerie);
                            frmFlexibleChart fg = new frmFlexibleChart();
                            fg.chartData = chartData;
                            fg.ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the menu for an unknown parameter or for types other than point2Dlist or
        /// string#. Modifica is shown for both of those kinds, Visualizza grafico only for
        /// point2Dlist.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 1)
            {
                String nome = (String)dataGridView1.SelectedRows[0].Cells[1].Value;
                csiParametro par = findParameter(nome);
                if (Equals(par, null))
                {
                    e.Cancel = true;
                    return;
                }
                else if (!par.Tipo.StartsWith("point2Dlist") && !par.Tipo.Contains("string#"))
                    e.Cancel = true;
                this.modificaToolStripMenuItem.Visible = par.Tipo.StartsWith("point2Dlist") || par.Tipo.Contains("string#");
                this.visualizzaToolStripMenuItem.Visible = par.Tipo.StartsWith("point2Dlist");
            }
        }
    }
}
