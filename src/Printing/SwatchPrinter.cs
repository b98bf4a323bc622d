using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Cyotek.ColorPaletteEditor
{
  [Serializable]
  public class PrintSettings
  {
    public string Title { get; set; }

    public Font TitleFont { get; set; } = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold);

    public Font HeaderFont { get; set; } = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);

    public Font BodyFont { get; set; } = new Font(FontFamily.GenericSansSerif, 9);

    public Color TextColor { get; set; } = Color.Black;

    public Color BorderColor { get; set; } = Color.Black;

    public Color InnerBorderColor { get; set; } = Color.White;

    public int SwatchHeight { get; set; } = 24;

    public int Padding { get; set; } = 4;

    public PrintSettings Clone() => (PrintSettings)this.MemberwiseClone();
  }

  /// <summary>Prints a palette: its title, then each swatch with its values, over as many pages as needed.</summary>
  public class SwatchPrinter
  {
    public const string PresetCategory = "PrintSettings";

    public string Title { get; set; }

    public ColorPalette ColorPalette { get; set; }

    public PrintDocument Document { get; } = new PrintDocument();

    public PrintSettings Settings { get; set; } = new PrintSettings();
  }
}
