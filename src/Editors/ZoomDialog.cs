/*
 * Lets the user pick a zoom factor, either from preset radio buttons whose Tag holds the factor or
 * as a custom percentage. Every radio button and the numeric box share one change handler, which
 * keeps _zoomLevel current. The constructor taking a zoom preselects a matching control. The OK
 * click checks _zoomLevel against Minimum and Maximum before letting the dialog close.
 */
namespace Cyotek.Windows.Forms.Editors
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;


    public partial class ZoomDialog : Dialog
    {
        private double _maximum;

        private double _minimum;

        private double _zoomLevel;

        /// <summary>
        /// Minimum and Maximum stay at zero here, so OK accepts only a zoom level of zero until
        /// both are set.
        /// </summary>
        public ZoomDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The bounds default to 0.1 and 10, which is 10% to 1000%.
        /// </summary>
        public ZoomDialog(double zoom)
            : this(zoom, 0.1, 10d)
        {
        }

        public ZoomDialog(double zoom, double minimum, double maximum)
            : this()
        {
            this._minimum = minimum;
            this._maximum = maximum;

            bool foundZoom = false;

            foreach (Control control in this.groupBox.Controls)
            {
                // Tags are invariant-culture factor strings such as "0.25", and the custom
                // button's "0" takes part too. The epsilon tolerance means only an exact value
                // selects a button.
                if (control is RadioButton radioButton && Math.Abs(Convert.ToDouble(radioButton.Tag, CultureInfo.InvariantCulture) - zoom) < double.Epsilon)
                {
                    foundZoom = true;
                    // Checking the button raises CheckedChanged, which sets _zoomLevel.
                    radioButton.Checked = true;
                    break;
                }
            }

            if (!foundZoom)
            {
                this.zoomCustomRadioButton.Checked = true;
                // For example, a zoom of 1.5 shows as 150. The box's ValueChanged then refreshes
                // _zoomLevel.
                this.zoomCustomNumericUpDown.Value = Convert.ToDecimal(zoom * 100d);
            }
        }

        public double Maximum
        {
            get { return this._maximum; }
            set { this._maximum = value; }
        }

        public double Minimum
        {
            get { return this._minimum; }
            set { this._minimum = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ZoomLevel
        {
            get { return this._zoomLevel; }
            set { this._zoomLevel = value; }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (this._zoomLevel < this._minimum || this._zoomLevel > this._maximum)
            {
                MessageWindow.Show("You must specify a zoom level between 10% and 1000%.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // None keeps the dialog open so the value can be corrected.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void Zoom_CheckedChanged(object sender, EventArgs e)
        {
            this.zoomCustomNumericUpDown.Enabled = this.zoomCustomRadioButton.Checked;

            if (!this.zoomCustomRadioButton.Checked)
            {
                // A preset's factor comes from the Tag of the control that raised the event.
                this._zoomLevel = Convert.ToDouble(((Control)sender).Tag, CultureInfo.InvariantCulture);
            }
            else
            {
                // For example, 150 becomes 1.5.
                this._zoomLevel = (double)(this.zoomCustomNumericUpDown.Value / 100M);
            }
        }

        private void Zoom_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking runs the same range check as pressing OK.
            this.okButton.PerformClick();
        }
    }
}
