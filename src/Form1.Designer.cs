namespace SmartCardToKbd
{
  partial class Form1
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
      this.timerScan = new System.Windows.Forms.Timer(this.components);
      this.statusForm = new System.Windows.Forms.StatusStrip();
      this.statusReader = new System.Windows.Forms.ToolStripStatusLabel();
      this.statusError = new System.Windows.Forms.ToolStripStatusLabel();
      this.ReadersGridView = new System.Windows.Forms.DataGridView();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.BtnSave = new System.Windows.Forms.ToolStripButton();
      this.BtnStart = new System.Windows.Forms.ToolStripButton();
      this.btnHide = new System.Windows.Forms.ToolStripButton();
      this.notifyProgramIcon = new System.Windows.Forms.NotifyIcon(this.components);
      this.checkBoxAutoHideForm = new System.Windows.Forms.CheckBox();
      this.HideTimer = new System.Windows.Forms.Timer(this.components);
      this.checkBoxAutoRunForm = new System.Windows.Forms.CheckBox();
      this.Column1 = new System.Windows.Forms.DataGridViewButtonColumn();
      this.Enable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.ReadUID = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.ReadATR = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.statusForm.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ReadersGridView)).BeginInit();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // timerScan
      // 
      this.timerScan.Tick += new System.EventHandler(this.timerScan_Tick);
      // 
      // statusForm
      // 
      this.statusForm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusReader,
            this.statusError});
      this.statusForm.Location = new System.Drawing.Point(0, 196);
      this.statusForm.Name = "statusForm";
      this.statusForm.Size = new System.Drawing.Size(933, 22);
      this.statusForm.TabIndex = 6;
      this.statusForm.Text = "statusStrip1";
      // 
      // statusReader
      // 
      this.statusReader.Name = "statusReader";
      this.statusReader.Size = new System.Drawing.Size(0, 17);
      // 
      // statusError
      // 
      this.statusError.Name = "statusError";
      this.statusError.Size = new System.Drawing.Size(0, 17);
      // 
      // ReadersGridView
      // 
      this.ReadersGridView.AllowUserToAddRows = false;
      this.ReadersGridView.AllowUserToDeleteRows = false;
      this.ReadersGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.ReadersGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Enable,
            this.ReadUID,
            this.ReadATR,
            this.Column2,
            this.Column4,
            this.Column3});
      this.ReadersGridView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ReadersGridView.Location = new System.Drawing.Point(0, 25);
      this.ReadersGridView.Name = "ReadersGridView";
      this.ReadersGridView.RowHeadersVisible = false;
      this.ReadersGridView.Size = new System.Drawing.Size(933, 171);
      this.ReadersGridView.TabIndex = 7;
      this.ReadersGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ReadersGridView_CellClick);
      this.ReadersGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ReadersGridView_CellContentClick);
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnSave,
            this.BtnStart,
            this.btnHide});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(933, 25);
      this.toolStrip1.TabIndex = 8;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // BtnSave
      // 
      this.BtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnSave.Image = ((System.Drawing.Image)(resources.GetObject("BtnSave.Image")));
      this.BtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnSave.Name = "BtnSave";
      this.BtnSave.Size = new System.Drawing.Size(94, 22);
      this.BtnSave.Text = "Ulozit nastavení";
      this.BtnSave.Click += new System.EventHandler(this.BtnSetup_Click);
      // 
      // BtnStart
      // 
      this.BtnStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnStart.Image = ((System.Drawing.Image)(resources.GetObject("BtnStart.Image")));
      this.BtnStart.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnStart.Name = "BtnStart";
      this.BtnStart.Size = new System.Drawing.Size(35, 22);
      this.BtnStart.Text = "Start";
      this.BtnStart.Click += new System.EventHandler(this.BtnStart_Click);
      // 
      // btnHide
      // 
      this.btnHide.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.btnHide.Image = ((System.Drawing.Image)(resources.GetObject("btnHide.Image")));
      this.btnHide.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnHide.Name = "btnHide";
      this.btnHide.Size = new System.Drawing.Size(53, 22);
      this.btnHide.Text = "Schovat";
      this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
      // 
      // notifyProgramIcon
      // 
      this.notifyProgramIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyProgramIcon.Icon")));
      this.notifyProgramIcon.Text = "OmnikeyToKbd";
      this.notifyProgramIcon.Visible = true;
      this.notifyProgramIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyProgramIcon_MouseClick);
      // 
      // checkBoxAutoHideForm
      // 
      this.checkBoxAutoHideForm.AutoSize = true;
      this.checkBoxAutoHideForm.Location = new System.Drawing.Point(593, 4);
      this.checkBoxAutoHideForm.Name = "checkBoxAutoHideForm";
      this.checkBoxAutoHideForm.Size = new System.Drawing.Size(169, 17);
      this.checkBoxAutoHideForm.TabIndex = 9;
      this.checkBoxAutoHideForm.Text = "Automaticky schovat po startu";
      this.checkBoxAutoHideForm.UseVisualStyleBackColor = true;
      this.checkBoxAutoHideForm.CheckedChanged += new System.EventHandler(this.checkBoxAutoHideForm_CheckedChanged);
      // 
      // HideTimer
      // 
      this.HideTimer.Interval = 250;
      this.HideTimer.Tick += new System.EventHandler(this.HideTimer_Tick);
      // 
      // checkBoxAutoRunForm
      // 
      this.checkBoxAutoRunForm.AutoSize = true;
      this.checkBoxAutoRunForm.Location = new System.Drawing.Point(407, 4);
      this.checkBoxAutoRunForm.Name = "checkBoxAutoRunForm";
      this.checkBoxAutoRunForm.Size = new System.Drawing.Size(161, 17);
      this.checkBoxAutoRunForm.TabIndex = 10;
      this.checkBoxAutoRunForm.Text = "Automaticky spustit po startu";
      this.checkBoxAutoRunForm.UseVisualStyleBackColor = true;
      this.checkBoxAutoRunForm.CheckedChanged += new System.EventHandler(this.checkBoxAutoRunForm_CheckedChanged);
      // 
      // Column1
      // 
      this.Column1.DataPropertyName = "Reader";
      this.Column1.HeaderText = "Ctecka";
      this.Column1.Name = "Column1";
      this.Column1.ReadOnly = true;
      this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      this.Column1.Width = 200;
      // 
      // Enable
      // 
      this.Enable.DataPropertyName = "Enable";
      this.Enable.HeaderText = "Scan";
      this.Enable.Name = "Enable";
      this.Enable.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.Enable.Width = 40;
      // 
      // ReadUID
      // 
      this.ReadUID.DataPropertyName = "ReadUID";
      this.ReadUID.HeaderText = "UID";
      this.ReadUID.Name = "ReadUID";
      this.ReadUID.Width = 40;
      // 
      // ReadATR
      // 
      this.ReadATR.DataPropertyName = "ReadATR";
      this.ReadATR.HeaderText = "ATR";
      this.ReadATR.Name = "ReadATR";
      this.ReadATR.Width = 40;
      // 
      // Column2
      // 
      this.Column2.DataPropertyName = "ReaderState";
      this.Column2.HeaderText = "Stav";
      this.Column2.Name = "Column2";
      this.Column2.ReadOnly = true;
      this.Column2.Width = 150;
      // 
      // Column4
      // 
      this.Column4.DataPropertyName = "WasRead";
      this.Column4.HeaderText = "Precteno";
      this.Column4.Name = "Column4";
      this.Column4.ReadOnly = true;
      this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      this.Column4.Width = 55;
      // 
      // Column3
      // 
      this.Column3.DataPropertyName = "IdCard";
      this.Column3.HeaderText = "Karta";
      this.Column3.Name = "Column3";
      this.Column3.ReadOnly = true;
      this.Column3.Width = 400;
      // 
      // Form1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(933, 218);
      this.Controls.Add(this.checkBoxAutoRunForm);
      this.Controls.Add(this.checkBoxAutoHideForm);
      this.Controls.Add(this.ReadersGridView);
      this.Controls.Add(this.toolStrip1);
      this.Controls.Add(this.statusForm);
      this.Name = "Form1";
      this.Text = "SmartCard to Kbd";
      this.statusForm.ResumeLayout(false);
      this.statusForm.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ReadersGridView)).EndInit();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    private System.Windows.Forms.Timer timerScan;
    private System.Windows.Forms.StatusStrip statusForm;
    private System.Windows.Forms.ToolStripStatusLabel statusReader;
    private System.Windows.Forms.DataGridView ReadersGridView;
    private System.Windows.Forms.ToolStripStatusLabel statusError;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton BtnSave;
    private System.Windows.Forms.ToolStripButton BtnStart;
    private System.Windows.Forms.NotifyIcon notifyProgramIcon;
    private System.Windows.Forms.ToolStripButton btnHide;
    private System.Windows.Forms.CheckBox checkBoxAutoHideForm;
    private System.Windows.Forms.Timer HideTimer;
    private System.Windows.Forms.CheckBox checkBoxAutoRunForm;
    private System.Windows.Forms.DataGridViewButtonColumn Column1;
    private System.Windows.Forms.DataGridViewCheckBoxColumn Enable;
    private System.Windows.Forms.DataGridViewCheckBoxColumn ReadUID;
    private System.Windows.Forms.DataGridViewCheckBoxColumn ReadATR;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
    private System.Windows.Forms.DataGridViewCheckBoxColumn Column4;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
  }
}
