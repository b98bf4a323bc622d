/*
 * File-menu commands that make, import, export, convert and describe palettes. Each Execute takes
 * its inputs from args when they are given and otherwise asks the user. New palette and New
 * palette from image both end in NewPaletteCommand.Create, and Templates writes into the user
 * folder that New palette searches. FileAsk shows the file and folder dialogs and returns null on
 * cancel, and each command using it then stops without a message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.ResourceManager;
using Cyotek.ColorPaletteEditor.Serialization;
using Cyotek.Windows.Forms;

namespace Cyotek.ColorPaletteEditor.ApplicationServices.Commands
{
  /// <summary>A new untitled palette made from a template: those shipped with the program, then the user's own.</summary>
  public class NewPaletteCommand : PaletteCommand
  {
    public NewPaletteCommand()
      : base("&New palette...")
    {
    }

    internal static string UserTemplatePath => Path.Combine(ResourceManager.UserPath, "Templates");

    public override void Execute(CommandSource source, params object[] args)
    {
      // The application folder is listed first and the user folder last. Where(Directory.Exists)
      // drops a missing folder before GetFiles, which would throw on it.
      string[] files = new[] { Path.Combine(ResourceManager.ApplicationPath, "Templates"), UserTemplatePath }.Where(Directory.Exists).SelectMany(p => Directory.GetFiles(p, "*.cyopal")).ToArray();
      string name = Ask.Choose(args, "New palette", "Template:", files.Select(Path.GetFileNameWithoutExtension).Distinct());
      // LastOrDefault makes the user's file win a shared name: with Web in both folders, the
      // user's Web.cyopal is opened. A name that matches no file gives null, and nothing happens.
      string fileName = files.LastOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);

      // Only the template's colour list is used; the opened ColorPalette object itself never
      // becomes the document.
      if (fileName != null && PaletteOpener.OpenPalette(fileName, out ColorPalette template) && template != null)
      {
        Create(template.Palette);
      }
    }

    /// <summary>Replaces the document (asking to save it first) with a new untitled palette of the given colours.</summary>
    internal static void Create(IEnumerable<ColorEntry> colors)
    {
      Form.NewFile(() =>
      {
        // Returning before App.Palette is set keeps the current document when the user cancels the
        // prompt to save it.
        if (!Form.ConfirmCloseFile())
        {
          return false;
        }

        ColorPalette palette = new ColorPalette();

        palette.Update(colors);
        // Reset after Update so that filling in the starting colours doesn't count as an unsaved
        // change.
        palette.IsDirty = false;
        palette.UndoManager.Enabled = Settings.UndoEnabled;
        palette.UndoManager.Capacity = Settings.UndoStepsLimit;
        App.Palette = palette;

        return true;
      });
    }
  }

  /// <summary>Import appends the colours of a palette file to the palette; Export writes a copy of it (Save copy as).</summary>
  public class ImportExportCommand : PaletteCommand
  {
    public ImportExportCommand()
      : base("&Import/Export...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      string action = Ask.Choose(args, "Import/Export", "Action:", new[] { "Import", "Export" });
      // Everything after the first argument belongs to the chosen action: Export passes it on to
      // Save copy as, and Import reads a file name from its first element.
      object[] rest = args.Skip(1).ToArray();

      if (action == "Export")
      {
        ServiceManager.Current.CommandManager[typeof(SaveCopyAsCommand)].Execute(source, rest);
      }
      else if (action == "Import")
      {
        // A file name given in rest skips the dialog. From the dialog only the first selected file
        // is used, and cancelling gives null.
        string fileName = rest.Length != 0 ? (string)rest[0] : FileAsk.Open(SerializationManager.DefaultOpenFilter, false)?[0];

        ColorPalette other = null;

        // With a null name neither branch runs, since other stays null; a file that fails to open
        // shows the NotAPalette error instead.
        if (fileName != null && !PaletteOpener.OpenPalette(fileName, out other))
        {
          MessageWindow.Show(TranslationProvider.TranslateFormat("NotAPalette", fileName), TranslationProvider.Translate("Import/Export"), MessageBoxIcon.Error);
        }
        else if (other != null)
        {
          // Update gets the current colours followed by the file's, with nothing removed here: 16
          // present and 8 imported give a 24-entry sequence even if some repeat.
          App.Palette.Update(App.Palette.Palette.Concat(other.Palette));
        }
      }
    }
  }

  /// <summary>Saves the palette as a template of the user's, which New palette lists from then on.</summary>
  public class TemplatesCommand : PaletteCommand
  {
    public TemplatesCommand()
      : base("&Templates...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      string name = Ask.Text(args, "Templates", "Save the palette as the template:");

      // A null name makes ?. give null, and null >= 0 is false, so it passes on to the blank
      // check, which skips it.
      if (name?.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
      {
        MessageWindow.Show(TranslationProvider.TranslateFormat("InvalidTemplateName", name), TranslationProvider.Translate("Templates"), MessageBoxIcon.Error);
      }
      else if (!string.IsNullOrWhiteSpace(name))
      {
        Directory.CreateDirectory(NewPaletteCommand.UserTemplatePath);

        using (Stream stream = File.Create(Path.Combine(NewPaletteCommand.UserTemplatePath, name + ".cyopal")))
        {
          // Templates are always written as .cyopal, the only extension New palette searches for.
          new CyopalSerializer().Write(stream, App.Palette.Palette);
        }
      }
    }
  }

  /// <summary>Converts palette files to one format (args: files, format name or extension, folder).</summary>
  public class BatchProcessCommand : PaletteCommand
  {
    public BatchProcessCommand()
      : base("&Batch process...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      // When given, args[0] must be the array of paths; otherwise a multi-select dialog is shown,
      // and cancelling leaves files null.
      string[] files = args.Length != 0 ? (string[])args[0] : FileAsk.Open(SerializationManager.DefaultOpenFilter, true);
      string format = files == null ? null : Ask.Choose(args.Skip(1).ToArray(), "Batch process", "Convert to:", SerializationManager.WritableProviders.Select(s => s.Name));
      // A provider matches by exact name or by one of its extensions, ignoring case and a leading
      // dot, so ".PAL" finds a provider listing "pal". No match leaves target null.
      ColorContainerSerializer target = SerializationManager.WritableProviders.FirstOrDefault(s => s.Name == format || s.Extensions.Contains(format?.TrimStart('.'), StringComparer.OrdinalIgnoreCase));
      // A folder in args[2] is taken as is. Otherwise the folder dialog opens only when a target
      // was found, so with fewer arguments a missing format ends the command with folder null.
      string folder = args.Length > 2 ? (string)args[2] : target == null ? null : FileAsk.Folder();
      List<string> failed = new List<string>();

      if (folder != null)
      {
        foreach (string fileName in files)
        {
          // GetSerializer picks the reader per file. A null reader is turned into an
          // InvalidDataException below, so that file counts as failed and the loop goes on.
          ColorContainerSerializer reader = SerializationManager.GetSerializer(fileName, SerializationManager.ReadableProviders);

          try
          {
            ColorCollection colors;

            using (Stream stream = File.OpenRead(fileName))
            {
              colors = reader?.Read(stream) ?? throw new InvalidDataException();
            }

            // The output keeps the input's base name with the target's first extension, so inputs
            // a.x and a.y in one run both write the same file, and the later one replaces the
            // earlier.
            using (Stream stream = File.Create(Path.Combine(folder, Path.GetFileNameWithoutExtension(fileName) + "." + target.Extensions[0])))
            {
              target.Write(stream, colors);
            }
          }
          catch (Exception ex) when (ex is InvalidDataException || ex is IOException || ex is UnauthorizedAccessException)
          {
            failed.Add(fileName);
          }
        }

        // The count is the files that did not fail: 5 files with 2 failures report 3 and list the
        // two paths one per line, with the warning icon instead of the information one.
        MessageWindow.Show(TranslationProvider.TranslateFormat(failed.Count == 0 ? "BatchProcessDone" : "BatchProcessFailed", files.Length - failed.Count, string.Join("\n", failed)), TranslationProvider.Translate("Batch process"), failed.Count == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
      }
    }
  }

  /// <summary>A new untitled palette of an image's distinct colours, the most frequent first, up to 256.</summary>
  public class NewPaletteFromImageCommand : PaletteCommand
  {
    public NewPaletteFromImageCommand()
      : base("New palette from &image...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      string fileName = args.Length != 0 ? (string)args[0] : FileAsk.Open("Images|*.png;*.bmp;*.gif;*.jpg;*.jpeg;*.tif;*.tiff|All files|*.*", false)?[0];
      Dictionary<int, int> counts = new Dictionary<int, int>();

      try
      {
        using (Bitmap bitmap = new Bitmap(fileName))
        {
          for (int y = 0; y < bitmap.Height; y++)
          {
            for (int x = 0; x < bitmap.Width; x++)
            {
              int argb = bitmap.GetPixel(x, y).ToArgb();

              // TryGetValue leaves count at 0 for a colour not yet seen, so its first pixel stores
              // 1. Alpha is part of the key, so one RGB at two opacities counts as two colours.
              counts.TryGetValue(argb, out int count);
              counts[argb] = count + 1;
            }
          }
        }
      }
      catch (Exception ex) when (ex is ArgumentException || ex is IOException || ex is OutOfMemoryException)
      {
        if (fileName != null)
        {
          MessageWindow.Show(TranslationProvider.TranslateFormat("NotAnImage", fileName), TranslationProvider.Translate("New palette from image"), MessageBoxIcon.Error);
        }

        return;
      }

      // Colours are ranked by pixel count, most used first, and only the first 256 are kept, so an
      // image of 300 colours loses its 44 least used.
      NewPaletteCommand.Create(counts.OrderByDescending(p => p.Value).Take(256).Select(p => new ColorEntry(Color.FromArgb(p.Key))));
    }
  }

  /// <summary>Offers a file of unknown format to the maker, so that its format can be supported.</summary>
  public class SubmitFileFormatCommand : PaletteCommand
  {
    public SubmitFileFormatCommand()
      : base("&Submit file format...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      string fileName = args.Length != 0 ? (string)args[0] : FileAsk.Open("All files|*.*", false)?[0];

      if (fileName != null && MessageWindow.Confirm(TranslationProvider.TranslateFormat("SubmitFileFormatMessage", Path.GetFileName(fileName)), TranslationProvider.Translate("Submit file format")))
      {
        FileFormatSubmission.Submit(fileName, string.Format("{0} {1}: please support the format of {2}", System.Windows.Forms.Application.ProductName, System.Windows.Forms.Application.ProductVersion, Path.GetFileName(fileName)));
      }
    }
  }

  /// <summary>A window listing every palette format and what it can do.</summary>
  public class ViewFormatsCommand : PaletteCommand
  {
    public ViewFormatsCommand()
      : base("View &formats")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      System.Windows.Forms.Form window = new System.Windows.Forms.Form { Text = TranslationProvider.Translate("Formats"), ClientSize = new Size(640, 200), ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent };
      ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

      foreach (string column in new[] { "Name", "Extensions", "Reads", "Writes", "Minimum", "Maximum", "Names" })
      {
        list.Columns.Add(TranslationProvider.Translate(column), column == "Name" ? 180 : 70);
      }

      foreach (ColorContainerSerializer serializer in SerializationManager.All)
      {
        list.Items.Add(new ListViewItem(new[] { serializer.Name, string.Join(", ", serializer.Extensions), YesNo(serializer.PersistenceOptions & PersistenceOptions.CanRead), YesNo(serializer.PersistenceOptions & PersistenceOptions.CanWrite), serializer.Minimum.ToString(), serializer.Maximum == int.MaxValue ? "-" : serializer.Maximum.ToString(), YesNo(serializer.FormatSupport & FormatSupport.Names) }));
      }

      window.Controls.Add(list);
      window.Show(Form);
    }

    /// <summary>
    /// The argument is the options masked by one flag, so it is non-zero only when that flag is
    /// set: CanRead &amp; CanRead gives Yes, and a cleared flag gives No.
    /// </summary>
    private static string YesNo(Enum flag) => TranslationProvider.Translate(Convert.ToInt32(flag) != 0 ? "Yes" : "No");
  }

  /// <summary>The file dialogs of the commands above.</summary>
  internal static class FileAsk
  {
    public static string[] Open(string filter, bool multiple)
    {
      using (OpenFileDialog dialog = new OpenFileDialog { Filter = filter, Multiselect = multiple })
      {
        // FileNames holds a single entry when Multiselect is false, which is why callers index
        // [0]; cancelling returns null instead.
        return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames : null;
      }
    }

    public static string Folder()
    {
      using (FolderBrowserDialog dialog = new FolderBrowserDialog())
      {
        return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
      }
    }
  }
}
