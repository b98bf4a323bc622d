/*
 * Declares what the commands and views need from the main window, and holds the editor's settings
 * with their defaults.
 */
using System;
using Cyotek.ApplicationServices;

namespace Cyotek.ColorPaletteEditor.ApplicationServices
{
  /// <summary>The main window as the commands and views see it: the palette, the selection and its undo history.</summary>
  public interface IPaletteEditorApplication : IActionProcessor
  {
    event EventHandler SelectedColorChanged;

    event EventHandler SelectedColorIndexChanged;

    ColorPalette Palette { get; set; }

    ColorEntry SelectedColor { get; set; }

    int SelectedColorIndex { get; set; }

    UndoManager UndoManager { get; }
  }

  public class PaletteEditorAppSettings : ApplicationSettings, IPaletteEditorSettings
  {
    public GridMode GridMode { get; set; }

    public int SwatchWidth { get; set; } = 24;

    public int SwatchHeight { get; set; } = 24;

    public int GridColumns { get; set; } = 16;

    /// <summary>
    /// A verbatim string: \n stays a backslash and an n, which FormatToolTip turns into a line
    /// break, and FormatToolTip also fills the braced fields.
    /// </summary>
    public string ToolTipFormat { get; set; } = @"{index}: {hex}\n{rgb}";

    public bool EnableAlphaEditing { get; set; }

    /// <summary>
    /// Whole percentages: 5 moves HSL lightness, or saturation below, by 0.05 per command.
    /// </summary>
    public int LightnessIncrement { get; set; } = 5;

    public int SaturationIncrement { get; set; } = 5;

    public bool AutomaticCopy { get; set; }

    /// <summary>
    /// The first entry is the format Copy color uses when it has no argument.
    /// </summary>
    public string[] CopyColorFormats { get; set; } = { "Hex", "Rgb", "Rgba", "Hsl", "Hsla", "Name" };

    public bool UndoEnabled { get; set; } = true;

    public int UndoStepsLimit { get; set; } = 100;
  }
}
