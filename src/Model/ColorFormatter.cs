/*
 * Turns a swatch into text for copying and tooltips: Format produces one named format, and
 * FormatToolTip fills a template with several.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Cyotek.ColorPaletteEditor
{
  /// <summary>Writes a colour as text in the copy formats and tooltip fields.</summary>
  public static class ColorFormatter
  {
    public static string Format(ColorEntry entry, string format)
    {
      Color c = entry.Color;
      // Hue in whole degrees, saturation and lightness in whole percent, and alpha as 0..1 with up
      // to two decimals, so 128 gives "0.5" and 255 gives "1".
      int h = (int)Math.Round(c.GetHue());
      int s = (int)Math.Round(c.GetSaturation() * 100);
      int l = (int)Math.Round(c.GetBrightness() * 100);
      string a = (c.A / 255.0).ToString("0.##", CultureInfo.InvariantCulture);

      // Format names are trimmed and case-insensitive. "hls" is an alias of "hsl", and "hex" or
      // any unknown name gives #RRGGBB.
      switch (format.Trim().ToLowerInvariant())
      {
        case "rgb":
          return $"rgb({c.R}, {c.G}, {c.B})";
        case "rgba":
          return $"rgba({c.R}, {c.G}, {c.B}, {a})";
        case "hsl":
        case "hls":
          return $"hsl({h}, {s}%, {l}%)";
        case "hsla":
          return $"hsla({h}, {s}%, {l}%, {a})";
        case "name":
          // Falls back from the swatch name to a web colour name to the hex value, so this case
          // never returns null.
          return entry.Name ?? WebName(c) ?? entry.ToString("#");
        case "devicename":
          return entry.Name;
        case "webname":
          return WebName(c);
        default:
          return entry.ToString("#");
      }
    }

    public static string FormatToolTip(ColorEntry entry, int index, string format)
    {
      string result = format.Replace(@"\n", Environment.NewLine).Replace("{index}", index.ToString(CultureInfo.InvariantCulture));

      foreach (string field in new[] { "hex", "rgba", "rgb", "hsla", "hls", "devicename", "webname" })
      {
        // Every field is computed even when the template lacks it; a null result, such as
        // devicename for an unnamed swatch, removes the field from the text.
        result = result.Replace("{" + field + "}", Format(entry, field));
      }

      return result;
    }

    /// <summary>
    /// Looks for an opaque, non-system KnownColor with the same ARGB value, so (255, 0, 0) gives
    /// "Red"; with no match the result is null.
    /// </summary>
    private static string WebName(Color color) => Enum.GetValues(typeof(KnownColor)).Cast<KnownColor>().Select(Color.FromKnownColor).Where(k => !k.IsSystemColor && k.A == 255 && k.ToArgb() == color.ToArgb()).Select(k => k.Name).FirstOrDefault();
  }
}
