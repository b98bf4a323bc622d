/*
 * Tracks the selected swatch and builds the editing commands on it: adding, editing, duplicating
 * and syncing swatches, copying the selected colour as text, and jumping to a swatch by number.
 * Swatches reads the selection from the application service on every access, so its answers follow
 * the current palette. InsertAfterSelection and SetSelected make each change through
 * ColorPalette.Update or SetColor, one undo step each.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices.Views;
using Cyotek.Windows.Forms;

namespace Cyotek.ColorPaletteEditor.ApplicationServices.Commands
{
  /// <summary>The selected swatch and the edits made around it.</summary>
  internal static class Swatches
  {
    /// <summary>
    /// Resolved from the service manager on every use, not cached.
    /// </summary>
    private static IPaletteEditorApplication App => ServiceManager.Current.GetService<IPaletteEditorApplication>();

    /// <summary>The selected swatch's index, or -1.</summary>
    public static int Index => App.SelectedColorIndex < App.Palette.Count ? App.SelectedColorIndex : -1;

    /// <summary>
    /// Index turns a stale selection past the end, such as after the palette shrank, into -1, so
    /// this gives null instead of indexing out of range.
    /// </summary>
    public static ColorEntry Selected => Index != -1 ? App.Palette[Index] : null;

    /// <summary>Inserts swatches after the selection (or at the end) and selects the first of them.</summary>
    public static void InsertAfterSelection(IEnumerable<ColorEntry> entries)
    {
      ColorPalette palette = App.Palette;
      // With swatch 3 of 10 selected, the entries go in at index 4; with nothing selected, they
      // are appended at index 10.
      int index = Index != -1 ? Index + 1 : palette.Count;

      // Passing index as movedIndex makes Update raise MovedColor with the position of the first
      // inserted swatch.
      palette.Update(palette.Palette.Take(index).Concat(entries).Concat(palette.Palette.Skip(index)), index);
    }

    /// <summary>Replaces the selected swatch, unless nothing is selected or nothing changes.</summary>
    public static void SetSelected(Func<ColorEntry, ColorEntry> change)
    {
      ColorEntry entry = Selected;
      // The change function may return null to mean "leave it", as EditSwatchCommand does when its
      // dialog is cancelled.
      ColorEntry result = entry != null ? change(entry) : null;

      // Equality is by ARGB value and name, so a change that yields an equal swatch adds no undo
      // step.
      if (result != null && (result.Color.ToArgb() != entry.Color.ToArgb() || result.Name != entry.Name))
      {
        App.Palette.SetColor(Index, result);
      }
    }

    /// <summary>Reads "#RRGGBB name" lines, skipping those that are not colours.</summary>
    public static List<ColorEntry> Parse(string text)
    {
      List<ColorEntry> result = new List<ColorEntry>();

      // Splitting on both CR and LF, and dropping empty entries, handles CRLF and LF text alike.
      foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
      {
        // Only the first space splits, so a name keeps its inner spaces: "#FF8000 Burnt orange"
        // gives the name "Burnt orange".
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);

        // Only a # followed by exactly six hex digits is a colour; every other line is dropped.
        if (parts[0].Length == 7 && parts[0][0] == '#' && int.TryParse(parts[0].Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int rgb))
        {
          // The parsed int has alpha 0, so the colour is rebuilt opaque: 0xFF8000 becomes (255,
          // 255, 128, 0).
          result.Add(new ColorEntry(Color.FromArgb(255, Color.FromArgb(rgb)), parts.Length > 1 ? parts[1] : null));
        }
      }

      return result;
    }
  }

  public class AddSwatchCommand : PaletteCommand
  {
    public AddSwatchCommand()
      : base("&Add swatch")
    {
    }

    /// <summary>
    /// The new swatch takes the Edit color view's colour, alpha included, and is placed after the
    /// selection.
    /// </summary>
    public override void Execute(CommandSource source, params object[] args) => Swatches.InsertAfterSelection(new[] { new ColorEntry(EditColorView.Color, NameOf(EditColorView)) });

    /// <summary>
    /// An empty name box gives null, so the swatch has no name rather than an empty one.
    /// </summary>
    internal static string NameOf(EditColorView view) => string.IsNullOrEmpty(view.ColorName) ? null : view.ColorName;
  }

  /// <summary>Edits the selected swatch's colour in a colour dialog, or sets it to the colour given (a Color or "#RRGGBB").</summary>
  public class EditSwatchCommand : PaletteCommand
  {
    public EditSwatchCommand()
      : base("&Edit swatch...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      // SetSelected runs the lambda only when a swatch is selected, so with nothing selected no
      // dialog appears.
      Swatches.SetSelected(entry =>
      {
        // An argument that is a Color is used as it is; any other argument is read as text by
        // ColorTranslator.FromHtml.
        Color? color = args.Length != 0 ? args[0] as Color? ?? ColorTranslator.FromHtml(args[0].ToString()) : (Color?)null;

        if (color == null)
        {
          using (ColorDialog dialog = new ColorDialog { Color = entry.Color, FullOpen = true })
          {
            // The dialog opens on the swatch's colour; a cancel leaves color null, and SetSelected
            // then changes nothing.
            color = dialog.ShowDialog(Form) == DialogResult.OK ? dialog.Color : (Color?)null;
          }
        }

        return color != null ? new ColorEntry(color.Value, entry.Name) : null;
      });
    }
  }

  public class DuplicateSwatchCommand : PaletteCommand
  {
    public DuplicateSwatchCommand()
      : base("D&uplicate swatch")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      if (Swatches.Selected != null)
      {
        // The copy goes right after the original, keeps its name, and becomes the moved swatch.
        Swatches.InsertAfterSelection(new[] { new ColorEntry(Swatches.Selected.Color, Swatches.Selected.Name) });
      }
    }
  }

  /// <summary>Writes the Edit color view's colour and name into the selected swatch.</summary>
  public class SyncColorCommand : PaletteCommand
  {
    public SyncColorCommand()
      : base("S&ync color")
    {
    }

    /// <summary>
    /// With nothing selected, nothing is written; an unchanged colour and name add no undo step.
    /// </summary>
    public override void Execute(CommandSource source, params object[] args) => Swatches.SetSelected(entry => new ColorEntry(EditColorView.Color, AddSwatchCommand.NameOf(EditColorView)));
  }

  /// <summary>Copies the selected colour as text, in the format given or the first of CopyColorFormats.</summary>
  public class CopyColorCommand : PaletteCommand, IListCommand
  {
    public CopyColorCommand()
      : base("Copy c&olor")
    {
    }

    /// <summary>
    /// The configured formats, in settings order; the first one is the default below.
    /// </summary>
    public IEnumerable<string> Items => Settings.CopyColorFormats;

    public override void Execute(CommandSource source, params object[] args)
    {
      ColorEntry entry = Swatches.Selected;
      // With no argument, the first configured format is used, or "Hex" when none is configured.
      string format = args.Length != 0 ? args[0].ToString() : this.Items.FirstOrDefault() ?? "Hex";
      string text = entry != null ? ColorFormatter.Format(entry, format) : null;

      // Formats that give null or empty text, such as "devicename" for an unnamed swatch, leave
      // the clipboard as it was.
      if (!string.IsNullOrEmpty(text))
      {
        Clipboard.SetText(text);
      }
    }
  }

  /// <summary>Selects the swatch of a number (from 1).</summary>
  public class GoToCommand : PaletteCommand
  {
    public GoToCommand()
      : base("&Go to...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      // The prefill is the selection's number counted from 1, or "0" when nothing is selected.
      string text = Ask.Text(args, "Go to", "Swatch number:", (Swatches.Index + 1).ToString(CultureInfo.InvariantCulture));

      if (text != null)
      {
        // Valid numbers run from 1 to the count, and the view gets the index counted from 0, so 5
        // selects the swatch at index 4.
        if (int.TryParse(text, out int number) && number >= 1 && number <= App.Palette.Count)
        {
          PaletteView.SelectSwatch(number - 1);
        }
        else
        {
          MessageWindow.Show(TranslationProvider.TranslateFormat("Swatch number must be between 1 and {0}.", App.Palette.Count), TranslationProvider.Translate("Go to"), MessageBoxIcon.Warning);
        }
      }
    }
  }
}
