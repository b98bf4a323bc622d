/*
 * Tests the File menu: new palettes from templates, opening images and unknown files, import and
 * export, batch conversion, the list of formats and plugin loading. They run commands through the
 * command manager on the fixture's thread and then check the palette, the form's file name, files
 * on disk and message texts. Reset clears the dirty flag before the new-file command runs and
 * again after the palette is filled, so each test starts from an unmodified document. Colors
 * compares colours as ARGB integers, so names do not affect the asserts.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ApplicationServices.Windows.Forms.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices.Commands;
using Microsoft.CSharp;
using Xunit;

namespace Cyotek.ColorPaletteEditor.Tests
{
  [Collection("Program")]
  public class FileMenuTests
  {
    private readonly ProgramFixture _program;

    public FileMenuTests(ProgramFixture program)
    {
      _program = program;
    }

    [Fact]
    public void NewPalette_OffersShippedTemplateAndOneSavedByTemplates_AskingToSaveFirst()
    {
      // The Basic template is copied from the test output folder into a cyopal\Templates folder
      // under the application's startup path, and it is deleted again in finally.
      string shipped = Path.Combine(Application.StartupPath, "cyopal", "Templates", "Basic.cyopal");

      Directory.CreateDirectory(Path.GetDirectoryName(shipped));
      File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cyopal", "Templates", "Basic.cyopal"), shipped, true);

      try
      {
        this.Reset(Color.Red, Color.Lime, Color.Blue);
        // This saves the current three colours as a template named "Mine".
        this.Execute<TemplatesCommand>("Mine");

        this.Execute<NewPaletteCommand>("Basic");
        // The Basic template has five colours.
        Assert.Equal(5, _program.Form.Palette.Count);

        this.Execute<NewPaletteCommand>("Mine");
        Assert.Equal(new[] { Color.Red.ToArgb(), Color.Lime.ToArgb(), Color.Blue.ToArgb() }, this.Colors());
        // A palette made from a template is a new, unsaved document, so it has no file name.
        Assert.Null(_program.Form.FileName);

        _program.Run(() => _program.Form.IsDirty = true);
        // With unsaved changes, the command shows one prompt. Cancel stops it, and the three
        // colours stay.
        Assert.Single(_program.Answer(DialogResult.Cancel, () => this.Execute<NewPaletteCommand>("Basic")));
        Assert.Equal(3, _program.Form.Palette.Count);
      }
      finally
      {
        File.Delete(shipped);
      }
    }

    [Fact]
    public void OpenImage_GivesPaletteOfItsColoursMostFrequentFirst()
    {
      string fileName = Path.Combine(_program.Folder, "image.png");

      using (Bitmap bitmap = new Bitmap(4, 4))
      {
        for (int i = 0; i < 16; i++)
        {
          // The counts by index: 0 to 2 are blue (3 pixels), 3 to 7 are lime (5) and 8 to 15 are
          // red (8). Most frequent first gives red, lime, blue.
          bitmap.SetPixel(i % 4, i / 4, i < 3 ? Color.Blue : i < 8 ? Color.Lime : Color.Red);
        }

        bitmap.Save(fileName, ImageFormat.Png);
      }

      this.Reset(Color.Black);
      // Wait blocks inside Run until the asynchronous open has finished.
      _program.Run(() => _program.Form.OpenFileAsync(fileName).Wait());

      Assert.Equal(new[] { Color.Red.ToArgb(), Color.Lime.ToArgb(), Color.Blue.ToArgb() }, this.Colors());
      // The palette taken from the image is not tied to the image's file.
      Assert.Null(_program.Form.FileName);
    }

    [Fact]
    public void NewPaletteFromImage_OfNoImage_IsReported()
    {
      // The .png file holds only text, so it cannot be read as an image.
      string fileName = _program.File("notimage.png", "text");

      this.Reset(Color.Black);

      Assert.Contains(fileName, _program.Answer(DialogResult.OK, () => this.Execute<NewPaletteFromImageCommand>(fileName)).Single());
      Assert.Single(_program.Form.Palette.Palette);
    }

    [Theory]
    [InlineData(DialogResult.Yes, 1)]
    [InlineData(DialogResult.No, 0)]
    public void OpenUnknownFile_OffersSubmission_YesLeavesItInOutbox(DialogResult answer, int submissions)
    {
      // The answer is part of the file name, so the outbox search below counts only this case's
      // file.
      string fileName = _program.File("unknown-" + answer + ".txt", "no palette");

      this.Reset(Color.Black);
      _program.Answer(answer, () => _program.Form.OpenFileAsync(fileName).Wait());

      // A missing outbox folder counts as zero submissions.
      Assert.Equal(submissions, Directory.Exists(FileFormatSubmission.OutboxPath) ? Directory.GetFiles(FileFormatSubmission.OutboxPath, Path.GetFileName(fileName), SearchOption.AllDirectories).Length : 0);
    }

    [Fact]
    public void ImportExport_ImportAppendsUndoably_ExportLeavesDocument()
    {
      string gpl = _program.File("two.gpl", "GIMP Palette", "255 255 255 White", "0 0 0 Black");
      string pal = Path.Combine(_program.Folder, "export.pal");

      this.Reset(Color.Red, Color.Lime, Color.Blue);
      this.Execute<ImportExportCommand>("Import", gpl);
      // The two imported colours are appended to the three.
      Assert.Equal(5, _program.Form.Palette.Count);

      // One undo removes both imported colours, so the import counts as a single step.
      this.Execute<EditUndoCommand>();
      Assert.Equal(3, _program.Form.Palette.Count);

      // The prompt raised by the export is answered Yes.
      _program.Answer(DialogResult.Yes, () => this.Execute<ImportExportCommand>("Export", pal));
      Assert.StartsWith("JASC-PAL", File.ReadAllText(pal));
      // Export writes the file without making it the document's file name.
      Assert.Null(_program.Form.FileName);
    }

    [Fact]
    public void Import_OfUnknownFormat_IsReportedAndPaletteStays()
    {
      string fileName = _program.File("import.xyz", "nothing");

      this.Reset(Color.Black);

      Assert.Contains(fileName, _program.Answer(DialogResult.OK, () => this.Execute<ImportExportCommand>("Import", fileName)).Single());
      Assert.Single(_program.Form.Palette.Palette);
    }

    [Fact]
    public void BatchProcess_ConvertsReadableFilesAndNamesBrokenOnes()
    {
      string folder = Directory.CreateDirectory(Path.Combine(_program.Folder, "batch")).FullName;
      string[] files = { _program.File("a.gpl", "GIMP Palette", "1 2 3"), _program.File("b.gpl", "GIMP Palette", "4 5 6"), _program.File("broken.gpl", "not a palette") };

      string message = _program.Answer(DialogResult.OK, () => this.Execute<BatchProcessCommand>(files, "pal", folder)).Single();

      // Only the two readable files produce .pal files in the output folder. Sorting keeps the
      // comparison independent of the order the files are listed in.
      Assert.Equal(new[] { "a.pal", "b.pal" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
      Assert.Contains("broken.gpl", message);
    }

    [Fact]
    public void ViewFormats_ListsBuiltInFormats()
    {
      string[] names = _program.Run(() =>
      {
        this.Execute<ViewFormatsCommand>();

        // The list window is taken as the last open form, and it is closed before Run returns.
        Form window = Application.OpenForms.Cast<Form>().Last();
        string[] result = window.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        window.Close();

        return result;
      });

      // Except is empty when all three names are listed, and other formats may be listed too.
      Assert.Empty(new[] { "Cyotek Color Palette", "GIMP Palette", "JASC Palette" }.Except(names));
    }

    [Fact]
    public void Plugin_InPluginsFolder_OpensItsFormatAndIsListedByAddinManager()
    {
      string folder = Path.Combine(Application.StartupPath, "plugins");
      // The serializer's Read ignores the stream and always returns red and blue.
      string source = "using System.IO; using Cyotek.ColorPaletteEditor; public class ZzzSerializer : ColorContainerSerializer { public override string Name { get { return \"Zzz Palette\"; } } public override string[] Extensions { get { return new[] { \"zzz\" }; } } "
                      + "public override ColorCollection Read(Stream stream) { ColorCollection c = new ColorCollection(); c.Add(new ColorEntry(System.Drawing.Color.Red)); c.Add(new ColorEntry(System.Drawing.Color.Blue)); return c; } public override void Write(Stream stream, ColorCollection colors) { } }";
      CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Drawing.dll", typeof(ColorPalette).Assembly.Location }, Path.Combine(folder, "ZzzPlugin.dll"));

      Directory.CreateDirectory(folder);
      // The code is compiled at runtime straight into the plugins folder under the startup path.
      Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source).Errors);

      try
      {
        // The restart makes the program pick up the new plugin.
        _program.Restart();
        _program.Run(() => _program.Form.OpenFileAsync(_program.File("plugin.zzz", "x")).Wait());

        Assert.Equal(new[] { Color.Red.ToArgb(), Color.Blue.ToArgb() }, this.Colors());
        // The compiled assembly has no version attribute, so it reports 0.0.0.0.
        Assert.Contains("ZzzPlugin 0.0.0.0: Zzz Palette", _program.Answer(DialogResult.OK, () => this.Execute<AddinManagerCommand>()).Single());
      }
      finally
      {
        Directory.Delete(folder, true);
        // The folder is removed and the program restarted, so later tests run without the plugin.
        _program.Restart();
      }
    }

    private void Execute<T>(params object[] args) => _program.Run(() => ServiceManager.Current.CommandManager[typeof(T)].Execute(CommandSource.ApplicationApi, args));

    private void Reset(params Color[] colors)
    {
      // Clearing the flag before the new-file command avoids a save prompt. Clearing it again
      // after Update marks the filled palette as unmodified.
      _program.Run(() =>
      {
        _program.Form.IsDirty = false;
        ServiceManager.Current.CommandManager[typeof(NewFileCommand)].Execute(CommandSource.ApplicationApi);
        _program.Form.Palette.Update(colors.Select(c => new ColorEntry(c)));
        _program.Form.IsDirty = false;
      });
    }

    private int[] Colors() => _program.Form.Palette.Palette.Select(c => c.Color.ToArgb()).ToArray();
  }
}
