namespace Cyotek.ColorPaletteEditor.Client
{
  partial class PrintPreviewForm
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
      this.toolStrip = new Cyotek.Windows.Forms.ToolStrip();
      this.refreshButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.pageLabel = new System.Windows.Forms.ToolStripLabel();
      this.previousPageButton = new System.Windows.Forms.ToolStripButton();
      this.pageNumberTextBox = new System.Windows.Forms.ToolStripTextBox();
      this.pageNumberLabel = new System.Windows.Forms.ToolStripLabel();
      this.nextPageButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.zoomOptions = new System.Windows.Forms.ToolStripComboBox();
      this.zoomLabel = new System.Windows.Forms.ToolStripLabel();
      this.printControl = new System.Windows.Forms.PrintPreviewControl();
      this.printOptions = new Cyotek.Windows.Forms.PrintOptions();
      this.splitContainer = new System.Windows.Forms.SplitContainer();
      this.toolStrip.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
      this.splitContainer.Panel1.SuspendLayout();
      this.splitContainer.Panel2.SuspendLayout();
      this.splitContainer.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStrip
      // 
      this.toolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshButton,
            this.toolStripSeparator1,
            this.pageLabel,
            this.previousPageButton,
            this.pageNumberTextBox,
            this.pageNumberLabel,
            this.nextPageButton,
            this.toolStripSeparator2,
            this.zoomOptions,
            this.zoomLabel});
      this.toolStrip.Location = new System.Drawing.Point(0, 615);
      this.toolStrip.Name = "toolStrip";
      this.toolStrip.Size = new System.Drawing.Size(423, 25);
      this.toolStrip.TabIndex = 1;
      // 
      // refreshButton
      // 
      this.refreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.refreshButton.Image = Properties.Resources.FindStock;
      this.refreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.refreshButton.Name = "refreshButton";
      this.refreshButton.Size = new System.Drawing.Size(23, 22);
      this.refreshButton.Text = "Refresh";
      this.refreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // pageLabel
      // 
      this.pageLabel.Name = "pageLabel";
      this.pageLabel.Size = new System.Drawing.Size(36, 22);
      this.pageLabel.Text = "Page";
      // 
      // previousPageButton
      // 
      this.previousPageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.previousPageButton.Image = Properties.Resources.FileViewerSettingsStock;
      this.previousPageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.previousPageButton.Name = "previousPageButton";
      this.previousPageButton.Size = new System.Drawing.Size(23, 22);
      this.previousPageButton.Text = "Previous Page";
      this.previousPageButton.Click += new System.EventHandler(this.PreviousPageButton_Click);
      // 
      // pageNumberTextBox
      // 
      this.pageNumberTextBox.AutoSize = false;
      this.pageNumberTextBox.Name = "pageNumberTextBox";
      this.pageNumberTextBox.Size = new System.Drawing.Size(40, 25);
      this.pageNumberTextBox.Leave += new System.EventHandler(this.PageNumberTextBox_Leave);
      this.pageNumberTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PageNumberTextBox_KeyDown);
      this.pageNumberTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PageNumberTextBox_KeyPress);
      // 
      // pageNumberLabel
      // 
      this.pageNumberLabel.Name = "pageNumberLabel";
      this.pageNumberLabel.Size = new System.Drawing.Size(27, 22);
      this.pageNumberLabel.Text = "of {0}";
      // 
      // nextPageButton
      // 
      this.nextPageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.nextPageButton.Image = Properties.Resources.Cyotek;
      this.nextPageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.nextPageButton.Name = "nextPageButton";
      this.nextPageButton.Size = new System.Drawing.Size(23, 22);
      this.nextPageButton.Text = "Next Page";
      this.nextPageButton.Click += new System.EventHandler(this.NextPageButton_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      // 
      // zoomOptions
      // 
      this.zoomOptions.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.zoomOptions.AutoSize = false;
      this.zoomOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.zoomOptions.Name = "zoomOptions";
      this.zoomOptions.Size = new System.Drawing.Size(80, 23);
      this.zoomOptions.SelectedIndexChanged += new System.EventHandler(this.ZoomOptions_SelectedIndexChanged);
      // 
      // zoomLabel
      // 
      this.zoomLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.zoomLabel.Name = "zoomLabel";
      this.zoomLabel.Size = new System.Drawing.Size(37, 22);
      this.zoomLabel.Text = "Zoom:";
      // 
      // printControl
      // 
      this.printControl.AutoZoom = false;
      this.printControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.printControl.Location = new System.Drawing.Point(0, 0);
      this.printControl.Name = "printControl";
      this.printControl.Size = new System.Drawing.Size(423, 615);
      this.printControl.TabIndex = 0;
      // 
      // printOptions
      // 
      this.printOptions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.printOptions.Location = new System.Drawing.Point(0, 0);
      this.printOptions.Name = "printOptions";
      this.printOptions.Size = new System.Drawing.Size(348, 640);
      this.printOptions.TabIndex = 0;
      this.printOptions.OrientationChanged += new System.EventHandler(this.OptionsOnChange);
      this.printOptions.PageMarginsChanged += new System.EventHandler(this.OptionsOnChange);
      this.printOptions.PaperSizeChanged += new System.EventHandler(this.OptionsOnChange);
      this.printOptions.Print += new System.ComponentModel.CancelEventHandler(this.Options_Print);
      this.printOptions.PrinterChanged += new System.EventHandler(this.OptionsOnChange);
      this.printOptions.PrinterSettingsChanged += new System.EventHandler(this.OptionsOnChange);
      // 
      // splitContainer
      // 
      this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainer.IsSplitterFixed = true;
      this.splitContainer.Location = new System.Drawing.Point(12, 12);
      this.splitContainer.Name = "splitContainer";
      // 
      // splitContainer.Panel1
      // 
      this.splitContainer.Panel1.Controls.Add(this.printOptions);
      // 
      // splitContainer.Panel2
      // 
      this.splitContainer.Panel2.Controls.Add(this.printControl);
      this.splitContainer.Panel2.Controls.Add(this.toolStrip);
      this.splitContainer.Size = new System.Drawing.Size(775, 640);
      this.splitContainer.SplitterDistance = 348;
      this.splitContainer.TabIndex = 0;
      // 
      // PrintPreviewForm
      // 
      this.AutoSaveLayout = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(799, 664);
      this.Controls.Add(this.splitContainer);
      this.HelpTopic = "printpreview";
      this.MinimizeBox = false;
      this.Name = "PrintPreviewForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Print Preview";
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      this.splitContainer.Panel1.ResumeLayout(false);
      this.splitContainer.Panel2.ResumeLayout(false);
      this.splitContainer.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
      this.splitContainer.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private Cyotek.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.PrintPreviewControl printControl;
    private System.Windows.Forms.ToolStripLabel pageLabel;
    private System.Windows.Forms.ToolStripButton previousPageButton;
    private System.Windows.Forms.ToolStripTextBox pageNumberTextBox;
    private System.Windows.Forms.ToolStripLabel pageNumberLabel;
    private System.Windows.Forms.ToolStripButton nextPageButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripComboBox zoomOptions;
    private System.Windows.Forms.ToolStripLabel zoomLabel;
    private System.Windows.Forms.ToolStripButton refreshButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private Cyotek.Windows.Forms.PrintOptions printOptions;
    private System.Windows.Forms.SplitContainer splitContainer;
  }
}
