/*
 * The settings that palette commands and views read, exposed read-only, along with GridMode, which
 * chooses how the swatch grid gets its column count.
 */
namespace Cyotek.ColorPaletteEditor
{
  public enum GridMode
  {
    /// <summary>As many columns as fit the view's width.</summary>
    Automatic,

    /// <summary>GridColumns columns.</summary>
    FixedColumns
  }

  public interface IPaletteEditorSettings
  {
    GridMode GridMode { get; }

    int SwatchWidth { get; }

    int SwatchHeight { get; }

    int GridColumns { get; }

    string ToolTipFormat { get; }

    bool EnableAlphaEditing { get; }

    int LightnessIncrement { get; }

    int SaturationIncrement { get; }

    bool AutomaticCopy { get; }

    string[] CopyColorFormats { get; }

    bool UndoEnabled { get; }

    int UndoStepsLimit { get; }
  }
}
