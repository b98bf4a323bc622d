namespace Cyotek.Windows.Forms.Editors
{
    partial class ZoomDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.zoomCustomRadioButton = new System.Windows.Forms.RadioButton();
            this.zoomCustomNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.zoom200RadioButton = new System.Windows.Forms.RadioButton();
            this.zoom100RadioButton = new System.Windows.Forms.RadioButton();
            this.zoom50RadioButton = new System.Windows.Forms.RadioButton();
            this.zoom25RadioButton = new System.Windows.Forms.RadioButton();
            this.zoom800RadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomCustomNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.zoomCustomRadioButton);
            this.groupBox.Controls.Add(this.zoomCustomNumericUpDown);
            this.groupBox.Controls.Add(this.zoom200RadioButton);
            this.groupBox.Controls.Add(this.zoom100RadioButton);
            this.groupBox.Controls.Add(this.zoom50RadioButton);
            this.groupBox.Controls.Add(this.zoom25RadioButton);
            this.groupBox.Controls.Add(this.zoom800RadioButton);
            this.groupBox.Location = new System.Drawing.Point(12, 12);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(150, 200);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Zoom";
            // 
            // zoomCustomRadioButton
            // 
            this.zoomCustomRadioButton.AutoSize = true;
            this.zoomCustomRadioButton.Location = new System.Drawing.Point(6, 134);
            this.zoomCustomRadioButton.Name = "zoomCustomRadioButton";
            this.zoomCustomRadioButton.Size = new System.Drawing.Size(63, 17);
            this.zoomCustomRadioButton.TabIndex = 5;
            this.zoomCustomRadioButton.TabStop = true;
            this.zoomCustomRadioButton.Tag = "0";
            this.zoomCustomRadioButton.Text = "Custom";
            this.zoomCustomRadioButton.UseVisualStyleBackColor = true;
            this.zoomCustomRadioButton.MouseDoubleClick += this.Zoom_MouseDoubleClick;
            this.zoomCustomRadioButton.CheckedChanged += new System.EventHandler(this.Zoom_CheckedChanged);
            // 
            // zoomCustomNumericUpDown
            // 
            this.zoomCustomNumericUpDown.Enabled = false;
            this.zoomCustomNumericUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.zoomCustomNumericUpDown.Location = new System.Drawing.Point(17, 157);
            this.zoomCustomNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.zoomCustomNumericUpDown.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.zoomCustomNumericUpDown.Name = "zoomCustomNumericUpDown";
            this.zoomCustomNumericUpDown.Size = new System.Drawing.Size(78, 20);
            this.zoomCustomNumericUpDown.TabIndex = 6;
            this.zoomCustomNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.zoomCustomNumericUpDown.ValueChanged += new System.EventHandler(this.Zoom_CheckedChanged);
            // 
            // zoom200RadioButton
            // 
            this.zoom200RadioButton.AutoSize = true;
            this.zoom200RadioButton.Location = new System.Drawing.Point(6, 111);
            this.zoom200RadioButton.Name = "zoom200RadioButton";
            this.zoom200RadioButton.Size = new System.Drawing.Size(51, 17);
            this.zoom200RadioButton.TabIndex = 4;
            this.zoom200RadioButton.TabStop = true;
            this.zoom200RadioButton.Tag = "2";
            this.zoom200RadioButton.Text = "200%";
            this.zoom200RadioButton.UseVisualStyleBackColor = true;
            this.zoom200RadioButton.MouseDoubleClick += this.Zoom_MouseDoubleClick;
            this.zoom200RadioButton.CheckedChanged += new System.EventHandler(this.Zoom_CheckedChanged);
            // 
            // zoom100RadioButton
            // 
            this.zoom100RadioButton.AutoSize = true;
            this.zoom100RadioButton.Location = new System.Drawing.Point(6, 88);
            this.zoom100RadioButton.Name = "zoom100RadioButton";
            this.zoom100RadioButton.Size = new System.Drawing.Size(51, 17);
            this.zoom100RadioButton.TabIndex = 3;
            this.zoom100RadioButton.TabStop = true;
            this.zoom100RadioButton.Tag = "1";
            this.zoom100RadioButton.Text = "100%";
            this.zoom100RadioButton.UseVisualStyleBackColor = true;
            this.zoom100RadioButton.MouseDoubleClick += this.Zoom_MouseDoubleClick;
            this.zoom100RadioButton.CheckedChanged += new System.EventHandler(this.Zoom_CheckedChanged);
            // 
            // zoom50RadioButton
            // 
            this.zoom50RadioButton.AutoSize = true;
            this.zoom50RadioButton.Location = new System.Drawing.Point(6, 65);
            this.zoom50RadioButton.Name = "zoom50RadioButton";
            this.zoom50RadioButton.Size = new System.Drawing.Size(51, 17);
            this.zoom50RadioButton.TabIndex = 2;
            this.zoom50RadioButton.TabStop = true;
            this.zoom50RadioButton.Tag = "0.5";
            this.zoom50RadioButton.Text = "50%";
            this.zoom50RadioButton.UseVisualStyleBackColor = true;
            this.zoom50RadioButton.MouseDoubleClick += this.Zoom_MouseDoubleClick;
            this.zoom50RadioButton.CheckedChanged += new System.EventHandler(this.Zoom_CheckedChanged);
            // 
            // zoom25RadioButton
            // 
            this.zoom25RadioButton.AutoSize = true;
            this.zoom25RadioButton.Location = new System.Drawing.Point(6, 42);
            this.zoom25RadioButton.Name = "zoom25RadioButton";
            this.zoom25RadioButton.Size = new System.Drawing.Size(45, 17);
            this.zoom25RadioButton.TabIndex = 1;
            this.zoom25RadioButton.TabStop = true;
            this.zoom25RadioButton.Tag = "0.25";
            this.zoom25RadioButton.Text = "25%";
            this.zoom25RadioButton.UseVisualStyleBackColor = true;
            this.zoom25RadioButton.MouseDoubleClick += this.Zoom_MouseDoubleClick;
            this.zoom25RadioButton.CheckedChanged += new System.EventHandler(this.Zoom_CheckedChanged);
            // 
            // zoom800RadioButton
            // 
            this.zoom800RadioButton.AutoSize = true;
            this.zoom800RadioButton.Location = new System.Drawing.Point(6, 19);
            this.zoom800RadioButton.Name = "zoom800RadioButton";
            this.zoom800RadioButton.Size = new System.Drawing.Size(45, 17);
            this.zoom800RadioButton.TabIndex = 0;
            this.zoom800RadioButton.TabStop = true;
            this.zoom800RadioButton.Tag = "8";
            this.zoom800RadioButton.Text = "800%";
            this.zoom800RadioButton.UseVisualStyleBackColor = true;
            this.zoom800RadioButton.MouseDoubleClick += this.Zoom_MouseDoubleClick;
            this.zoom800RadioButton.CheckedChanged += new System.EventHandler(this.Zoom_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(168, 12);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += this.OkButton_Click;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(168, 41);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ZoomDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(255, 224);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.groupBox);
            this.Name = "ZoomDialog";
            this.Text = "Zoom";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomCustomNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.RadioButton zoomCustomRadioButton;
        private System.Windows.Forms.NumericUpDown zoomCustomNumericUpDown;
        private System.Windows.Forms.RadioButton zoom200RadioButton;
        private System.Windows.Forms.RadioButton zoom100RadioButton;
        private System.Windows.Forms.RadioButton zoom50RadioButton;
        private System.Windows.Forms.RadioButton zoom25RadioButton;
        private System.Windows.Forms.RadioButton zoom800RadioButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
