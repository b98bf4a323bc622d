/*
 * Commands that change the open palette as a whole or its selected swatch: colour adjustments,
 * resizing, reordering, removing duplicates, and comparing with a palette file. Every change goes
 * through ColorPalette.Update, directly, through Swatches.SetSelected or through
 * ReorderPaletteCommand.Move, so each run is one undoable step and no list is edited in place. The
 * colour adjustments share AdjustColorCommand.Execute and differ only in Adjust; the HSL ones read
 * their step from settings as a whole percentage. Resize and Reorder ask through Ask, which takes
 * the answer from the command's first argument when there is one; Compare likewise takes a file
 * name from it before falling back to an open-file dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ColorPaletteEditor.Serialization;
using Cyotek.Windows.Forms;

namespace Cyotek.ColorPaletteEditor.ApplicationServices.Commands
{
  /// <summary>Changes the selected swatch's colour, keeping its name.</summary>
  public abstract class AdjustColorCommand : PaletteCommand
  {
    protected AdjustColorCommand(string text)
      : base(text)
    {
    }

    /// <summary>
    /// SetSelected calls this only when a swatch is selected, and writes nothing when the result
    /// equals the old colour and name; for example, lightening white, already at lightness 1,
    /// leaves the palette and the undo history alone.
    /// </summary>
    public override void Execute(CommandSource source, params object[] args) => Swatches.SetSelected(entry => new ColorEntry(this.Adjust(entry.Color), entry.Name));

    /// <summary>
    /// Returns the new colour only; Execute keeps the swatch's name.
    /// </summary>
    protected abstract Color Adjust(Color color);

    /// <summary>The colour with its HSL lightness and saturation moved by the given fractions, clamped to 0..1.</summary>
    protected static Color Hsl(Color color, double lightness, double saturation)
    {
      // GetBrightness and GetSaturation give HSL lightness and saturation in 0..1 and GetHue gives
      // degrees, so hue is scaled to 0..1 below; alpha passes through unchanged.
      double l = Math.Min(Math.Max(color.GetBrightness() + lightness, 0), 1);
      double s = Math.Min(Math.Max(color.GetSaturation() + saturation, 0), 1);
      double h = color.GetHue() / 360;
      // HSL to RGB: q and p are the top and bottom of the channel range; pure red lightened by
      // 0.05 gives l = 0.55, s = 1, q = 1, p = 0.1.
      double q = l < 0.5 ? l * (1 + s) : l + s - l * s;
      double p = 2 * l - q;

      // Red, green and blue sample the hue a third of a turn apart; the red example becomes (255,
      // 26, 26), as 25.5 rounds to the even 26.
      return Color.FromArgb(color.A, Channel(p, q, h + 1 / 3.0), Channel(p, q, h), Channel(p, q, h - 1 / 3.0));
    }

    private static int Channel(double p, double q, double t)
    {
      // The offsets of plus or minus a third can leave t just outside 0..1, and one wrap brings it
      // back.
      t = t < 0 ? t + 1 : t > 1 ? t - 1 : t;

      // Piecewise ramp: it rises from p to q over the first sixth, stays at q up to a half, falls
      // back to p by two thirds, then stays at p; the result is scaled to 0..255 and rounded.
      return (int)Math.Round(255 * (t < 1 / 6.0 ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2 / 3.0 ? p + (q - p) * (2 / 3.0 - t) * 6 : p));
    }
  }

  public class InvertSwatchCommand : AdjustColorCommand
  {
    public InvertSwatchCommand()
      : base("&Invert")
    {
    }

    /// <summary>
    /// Each RGB channel is mirrored in 0..255, so (255, 128, 0) becomes (0, 127, 255); alpha is
    /// kept.
    /// </summary>
    protected override Color Adjust(Color color) => Color.FromArgb(color.A, 255 - color.R, 255 - color.G, 255 - color.B);
  }

  public class LightenColorCommand : AdjustColorCommand
  {
    public LightenColorCommand()
      : base("&Lighten")
    {
    }

    /// <summary>
    /// The setting is a whole percentage: the default of 5 raises lightness by 0.05.
    /// </summary>
    protected override Color Adjust(Color color) => Hsl(color, Settings.LightnessIncrement / 100.0, 0);
  }

  public class DarkenColorCommand : AdjustColorCommand
  {
    public DarkenColorCommand()
      : base("&Darken")
    {
    }

    /// <summary>
    /// Lightness stops at 0, so black comes back unchanged and SetSelected adds no undo step.
    /// </summary>
    protected override Color Adjust(Color color) => Hsl(color, -Settings.LightnessIncrement / 100.0, 0);
  }

  public class SaturateColorCommand : AdjustColorCommand
  {
    public SaturateColorCommand()
      : base("&Saturate")
    {
    }

    /// <summary>
    /// A grey has hue 0, so saturating (128, 128, 128) by 0.05 gives (134, 122, 122), a tint
    /// towards red.
    /// </summary>
    protected override Color Adjust(Color color) => Hsl(color, 0, Settings.SaturationIncrement / 100.0);
  }

  public class DesaturateColorCommand : AdjustColorCommand
  {
    public DesaturateColorCommand()
      : base("D&esaturate")
    {
    }

    /// <summary>
    /// Saturation stops at 0, which gives the grey of the same lightness.
    /// </summary>
    protected override Color Adjust(Color color) => Hsl(color, 0, -Settings.SaturationIncrement / 100.0);
  }

  /// <summary>Sets the number of colours: truncates, or pads with black.</summary>
  public class ResizePaletteCommand : PaletteCommand
  {
    public ResizePaletteCommand()
      : base("Re&size palette...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      ColorPalette palette = App.Palette;
      // The current count is prefilled; null means the dialog was cancelled or the argument was
      // null.
      string text = Ask.Text(args, "Resize palette", "Number of colors:", palette.Count.ToString());

      if (text == null)
      {
        return;
      }

      // Text that is not a whole number, and counts below 1, are refused, so this never empties
      // the palette.
      if (!int.TryParse(text, out int count) || count < 1)
      {
        MessageWindow.Show(TranslationProvider.Translate("The palette needs at least one color."), TranslationProvider.Translate("Resize palette"), MessageBoxIcon.Warning);
      }
      else if (count != palette.Count)
      {
        // Take keeps the first count swatches, and the padding is the new count minus the old,
        // floored at 0: from 16 to 20 this keeps 16 and adds 4 black swatches, and from 16 to 10
        // it keeps 10 and adds none. An unchanged count adds no undo step.
        palette.Update(palette.Palette.Take(count).Concat(Enumerable.Range(0, Math.Max(count - palette.Count, 0)).Select(i => new ColorEntry(Color.Black))));
      }
    }
  }

  /// <summary>Sorts the palette by hue, saturation, lightness or name; the selection follows its swatch.</summary>
  public class ReorderPaletteCommand : PaletteCommand
  {
    public ReorderPaletteCommand()
      : base("Re&order palette...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      // The keys are case-insensitive, so an argument of "hue" matches. Each key maps a swatch to
      // its sort value, and a missing name sorts as empty text.
      Dictionary<string, Func<ColorEntry, IComparable>> keys = new Dictionary<string, Func<ColorEntry, IComparable>>(StringComparer.OrdinalIgnoreCase)
      {
        ["Hue"] = c => c.Color.GetHue(),
        ["Saturation"] = c => c.Color.GetSaturation(),
        ["Lightness"] = c => c.Color.GetBrightness(),
        ["Name"] = c => c.Name ?? string.Empty
      };
      // An argument that names no key, or a cancelled dialog, leaves the palette unchanged.
      string key = Ask.Choose(args, "Reorder palette", "Sort by:", keys.Keys);

      if (key != null && keys.ContainsKey(key))
      {
        // OrderBy is stable, so swatches with equal keys keep their current order; greys, for
        // example, all have hue 0.
        Move(App.Palette.Palette.OrderBy(keys[key]).ToList());
      }
    }

    /// <summary>Puts the swatches in a new order, the selection following its swatch.</summary>
    internal static void Move(List<ColorEntry> colors) => App.Palette.Update(colors, Swatches.Selected != null ? colors.IndexOf(Swatches.Selected) : -1);
  }

  public class ReversePaletteCommand : PaletteCommand
  {
    public ReversePaletteCommand()
      : base("Re&verse palette")
    {
    }

    /// <summary>
    /// AsEnumerable selects LINQ's Reverse, which yields a new sequence. List&lt;T&gt;.Reverse
    /// would reverse the current list in place, and that list is the one the undo step keeps as its
    /// before state.
    /// </summary>
    public override void Execute(CommandSource source, params object[] args) => ReorderPaletteCommand.Move(App.Palette.Palette.AsEnumerable().Reverse().ToList());
  }

  /// <summary>Removes the later swatches of a colour already in the palette, and says how many went.</summary>
  public class RemoveDuplicateColorsCommand : PaletteCommand
  {
    public RemoveDuplicateColorsCommand()
      : base("Remove duplicate c&olors")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      ColorPalette palette = App.Palette;
      // GroupBy keeps the groups in the order each colour first appears, so the first swatch of
      // each ARGB value stays where it was and later ones go, names included; colours that differ
      // only in alpha count as different.
      List<ColorEntry> colors = palette.Palette.GroupBy(c => c.Color.ToArgb()).Select(g => g.First()).ToList();
      int removed = palette.Count - colors.Count;

      // When nothing was removed, the palette is not touched and no undo step is added, but the
      // zero count is still reported.
      if (removed != 0)
      {
        ColorEntry selected = Swatches.Selected;

        // The selected swatch may be a removed duplicate, so the selection is looked up by colour
        // value and lands on the kept swatch of the same colour.
        palette.Update(colors, selected != null ? colors.FindIndex(c => c.Color.ToArgb() == selected.Color.ToArgb()) : -1);
      }

      MessageWindow.Show(TranslationProvider.TranslateFormat("{0} duplicate color(s) removed.", removed), TranslationProvider.Translate("Remove duplicate colors"), MessageBoxIcon.Information);
    }
  }

  /// <summary>Shows how the palette differs from a palette file.</summary>
  public class ComparePalettesCommand : PaletteCommand
  {
    public ComparePalettesCommand()
      : base("&Compare palettes...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      // A first argument supplies the file name. Otherwise the first name from the open dialog is
      // taken; a cancel gives null, other stays null and nothing is shown.
      string fileName = args.Length != 0 ? args[0]?.ToString() : FileAsk.Open(SerializationManager.DefaultOpenFilter, false)?[0];
      string caption = TranslationProvider.Translate("Compare palettes");
      ColorPalette other = null;

      // OpenPalette fills other. A failure is reported with the file name on the first line.
      if (fileName != null && !PaletteOpener.OpenPalette(fileName, out other))
      {
        MessageWindow.Show(fileName + "\n" + TranslationProvider.Translate("The file is not a palette of a known format."), caption, MessageBoxIcon.Error);
      }
      else if (other != null)
      {
        MessageWindow.Show(Compare(App.Palette.Palette, other.Palette), caption, MessageBoxIcon.Information);
      }
    }

    private static string Compare(ColorCollection palette, ColorCollection other)
    {
      List<string> lines = new List<string> { TranslationProvider.TranslateFormat("This palette: {0} colors; the file: {1} colors.", palette.Count, other.Count) };
      // Each colour of a is checked against every colour of b by ARGB value, a nested scan of
      // a.Count times b.Count, and the ones not found are listed as distinct hex strings. Hex
      // leaves out alpha, so colours that differ only in alpha show the same text.
      Func<ColorCollection, ColorCollection, string> onlyIn = (a, b) => string.Join(", ", a.Where(c => b.All(d => d.Color.ToArgb() != c.Color.ToArgb())).Select(c => c.ToString("#")).Distinct());
      string only = onlyIn(palette, other);
      string onlyOther = onlyIn(other, palette);

      if (only.Length != 0)
      {
        lines.Add(TranslationProvider.Translate("Only in this palette: ") + only);
      }

      if (onlyOther.Length != 0)
      {
        lines.Add(TranslationProvider.Translate("Only in the file: ") + onlyOther);
      }

      // Positions are compared only up to the shorter palette and reported from 1: a first swatch
      // that differs gives "Position 1: ...". A longer palette's extra swatches show only in the
      // lists above, and only if the other palette lacks their colour.
      for (int i = 0; i < Math.Min(palette.Count, other.Count); i++)
      {
        if (palette[i].Color.ToArgb() != other[i].Color.ToArgb())
        {
          lines.Add(TranslationProvider.TranslateFormat("Position {0}: {1} / {2}", i + 1, palette[i].ToString("#"), other[i].ToString("#")));
        }
      }

      return string.Join("\n", lines);
    }
  }
}
