/*
 * Reads and writes palette formats made of text lines. TextPaletteSerializer does the shared work.
 * Read checks the first line against Header and passes every other non-blank, trimmed line to
 * ReadLine, dropping null results. Write emits Header, then WriteHeader, then one WriteLine per
 * colour. The concrete formats supply only the header text and per-line parsing, reusing ReadRgb
 * for whitespace-separated RGB lines.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Cyotek.ColorPaletteEditor.Serialization
{
  /// <summary>A palette format of lines: a header, then one colour a line.</summary>
  public abstract class TextPaletteSerializer : ColorContainerSerializer
  {
    protected abstract string Header { get; }

    public override ColorCollection Read(Stream stream)
    {
      ColorCollection result = new ColorCollection();
      // Splitting on "\r\n" and "\n" accepts both line endings. The result always has at least one
      // element, so an empty stream gives a first line of "", which fails the header check.
      string[] lines = new StreamReader(stream).ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

      if (lines[0].Trim() != this.Header)
      {
        throw new InvalidDataException(TranslationProvider.TranslateFormat("InvalidPaletteFile", this.Name));
      }

      foreach (string line in lines.Skip(1).Where(l => l.Trim().Length != 0))
      {
        ColorEntry entry = this.ReadLine(line.Trim());

        if (entry != null)
        {
          result.Add(entry);
        }
      }

      return result;
    }

    public override void Write(Stream stream, ColorCollection colors)
    {
      StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));

      writer.WriteLine(this.Header);
      this.WriteHeader(writer, colors);

      foreach (ColorEntry color in colors)
      {
        writer.WriteLine(this.WriteLine(color));
      }

      // The writer is flushed rather than disposed, so buffered text reaches the stream and the
      // stream stays open for the caller.
      writer.Flush();
    }

    protected abstract ColorEntry ReadLine(string line);

    protected abstract string WriteLine(ColorEntry color);

    protected virtual void WriteHeader(TextWriter writer, ColorCollection colors)
    {
    }

    protected ColorEntry ReadRgb(string line)
    {
      // At most four parts are taken, so the fourth holds the rest of the line with its spaces.
      // For example, "255 128 0 Dark Orange" gives red 255, green 128, blue 0 and the name "Dark
      // Orange".
      string[] parts = line.Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);

      try
      {
        return new ColorEntry(Color.FromArgb(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture), int.Parse(parts[2], CultureInfo.InvariantCulture)), parts.Length > 3 ? parts[3] : null);
      }
      catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException || ex is OverflowException)
      {
        throw new InvalidDataException(TranslationProvider.TranslateFormat("InvalidPaletteLine", line), ex);
      }
    }
  }

  /// <summary>The program's own format: colours with alpha and names.</summary>
  public class CyopalSerializer : TextPaletteSerializer
  {
    public override string Name => "Cyotek Color Palette";

    public override string[] Extensions => new[] { "cyopal" };

    public override string[] PrimaryColorTypes => new[] { "Rgb", "Alpha" };

    public override FormatSupport FormatSupport => FormatSupport.Names;

    protected override string Header => "CYOPAL 1";

    protected override ColorEntry ReadLine(string line)
    {
      string[] parts = line.Split(new[] { ' ' }, 2);

      // The hex text after "#" holds all 32 ARGB bits, so "#FF0080C0" gives alpha 255, red 0,
      // green 128 and blue 192.
      if (!parts[0].StartsWith("#") || !int.TryParse(parts[0].Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int argb))
      {
        throw new InvalidDataException(TranslationProvider.TranslateFormat("InvalidPaletteLine", line));
      }

      return new ColorEntry(Color.FromArgb(argb), parts.Length > 1 ? parts[1] : null);
    }

    /// <summary>
    /// TrimEnd drops the trailing space left when the colour has no name.
    /// </summary>
    protected override string WriteLine(ColorEntry color) => ("#" + color.Color.ToArgb().ToString("X8") + " " + color.Name).TrimEnd();
  }

  /// <summary>GIMP palettes: RGB colours with names.</summary>
  public class GimpPaletteSerializer : TextPaletteSerializer
  {
    public override string Name => "GIMP Palette";

    public override string[] Extensions => new[] { "gpl" };

    public override FormatSupport FormatSupport => FormatSupport.Names;

    protected override string Header => "GIMP Palette";

    /// <summary>
    /// Comment lines and the Name: and Columns: lines yield null, which Read skips.
    /// </summary>
    protected override ColorEntry ReadLine(string line) => line.StartsWith("#") || line.StartsWith("Name:") || line.StartsWith("Columns:") ? null : this.ReadRgb(line);

    protected override void WriteHeader(TextWriter writer, ColorCollection colors) => writer.WriteLine("#");

    /// <summary>
    /// Each channel is right-aligned to three characters, with a tab before the name, so (5, 128,
    /// 255, "Blue") gives "  5 128 255\tBlue". TrimEnd removes the tab when there is no name.
    /// </summary>
    protected override string WriteLine(ColorEntry color) => string.Format("{0,3} {1,3} {2,3}\t{3}", color.Color.R, color.Color.G, color.Color.B, color.Name).TrimEnd();
  }

  /// <summary>JASC (Paint Shop Pro) palettes: 1 to 256 RGB colours, no names.</summary>
  public class JascPaletteSerializer : TextPaletteSerializer
  {
    public override string Name => "JASC Palette";

    public override string[] Extensions => new[] { "pal" };

    public override int Minimum => 1;

    public override int Maximum => 256;

    protected override string Header => "JASC-PAL";

    public override ColorCollection Read(Stream stream)
    {
      ColorCollection result = base.Read(stream);

      // Math.Min avoids an exception when fewer than two entries were read.
      result.RemoveRange(0, Math.Min(2, result.Count)); // version and count lines

      return result;
    }

    /// <summary>
    /// The version and count lines contain no space, so they come back as empty-colour placeholders
    /// that Read strips. Any other line without a space also becomes an empty colour.
    /// </summary>
    protected override ColorEntry ReadLine(string line) => line.IndexOf(' ') == -1 ? new ColorEntry(Color.Empty) : this.ReadRgb(line);

    protected override void WriteHeader(TextWriter writer, ColorCollection colors)
    {
      writer.WriteLine("0100");
      writer.WriteLine(colors.Count);
    }

    protected override string WriteLine(ColorEntry color) => string.Format("{0} {1} {2}", color.Color.R, color.Color.G, color.Color.B);
  }
}
