/*
 * A tool view that holds a working colour, set through four 0..255 channel boxes and a name box,
 * with a preview panel filled in that colour. Whenever the application's selected colour changes,
 * the view loads that swatch into the boxes, and each channel change rebuilds Color from all four
 * boxes. Commands read Color and ColorName to add swatches or to sync the selected one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyotek.ApplicationServices;

namespace Cyotek.ColorPaletteEditor.ApplicationServices.Views
{
  /// <summary>The tool view: a working colour that follows the selection, edited by its channels and name.</summary>
  public class EditColorView : ApplicationView
  {
    /// <summary>
    /// Red, green, blue and alpha in that order, matching the labels and the Red to Alpha
    /// properties.
    /// </summary>
    private readonly NumericUpDown[] _channels = new NumericUpDown[4];

    private readonly TextBox _nameTextBox = new TextBox { Dock = DockStyle.Fill };

    private readonly Panel _preview = new Panel { Dock = DockStyle.Fill, Height = 48, BorderStyle = BorderStyle.FixedSingle };

    /// <summary>
    /// Set while ShowColor fills the boxes, so that each box's ValueChanged does not rebuild Color
    /// from a mix of old and new channels.
    /// </summary>
    private bool _loading;

    public EditColorView()
    {
      TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
      string[] labels = { "Red:", "Green:", "Blue:", "Alpha:" };

      this.Name = "EditColor";
      this.Text = TranslationProvider.Translate("Edit color");

      layout.Controls.Add(_preview);
      layout.SetColumnSpan(_preview, 2);

      for (int i = 0; i < _channels.Length; i++)
      {
        // Minimum stays at the default 0, so each box covers one byte.
        _channels[i] = new NumericUpDown { Maximum = 255, Dock = DockStyle.Fill };
        _channels[i].ValueChanged += (sender, e) => this.OnColorEdited();
        layout.Controls.Add(new Label { Text = TranslationProvider.Translate(labels[i]), AutoSize = true, Anchor = AnchorStyles.Left });
        layout.Controls.Add(_channels[i]);
      }

      layout.Controls.Add(new Label { Text = TranslationProvider.Translate("Name:"), AutoSize = true, Anchor = AnchorStyles.Left });
      layout.Controls.Add(_nameTextBox);
      this.Controls.Add(layout);

      // The handler casts sender, so the event has to be raised with the application object as
      // sender.
      ServiceManager.Current.GetService<IPaletteEditorApplication>().SelectedColorChanged += (sender, e) => this.ShowColor(((IPaletteEditorApplication)sender).SelectedColor);

      // Applies the alpha setting at construction as well as on each reload.
      this.OnSettingsReloaded();
    }

    public override ViewerType ViewType => ViewerType.Tool;

    /// <summary>The working colour.</summary>
    public Color Color { get; private set; }

    public string ColorName
    {
      get => _nameTextBox.Text;
      set => _nameTextBox.Text = value;
    }

    public NumericUpDown Red => _channels[0];

    public NumericUpDown Green => _channels[1];

    public NumericUpDown Blue => _channels[2];

    public NumericUpDown Alpha => _channels[3];

    protected override void OnSettingsReloaded() => this.Alpha.Enabled = ((IPaletteEditorSettings)ServiceManager.Current.Settings).EnableAlphaEditing;

    private void ShowColor(ColorEntry entry)
    {
      // With no selection, the boxes show opaque black (alpha 255) and an empty name.
      Color color = entry?.Color ?? Color.Black;

      _loading = true;
      this.Red.Value = color.R;
      this.Green.Value = color.G;
      this.Blue.Value = color.B;
      this.Alpha.Value = color.A;
      this.ColorName = entry?.Name;
      _loading = false;

      // One rebuild once all four values are in place.
      this.OnColorEdited();
    }

    private void OnColorEdited()
    {
      if (!_loading)
      {
        // Name edits do not come through here; ColorName reads the text box directly.
        this.Color = Color.FromArgb((int)this.Alpha.Value, (int)this.Red.Value, (int)this.Green.Value, (int)this.Blue.Value);
        _preview.BackColor = this.Color;
      }
    }
  }
}
