namespace melnoMex
{
    partial class frmSearchTipologie
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ArchiviesListView = new System.Windows.Forms.ListView();
            this.ArchivioColumn = new System.Windows.Forms.ColumnHeader();
            this.PositionColumn = new System.Windows.Forms.ColumnHeader();
            this.ArchiveListView = new System.Windows.Forms.ListView();
            this.NomeColumn = new System.Windows.Forms.ColumnHeader();
            this.DescrizioneColumn = new System.Windows.Forms.ColumnHeader();
            this.SearchButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ArchiviesListView
            // 
            this.ArchiviesListView.AccessibleDescription = "c";
            this.ArchiviesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ArchivioColumn,
            this.PositionColumn});
            this.ArchiviesListView.Location = new System.Drawing.Point(12, 42);
            this.ArchiviesListView.Name = "ArchiviesListView";
            this.ArchiviesListView.Size = new System.Drawing.Size(775, 171);
            this.ArchiviesListView.TabIndex = 0;
            this.ArchiviesListView.UseCompatibleStateImageBehavior = false;
            this.ArchiviesListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ArchiviesListView_MouseDoubleClick);
            // 
            // ArchivioColumn
            // 
            this.ArchivioColumn.Text = "Archivio";
            // 
            // PositionColumn
            // 
            this.PositionColumn.Text = "Posizione";
            this.PositionColumn.Width = 180;
            // 
            // ArchiveListView
            // 
            this.ArchiveListView.AccessibleDescription = "c";
            this.ArchiveListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NomeColumn,
            this.DescrizioneColumn});
            this.ArchiveListView.Location = new System.Drawing.Point(12, 252);
            this.ArchiveListView.Name = "ArchiveListView";
            this.ArchiveListView.Size = new System.Drawing.Size(775, 182);
            this.ArchiveListView.TabIndex = 1;
            this.ArchiveListView.UseCompatibleStateImageBehavior = false;
            // 
            // NomeColumn
            // 
            this.NomeColumn.Text = "Nome";
            // 
            // DescrizioneColumn
            // 
            this.DescrizioneColumn.Text = "Descrizione";
            this.DescrizioneColumn.Width = 180;
            // 
            // SearchButton
            // 
            this.SearchButton.Location = new System.Drawing.Point(12, 9);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(81, 27);
            this.SearchButton.TabIndex = 2;
            this.SearchButton.Text = "Cerca...";
            this.SearchButton.UseVisualStyleBackColor = true;
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // frmSearchTipologie
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(815, 451);
            this.Controls.Add(this.SearchButton);
            this.Controls.Add(this.ArchiveListView);
            this.Controls.Add(this.ArchiviesListView);
            this.Name = "frmSearchTipologie";
            this.Text = "Tipologie off-line";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView ArchiviesListView;
        private System.Windows.Forms.ColumnHeader ArchivioColumn;
        private System.Windows.Forms.ColumnHeader PositionColumn;
        private System.Windows.Forms.ListView ArchiveListView;
        private System.Windows.Forms.ColumnHeader NomeColumn;
        private System.Windows.Forms.ColumnHeader DescrizioneColumn;
        private System.Windows.Forms.Button SearchButton;
    }
}
