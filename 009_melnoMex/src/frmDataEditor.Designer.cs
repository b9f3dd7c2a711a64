using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using selbeZa;

namespace melnoMex
{
  partial class frmDataEditor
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataEditor));
      this.NavigateContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.UpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.UpdateToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
      this.FirstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.NextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.PreviousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.LastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.statisticheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
      this.associaStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.UDMtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.azioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
      this.elementiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
      this.jsonToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.NewObjectContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.accettaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.annullaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
      this.MainToolStrip = new System.Windows.Forms.ToolStrip();
      this.AcceptToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.CancelToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.NewToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
      this.FirstToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.NextToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.PreviousToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.LastToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.NavigateToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
      this.ShowHelpToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.PrintToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.ExtendedToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.btnCopy = new System.Windows.Forms.ToolStripButton();
      this.btnPaste = new System.Windows.Forms.ToolStripButton();
      this.SetDefaultToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.ParametersToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.btnTest = new System.Windows.Forms.ToolStripButton();
      this.DrawToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.CalculateToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
      this.ModifyContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.ApplicaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
      this.jsonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.UdM = new System.Windows.Forms.ToolStripStatusLabel();
      this.VarName = new System.Windows.Forms.ToolStripStatusLabel();
      this.Range = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
      this.ActionToolStrip = new System.Windows.Forms.ToolStrip();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.NavigateContextMenuStrip.SuspendLayout();
      this.NewObjectContextMenuStrip.SuspendLayout();
      this.MainToolStrip.SuspendLayout();
      this.ModifyContextMenuStrip.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
      this.toolStripContainer.ContentPanel.SuspendLayout();
      this.toolStripContainer.LeftToolStripPanel.SuspendLayout();
      this.toolStripContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // NavigateContextMenuStrip
      // 
      this.NavigateContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.NavigateContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UpdateToolStripMenuItem,
            this.UpdateToolStripSeparator,
            this.FirstToolStripMenuItem,
            this.NextToolStripMenuItem,
            this.PreviousToolStripMenuItem,
            this.LastToolStripMenuItem,
            this.toolStripMenuItem1,
            this.statisticheToolStripMenuItem,
            this.toolStripMenuItem3,
            this.associaStripMenuItem,
            this.UDMtoolStripMenuItem,
            this.azioniToolStripMenuItem,
            this.toolStripMenuItem4,
            this.elementiToolStripMenuItem,
            this.toolStripMenuItem5,
            this.jsonToolStripMenuItem1});
      this.NavigateContextMenuStrip.Name = "contextMenuStrip1";
      this.NavigateContextMenuStrip.Size = new System.Drawing.Size(205, 276);
      // 
      // UpdateToolStripMenuItem
      // 
      this.UpdateToolStripMenuItem.Name = "UpdateToolStripMenuItem";
      this.UpdateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
      this.UpdateToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
      this.UpdateToolStripMenuItem.Text = "Aggiorna";
      this.UpdateToolStripMenuItem.Click += new System.EventHandler(this.UpdateToolStripMenuItem_Click);
      // 
      // UpdateToolStripSeparator
      // 
      this.UpdateToolStripSeparator.Name = "UpdateToolStripSeparator";
      this.UpdateToolStripSeparator.Size = new System.Drawing.Size(201, 6);
      // 
      // FirstToolStripMenuItem
      // 
      this.FirstToolStripMenuItem.Name = "FirstToolStripMenuItem";
      this.FirstToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
      this.FirstToolStripMenuItem.Text = "Primo";
      this.FirstToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
      // 
      // NextToolStripMenuItem
      // 
      this.NextToolStripMenuItem.Name = "NextToolStripMenuItem";
      this.NextToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
      this.NextToolStripMenuItem.Text = ">>";
      this.NextToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
      // 
      // PreviousToolStripMenuItem
      // 
      this.PreviousToolStripMenuItem.Name = "PreviousToolStripMenuItem";
      this.PreviousToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
      this.PreviousToolStripMenuItem.Text = "<<";
      this.PreviousToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
      // 
      // LastToolStripMenuItem
      // 
      this.LastToolStripMenuItem.Name = "LastToolStripMenuItem";
      this.LastToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
      this.LastToolStripMenuItem.Text = "Ultimo";
      this.LastToolStripMenuItem.Click += new System.EventHandler(this.ultimoToolStripMenuItem_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new System.Drawing.Size(201, 6);
      // 
      // statisticheToolStripMenuItem
      // 
      this.statisticheToolStripMenuItem.Name = "statisticheToolStripMenuItem";
      this.statisticheToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
      this.statisticheToolStripMenuItem.Text = "Statistiche";
      this.statisticheToolStripMenuItem.Click += new System.EventHandler(this.statisticheToolStripMenuItem_Click);
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new System.Drawing.Size(201, 6);
      // 
      // associaStripMenuItem
      // 
      this.associaStripMenuItem.Name = "associaStripMenuItem";
      this.associaStripMenuItem.Size = new System.Drawing.Size(204, 22);
      this.associaStripMenuItem.Text = "Associa";
      // 
      // UDMtoolStripMenuItem
      // 
      this.UDMtoolStripMenuItem.Name = "UDMtoolStripMenuItem";
      this.UDMtoolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control;
      this.UDMtoolStripMenuItem.Size = new System.Drawing.Size(204, 22);
      this.UDMtoolStripMenuItem.Text = "Unità di misura";
      this.UDMtoolStripMenuItem.Visible = false;
      this.UDMtoolStripMenuItem.Click += new System.EventHandler(this.UDMtoolStripMenuItem_Click);
      // 
      // azioniToolStripMenuItem
      // 
      this.azioniToolStripMenuItem.Name = "azioniToolStripMenuItem";
      this.azioniToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
      this.azioniToolStripMenuItem.Text = "Azioni";
      // 
      // toolStripMenuItem4
      // 
      this.toolStripMenuItem4.Name = "toolStripMenuItem4";
      this.toolStripMenuItem4.Size = new System.Drawing.Size(201, 6);
      // 
      // elementiToolStripMenuItem
      // 
      this.elementiToolStripMenuItem.Name = "elementiToolStripMenuItem";
      this.elementiToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
      this.elementiToolStripMenuItem.Text = "Elementi";
      // 
      // toolStripMenuItem5
      // 
      this.toolStripMenuItem5.Name = "toolStripMenuItem5";
      this.toolStripMenuItem5.Size = new System.Drawing.Size(201, 6);
      // 
      // jsonToolStripMenuItem1
      // 
      this.jsonToolStripMenuItem1.Name = "jsonToolStripMenuItem1";
      this.jsonToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.J | System.Windows.Forms.Keys.Shift)
                  | System.Windows.Forms.Keys.Control)));
      this.jsonToolStripMenuItem1.Size = new System.Drawing.Size(204, 22);
      this.jsonToolStripMenuItem1.Text = "Json";
      this.jsonToolStripMenuItem1.Visible = false;
      this.jsonToolStripMenuItem1.Click += new System.EventHandler(this.jsonToolStripMenuItem1_Click);
      // 
      // NewObjectContextMenuStrip
      // 
      this.NewObjectContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.NewObjectContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.accettaToolStripMenuItem,
            this.annullaToolStripMenuItem});
      this.NewObjectContextMenuStrip.Name = "NewObjectContextMenuStrip";
      this.NewObjectContextMenuStrip.Size = new System.Drawing.Size(116, 48);
      // 
      // accettaToolStripMenuItem
      // 
      this.accettaToolStripMenuItem.Name = "accettaToolStripMenuItem";
      this.accettaToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
      this.accettaToolStripMenuItem.Text = "Accetta";
      this.accettaToolStripMenuItem.Click += new System.EventHandler(this.accettaToolStripMenuItem_Click);
      // 
      // annullaToolStripMenuItem
      // 
      this.annullaToolStripMenuItem.Name = "annullaToolStripMenuItem";
      this.annullaToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
      this.annullaToolStripMenuItem.Text = "Annulla";
      this.annullaToolStripMenuItem.Click += new System.EventHandler(this.annullaToolStripMenuItem_Click);
      // 
      // PropertyGrid
      // 
      this.PropertyGrid.CategoryForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PropertyGrid.Location = new System.Drawing.Point(0, 0);
      this.PropertyGrid.Name = "PropertyGrid";
      this.PropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
      this.PropertyGrid.Size = new System.Drawing.Size(386, 457);
      this.PropertyGrid.TabIndex = 2;
      this.PropertyGrid.ToolbarVisible = false;
      this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid1_PropertyValueChanged);
      this.PropertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.PropertyGrid1_SelectedGridItemChanged);
      this.PropertyGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.PropertyGrid1_Paint);
      // 
      // MainToolStrip
      // 
      this.MainToolStrip.Dock = System.Windows.Forms.DockStyle.None;
      this.MainToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
      this.MainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AcceptToolStripButton,
            this.CancelToolStripButton,
            this.NewToolStripSeparator,
            this.FirstToolStripButton,
            this.NextToolStripButton,
            this.PreviousToolStripButton,
            this.LastToolStripButton,
            this.NavigateToolStripSeparator,
            this.ShowHelpToolStripButton,
            this.PrintToolStripButton,
            this.ExtendedToolStripButton,
            this.btnCopy,
            this.btnPaste,
            this.SetDefaultToolStripButton,
            this.ParametersToolStripButton,
            this.btnTest,
            this.DrawToolStripButton,
            this.CalculateToolStripButton,
            this.toolStripButton1});
      this.MainToolStrip.Location = new System.Drawing.Point(0, 3);
      this.MainToolStrip.Name = "MainToolStrip";
      this.MainToolStrip.Size = new System.Drawing.Size(37, 454);
      this.MainToolStrip.TabIndex = 3;
      this.MainToolStrip.Text = "toolStrip1";
      // 
      // AcceptToolStripButton
      // 
      this.AcceptToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.AcceptToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("AcceptToolStripButton.Image")));
      this.AcceptToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.AcceptToolStripButton.Name = "AcceptToolStripButton";
      this.AcceptToolStripButton.Size = new System.Drawing.Size(35, 36);
      this.AcceptToolStripButton.Text = "Accetta inserimento";
      this.AcceptToolStripButton.Click += new System.EventHandler(this.AcceptToolStripButton_Click);
      // 
      // CancelToolStripButton
      // 
      this.CancelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.CancelToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CancelToolStripButton.Image")));
      this.CancelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.CancelToolStripButton.Name = "CancelToolStripButton";
      this.CancelToolStripButton.Size = new System.Drawing.Size(35, 36);
      this.CancelToolStripButton.Text = "Annulla inserimento";
      this.CancelToolStripButton.Click += new System.EventHandler(this.CancelToolStripButton_Click);
      // 
      // NewToolStripSeparator
      // 
      this.NewToolStripSeparator.Name = "NewToolStripSeparator";
      this.NewToolStripSeparator.Size = new System.Drawing.Size(35, 6);
      this.NewToolStripSeparator.Visible = false;
      // 
      // FirstToolStripButton
      // 
      this.FirstToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.FirstToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("FirstToolStripButton.Image")));
      this.FirstToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.FirstToolStripButton.Name = "FirstToolStripButton";
      this.FirstToolStripButton.Size = new System.Drawing.Size(35, 36);
      this.FirstToolStripButton.Text = "Primo";
      this.FirstToolStripButton.Click += new System.EventHandler(this.FirstToolStripButton_Click);
      // 
      // NextToolStripButton
      // 
      this.NextToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.NextToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("NextToolStripButton.Image")));
      this.NextToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.NextToolStripButton.Name = "NextToolStripButton";
      this.NextToolStripButton.Size = new System.Drawing.Size(35, 36);
      this.NextToolStripButton.Text = "Successivo";
      this.NextToolStripButton.Click += new System.EventHandler(this.NextToolStripButton_Click);
      // 
      // PreviousToolStripButton
      // 
      this.PreviousToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.PreviousToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("PreviousToolStripButton.Image")));
      this.PreviousToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.PreviousToolStripButton.Name = "PreviousToolStripButton";
      this.PreviousToolStripButton.Size = new System.Drawing.Size(35, 36);
      this.PreviousToolStripButton.Text = "Precedente";
      this.PreviousToolStripButton.Click += new System.EventHandler(this.PreviousToolStripButton_Click);
      // 
      // LastToolStripButton
      // 
      this.LastToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.LastToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("LastToolStripButton.Image")));
      this.LastToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.LastToolStripButton.Name = "LastToolStripButton";
      this.LastToolStripButton.Size = new System.Drawing.Size(35, 36);
      this.LastToolStripButton.Text = "Ultimo";
      this.LastToolStripButton.Click += new System.EventHandler(this.LastToolStripButton_Click);
      // 
      // NavigateToolStripSeparator
      // 
      this.NavigateToolStripSeparator.Name = "NavigateToolStripSeparator";
      this.NavigateToolStripSeparator.Size = new System.Drawing.Size(35, 6);
      this.NavigateToolStripSeparator.Visible = false;
      // 
      // ShowHelpToolStripButton
      // 
      this.ShowHelpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ShowHelpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowHelpToolStripButton.Image")));
      this.ShowHelpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ShowHelpToolStripButton.Name = "ShowHelpToolStripButton";
      this.ShowHelpToolStripButton.Size = new System.Drawing.Size(35, 36);
      this.ShowHelpToolStripButton.ToolTipText = "Visualizza Help";
      this.ShowHelpToolStripButton.Click += new System.EventHandler(this.ShowHelpToolStripButton_Click);
      // 
      // PrintToolStripButton
      // 
      this.PrintToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.PrintToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("PrintToolStripButton.Image")));
      this.PrintToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.PrintToolStripButton.Name = "PrintToolStripButton";
      this.PrintToolStripButton.Size = new System.Drawing.Size(35, 36);
      this.PrintToolStripButton.Text = "Stampa";
      this.PrintToolStripButton.Visible = false;
      this.PrintToolStripButton.Click += new System.EventHandler(this.PrintToolStripButton_Click);
      // 
      // ExtendedToolStripButton
      // 
      this.ExtendedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ExtendedToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ExtendedToolStripButton.Image")));
      this.ExtendedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ExtendedToolStripButton.Name = "ExtendedToolStripButton";
      this.ExtendedToolStripButton.Size = new System.Drawing.Size(35, 36);
      this.ExtendedToolStripButton.Text = "Attiva/Disattiva Proprietà estese";
      this.ExtendedToolStripButton.ToolTipText = "Attiva/Disattiva Proprietà estese";
      this.ExtendedToolStripButton.Click += new System.EventHandler(this.ExtendedToolStripButton_Click);
      // 
      // btnCopy
      // 
      this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
      this.btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnCopy.Name = "btnCopy";
      this.btnCopy.Size = new System.Drawing.Size(35, 36);
      this.btnCopy.Text = "Copia dati scheda";
      this.btnCopy.ToolTipText = "Copia dati scheda";
      this.btnCopy.Visible = false;
      this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
      // 
      // btnPaste
      // 
      this.btnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.Image")));
      this.btnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnPaste.Name = "btnPaste";
      this.btnPaste.Size = new System.Drawing.Size(36, 36);
      this.btnPaste.Text = "Incolla dati scheda";
      this.btnPaste.ToolTipText = "Incolla dati scheda";
      this.btnPaste.Visible = false;
      this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
      // 
      // SetDefaultToolStripButton
      // 
      this.SetDefaultToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.SetDefaultToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("SetDefaultToolStripButton.Image")));
      this.SetDefaultToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.SetDefaultToolStripButton.Name = "SetDefaultToolStripButton";
      this.SetDefaultToolStripButton.Size = new System.Drawing.Size(36, 36);
      this.SetDefaultToolStripButton.Text = "SetDefault";
      this.SetDefaultToolStripButton.Visible = false;
      this.SetDefaultToolStripButton.Click += new System.EventHandler(this.SetDefaultToolStripButton_Click);
      // 
      // ParametersToolStripButton
      // 
      this.ParametersToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ParametersToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ParametersToolStripButton.Image")));
      this.ParametersToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ParametersToolStripButton.Name = "ParametersToolStripButton";
      this.ParametersToolStripButton.Size = new System.Drawing.Size(36, 36);
      this.ParametersToolStripButton.Text = "toolStripButton1";
      this.ParametersToolStripButton.ToolTipText = "Modifica parametri";
      this.ParametersToolStripButton.Visible = false;
      // 
      // btnTest
      // 
      this.btnTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnTest.Image = ((System.Drawing.Image)(resources.GetObject("btnTest.Image")));
      this.btnTest.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnTest.Name = "btnTest";
      this.btnTest.Size = new System.Drawing.Size(36, 36);
      this.btnTest.ToolTipText = "Testa la classe";
      this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
      // 
      // DrawToolStripButton
      // 
      this.DrawToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.DrawToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("DrawToolStripButton.Image")));
      this.DrawToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.DrawToolStripButton.Name = "DrawToolStripButton";
      this.DrawToolStripButton.Size = new System.Drawing.Size(36, 36);
      this.DrawToolStripButton.ToolTipText = "Disegna";
      this.DrawToolStripButton.Visible = false;
      // 
      // CalculateToolStripButton
      // 
      this.CalculateToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.CalculateToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CalculateToolStripButton.Image")));
      this.CalculateToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.CalculateToolStripButton.Name = "CalculateToolStripButton";
      this.CalculateToolStripButton.Size = new System.Drawing.Size(36, 36);
      this.CalculateToolStripButton.ToolTipText = "Calcola";
      this.CalculateToolStripButton.Visible = false;
      this.CalculateToolStripButton.Click += new System.EventHandler(this.CalculateToolStripButton_Click);
      // 
      // toolStripButton1
      // 
      this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
      this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButton1.Name = "toolStripButton1";
      this.toolStripButton1.Size = new System.Drawing.Size(36, 36);
      this.toolStripButton1.Text = "Copia dati scheda";
      this.toolStripButton1.ToolTipText = "Copia dati scheda";
      this.toolStripButton1.Visible = false;
      // 
      // ModifyContextMenuStrip
      // 
      this.ModifyContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.ModifyContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ApplicaToolStripMenuItem,
            this.toolStripMenuItem2,
            this.jsonToolStripMenuItem});
      this.ModifyContextMenuStrip.Name = "NewObjectContextMenuStrip";
      this.ModifyContextMenuStrip.Size = new System.Drawing.Size(116, 70);
      // 
      // ApplicaToolStripMenuItem
      // 
      this.ApplicaToolStripMenuItem.Name = "ApplicaToolStripMenuItem";
      this.ApplicaToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
      this.ApplicaToolStripMenuItem.Text = "Applica";
      this.ApplicaToolStripMenuItem.Click += new System.EventHandler(this.ApplicaToolStripMenuItem_Click);
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new System.Drawing.Size(115, 22);
      this.toolStripMenuItem2.Text = "Annulla";
      // 
      // jsonToolStripMenuItem
      // 
      this.jsonToolStripMenuItem.Name = "jsonToolStripMenuItem";
      this.jsonToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
      this.jsonToolStripMenuItem.Text = "Json";
      this.jsonToolStripMenuItem.Visible = false;
      // 
      // statusStrip1
      // 
      this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
      this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UdM,
            this.VarName,
            this.Range});
      this.statusStrip1.Location = new System.Drawing.Point(0, 25);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      this.statusStrip1.ShowItemToolTips = true;
      this.statusStrip1.Size = new System.Drawing.Size(423, 22);
      this.statusStrip1.TabIndex = 4;
      // 
      // UdM
      // 
      this.UdM.BorderStyle = System.Windows.Forms.Border3DStyle.Raised;
      this.UdM.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.UdM.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
      this.UdM.ForeColor = System.Drawing.SystemColors.HotTrack;
      this.UdM.Name = "UdM";
      this.UdM.Size = new System.Drawing.Size(0, 17);
      this.UdM.ToolTipText = "Unità di misura";
      // 
      // VarName
      // 
      this.VarName.BorderStyle = System.Windows.Forms.Border3DStyle.Raised;
      this.VarName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.VarName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
      this.VarName.ForeColor = System.Drawing.SystemColors.HotTrack;
      this.VarName.Name = "VarName";
      this.VarName.Size = new System.Drawing.Size(0, 17);
      this.VarName.ToolTipText = "Nome della variabile";
      // 
      // Range
      // 
      this.Range.ForeColor = System.Drawing.SystemColors.HotTrack;
      this.Range.Name = "Range";
      this.Range.Size = new System.Drawing.Size(0, 17);
      this.Range.ToolTipText = "Intervallo valori";
      // 
      // toolStripContainer
      // 
      // 
      // toolStripContainer.BottomToolStripPanel
      // 
      this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.ActionToolStrip);
      this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip1);
      // 
      // toolStripContainer.ContentPanel
      // 
      this.toolStripContainer.ContentPanel.Controls.Add(this.pictureBox1);
      this.toolStripContainer.ContentPanel.Controls.Add(this.PropertyGrid);
      this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(386, 457);
      this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.toolStripContainer.LeftToolStripPanel.Controls.Add(this.MainToolStrip);
      this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
      this.toolStripContainer.Name = "toolStripContainer";
      this.toolStripContainer.Size = new System.Drawing.Size(423, 529);
      this.toolStripContainer.TabIndex = 5;
      this.toolStripContainer.Text = "toolStripContainer1";
      // 
      // ActionToolStrip
      // 
      this.ActionToolStrip.Dock = System.Windows.Forms.DockStyle.None;
      this.ActionToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.ActionToolStrip.Location = new System.Drawing.Point(3, 0);
      this.ActionToolStrip.Name = "ActionToolStrip";
      this.ActionToolStrip.Size = new System.Drawing.Size(111, 25);
      this.ActionToolStrip.TabIndex = 4;
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.InitialImage = null;
      this.pictureBox1.Location = new System.Drawing.Point(286, 406);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(88, 53);
      this.pictureBox1.TabIndex = 3;
      this.pictureBox1.TabStop = false;
      this.pictureBox1.Visible = false;
      // 
      // frmDataEditor
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(423, 529);
      this.ContextMenuStrip = this.NavigateContextMenuStrip;
      this.Controls.Add(this.toolStripContainer);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmDataEditor";
      this.ShowIcon = false;
      this.Text = "edsDataEditor";
      this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmDataEditor_HelpButtonClicked);
      this.Activated += new System.EventHandler(this.frmDataEditor_Activated);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDataEditor_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDataEditor_FormClosed);
      this.Load += new System.EventHandler(this.frmDataEditor_Load);
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmDataEditor_HelpRequested);
      this.Enter += new System.EventHandler(this.frmDataEditor_Enter);
      this.Leave += new System.EventHandler(this.frmDataEditor_Leave);
      this.Move += new System.EventHandler(this.frmDataEditor_Move);
      this.Resize += new System.EventHandler(this.frmDataEditor_Resize);
      this.NavigateContextMenuStrip.ResumeLayout(false);
      this.NewObjectContextMenuStrip.ResumeLayout(false);
      this.MainToolStrip.ResumeLayout(false);
      this.MainToolStrip.PerformLayout();
      this.ModifyContextMenuStrip.ResumeLayout(false);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
      this.toolStripContainer.BottomToolStripPanel.PerformLayout();
      this.toolStripContainer.ContentPanel.ResumeLayout(false);
      this.toolStripContainer.LeftToolStripPanel.ResumeLayout(false);
      this.toolStripContainer.LeftToolStripPanel.PerformLayout();
      this.toolStripContainer.ResumeLayout(false);
      this.toolStripContainer.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    private ContextMenuStrip NavigateContextMenuStrip;
    private ToolStripMenuItem NextToolStripMenuItem;
    private ToolStripMenuItem PreviousToolStripMenuItem;
    private ToolStripMenuItem FirstToolStripMenuItem;
    private ToolStripMenuItem LastToolStripMenuItem;
    private ContextMenuStrip NewObjectContextMenuStrip;
    private ToolStripMenuItem accettaToolStripMenuItem;
    private ToolStripMenuItem annullaToolStripMenuItem;
    internal PropertyGrid PropertyGrid;
    private ToolStrip MainToolStrip;
    private ToolStripButton ShowHelpToolStripButton;
    private ToolStripMenuItem UpdateToolStripMenuItem;
    private ToolStripSeparator UpdateToolStripSeparator;
    private ToolStripButton PrintToolStripButton;
    private ToolStripButton AcceptToolStripButton;
    private ToolStripButton CancelToolStripButton;
    private ToolStripSeparator NavigateToolStripSeparator;
    private ToolStripSeparator NewToolStripSeparator;
    private ToolStripButton FirstToolStripButton;
    private ToolStripButton NextToolStripButton;
    private ToolStripButton PreviousToolStripButton;
    private ToolStripButton LastToolStripButton;
    private ContextMenuStrip ModifyContextMenuStrip;
    private ToolStripMenuItem ApplicaToolStripMenuItem;
    private ToolStripMenuItem toolStripMenuItem2;
    private ToolStripButton SetDefaultToolStripButton;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripMenuItem statisticheToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripMenuItem azioniToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem4;
    private ToolStripMenuItem elementiToolStripMenuItem;
    private ToolStripButton ExtendedToolStripButton;
    private ToolStripButton ParametersToolStripButton;
    private StatusStrip statusStrip1;
    private ToolStripStatusLabel UdM;
    private ToolStripStatusLabel VarName;
    private ToolStripButton CalculateToolStripButton;
    private ToolStripButton DrawToolStripButton;
    private ToolStripContainer toolStripContainer;
    private ToolStrip ActionToolStrip;
    private ToolStripStatusLabel Range;
    
    private ToolStripMenuItem jsonToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem5;
    private ToolStripMenuItem jsonToolStripMenuItem1;
    private ToolStripMenuItem associaStripMenuItem;
    private ToolStripMenuItem UDMtoolStripMenuItem;
    private ToolStripButton btnCopy;
    private ToolStripButton btnPaste;
    private ToolStripButton btnTest;
    private ToolStripButton toolStripButton1;
    private PictureBox pictureBox1;
  }
}
