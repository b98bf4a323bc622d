/*
 * Prints a palette as a table of four equal columns: a filled swatch, then its hex, RGB and name
 * text. PrintSettings holds the fonts, colours and sizes. SwatchPrinter wires a PrintDocument:
 * BeginPrint resets the swatch index, PrintPage draws from that index on and asks for another page
 * while swatches remain, and QueryPageSettings turns landscape pages for preview. The index is
 * shared across the pages of one run, so pages come out in order from BeginPrint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Cyotek;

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

    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares the same Font objects.
    /// </summary>
    public PrintSettings Clone() => (PrintSettings)this.MemberwiseClone();
  }

  /// <summary>Prints a palette: its title, then each swatch with its values, over as many pages as needed.</summary>
  public class SwatchPrinter
  {
    public const string PresetCategory = "PrintSettings";

    public string Title { get; set; }

    public ColorPalette ColorPalette { get; set; }

    /// <summary>The document, handed out with a plain controller: Mono's preview keeps any preview controller left on it by a former preview.</summary>
    public PrintDocument Document
    {
      get
      {
        // Each read replaces the controller, so a caller that wants its own controller has to set
        // it after reading this property.
        _document.PrintController = new StandardPrintController();

        return _document;
      }
    }

    public PrintSettings Settings { get; set; } = new PrintSettings();

    private readonly PrintDocument _document = new PrintDocument();

    /// <summary>
    /// The next swatch to print, carried from one PrintPage call to the next within a run.
    /// </summary>
    private int _index;

    public SwatchPrinter()
    {
      // Resetting here lets the same document be printed or previewed again from the first swatch.
      _document.BeginPrint += (sender, e) => _index = 0;
      _document.PrintPage += this.PrintPage;
      _document.QueryPageSettings += (sender, e) =>
      {
        // Mono's preview sizes its pages by the paper alone: give it the paper turned for landscape
        if (e.PageSettings.Landscape && _document.PrintController?.IsPreview == true)
        {
          PaperSize paper = e.PageSettings.PaperSize;

          // Cloned so that the change applies to this page only, not to the document's default
          // settings.
          e.PageSettings = (PageSettings)e.PageSettings.Clone();
          e.PageSettings.Landscape = false;
          // PaperSize is in hundredths of an inch; swapping width and height turns 827 × 1169, for
          // example, into 1169 × 827.
          e.PageSettings.PaperSize = new PaperSize(paper.PaperName, paper.Height, paper.Width);
        }
      };
    }

    /// <summary>Draws the title, the column headers and as many swatches as the page holds, from where the last page stopped.</summary>
    private void PrintPage(object sender, PrintPageEventArgs e)
    {
      PrintSettings settings = this.Settings;
      Graphics g = e.Graphics;
      Rectangle bounds = e.MarginBounds;
      int padding = settings.Padding;
      // Four equal columns across the margins: swatch, hex, RGB and name.
      int swatchWidth = bounds.Width / 4;
      float y = bounds.Top;
      string[] headers = { "Color", "Hex", "RGB", "Name" };

      using (Brush textBrush = new SolidBrush(settings.TextColor))
      using (Pen borderPen = new Pen(settings.BorderColor))
      using (Pen innerPen = new Pen(settings.InnerBorderColor))
      {
        // The printer's own title comes first, then the settings' title, then a translated
        // "Untitled"; the title and headers repeat on every page.
        DrawText(g, this.Title ?? settings.Title ?? TranslationProvider.Translate("Untitled"), settings.TitleFont, textBrush, bounds.Left, y);
        y += settings.TitleFont.GetHeight(g) + padding * 2;

        for (int i = 0; i < headers.Length; i++)
        {
          // Header text is inset by the padding except over the swatch column, in line with the
          // value text below.
          DrawText(g, TranslationProvider.Translate(headers[i]), settings.HeaderFont, textBrush, bounds.Left + i * swatchWidth + (i == 0 ? 0 : padding), y);
        }

        y += settings.HeaderFont.GetHeight(g) + padding;

        // A row is as tall as the swatch height or the body font, whichever is greater.
        float rowHeight = Math.Max(settings.SwatchHeight, settings.BodyFont.GetHeight(g));
        // With no palette, the page has only the title and headers, and no further page is
        // requested.
        int count = this.ColorPalette?.Count ?? 0;
        int first = _index;

        // The first row of each page is drawn even when it does not fit, so a row taller than the
        // page cannot stall printing on the same swatch.
        while (_index < count && (_index == first || y + rowHeight <= bounds.Bottom))
        {
          ColorEntry entry = this.ColorPalette[_index];
          Rectangle swatch = new Rectangle(bounds.Left, (int)y, swatchWidth, (int)rowHeight);
          string[] values = { ColorFormatter.Format(entry, "Hex"), ColorFormatter.Format(entry, "Rgb"), ColorFormatter.Format(entry, "Name") };

          using (Brush brush = new SolidBrush(entry.Color))
          {
            g.FillRectangle(brush, swatch);
          }

          // An outline inset by one unit in the inner colour sets the fill apart from the outer
          // border.
          g.DrawRectangle(innerPen, swatch.X + 1, swatch.Y + 1, swatch.Width - 2, swatch.Height - 2);
          g.DrawRectangle(borderPen, swatch);

          for (int i = 0; i < values.Length; i++)
          {
            // Each value is centred vertically within its row.
            DrawText(g, values[i], settings.BodyFont, textBrush, bounds.Left + (i + 1) * swatchWidth + padding, y + (rowHeight - settings.BodyFont.GetHeight(g)) / 2);
          }

          y += rowHeight + padding;
          _index++;
        }

        e.HasMorePages = _index < count;
      }
    }

    /// <summary>Text as a shape: Mono's printer output places strings drawn with DrawString at another scale than shapes.</summary>
    private static void DrawText(Graphics g, string text, Font font, Brush brush, float x, float y)
    {
      using (GraphicsPath path = new GraphicsPath())
      {
        // Printing graphics default to hundredths of an inch, so points are scaled by 100/72: a 9
        // pt body font becomes 12.5 units.
        path.AddString(text, font.FontFamily, (int)font.Style, font.SizeInPoints * 100 / 72, new PointF(x, y), StringFormat.GenericDefault);
        g.FillPath(brush, path);
      }
    }
  }
}
