/*
 * Three ways to write the palette. Save reuses the current file name; Save As picks a new name and
 * format and makes them the document's; Save Copy As writes a file and leaves the document
 * unchanged. Save As passes its format through the palette's PendingSerializer, which
 * ColorPalette.Save prefers and commits after a write; Save Copy As writes through its chosen
 * serializer itself.
 */
using System.IO;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.Client;
using Cyotek.ColorPaletteEditor.Serialization;

namespace Cyotek.ColorPaletteEditor.ApplicationServices.Commands
{
  public class SavePaletteCommand : FileCommand
  {
    public SavePaletteCommand()
      : base("&Save")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      if (Form.FileName == null)
      {
        // With no file name yet, Save acts as Save As, run through the command manager with the
        // same source and arguments.
        ServiceManager.Current.CommandManager[typeof(SavePaletteAsCommand)].Execute(source, args);
      }
      else
      {
        // The save task is discarded, so this returns before the save ends and its result is never
        // checked.
        _ = Form.SaveFileAsAsync(Form.FileName);
      }
    }
  }

  /// <summary>Saves the palette under a new name, in the format of that name's extension or of the chosen filter.</summary>
  public class SavePaletteAsCommand : FileCommand
  {
    public SavePaletteAsCommand()
      : base("Save &as...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      string fileName = this.GetFileName(args, new SaveFileDialog());
      ColorPalette palette = ServiceManager.Current.GetService<IPaletteEditorApplication>().Palette;

      if (fileName != null)
      {
        // The format comes from the file's extension or the chosen filter among the writable
        // formats, falling back to the current one; it stays only pending until a save succeeds.
        palette.PendingSerializer = SerializationManager.GetSerializer(fileName, SerializationManager.WritableProviders, this.FilterIndex) ?? palette.Serializer;

        // Result blocks until the save finishes. A failed save clears the pending format, so a
        // later Save does not use it.
        if (!Form.SaveFileAsAsync(fileName).Result)
        {
          palette.PendingSerializer = null;
        }
      }
    }
  }

  /// <summary>Writes the palette to a file, leaving the document as it was.</summary>
  public class SaveCopyAsCommand : FileCommand
  {
    public SaveCopyAsCommand()
      : base("Save &copy as...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      string fileName = this.GetFileName(args, new SaveFileDialog());
      ColorPalette palette = ServiceManager.Current.GetService<IPaletteEditorApplication>().Palette;

      if (fileName != null)
      {
        // The format is chosen as in Save As but kept locally, so the document's serializer, file
        // name and dirty flag stay as they were.
        ColorContainerSerializer serializer = SerializationManager.GetSerializer(fileName, SerializationManager.WritableProviders, this.FilterIndex) ?? palette.Serializer;

        // The file is written only if the validator accepts going from the current format to the
        // chosen one for these colours.
        if (PaletteValidator.ValidateContainers(serializer, palette.Serializer, palette.Palette))
        {
          using (Stream stream = File.Create(fileName))
          {
            serializer.Write(stream, palette.Palette);
          }
        }
      }
    }
  }
}
