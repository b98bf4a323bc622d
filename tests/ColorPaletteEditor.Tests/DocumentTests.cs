using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices.Views;
using Xunit;

namespace Cyotek.ColorPaletteEditor.Tests
{
  [Collection("Program")]
  public class DocumentTests
  {
    private readonly ProgramFixture _program;

    public DocumentTests(ProgramFixture program)
    {
      _program = program;
    }

    private static void Execute<T>(params object[] args) => ServiceManager.Current.CommandManager[typeof(T)].Execute(CommandSource.ApplicationApi, args);

    private string Gpl(string name) => _program.File(name, "GIMP Palette", "Name: Test", "#", "255 0 0\tRed", "0 255 0\tGreen", "0 0 255\tBlue");

    [Fact]
    public void Open_ShowsColorsStatusAndTitle_MissingFileIsReportedAndPaletteStays()
    {
      string fileName = this.Gpl("three.gpl");

      _program.Answer(DialogResult.No, () => Execute<OpenFileCommand>(fileName));

      _program.Run(() =>
      {
        Assert.Equal(new[] { "Red", "Green", "Blue" }, _program.Form.Palette.Palette.Select(c => c.Name));
        Assert.Equal(new[] { "1", "3", "GIMP Palette" }, new[] { "ColorCount", "TotalCount", "ColorSerializer" }.Select(n => _program.Form.StatusBar.Buttons[n].Text));
        Assert.StartsWith("three.gpl - ", _program.Form.Text);
      });

      Assert.Contains("missing.gpl", _program.Answer(DialogResult.OK, () => Execute<OpenFileCommand>(Path.Combine(_program.Folder, "missing.gpl"))).Single());
      Assert.Contains("Invalid colour", _program.Answer(DialogResult.OK, () => Execute<OpenFileCommand>(_program.File("bad.gpl", "GIMP Palette", "red green blue"))).Single());
      _program.Run(() => Assert.Equal(3, _program.Form.Palette.Count));
    }

    [Fact]
    public void SaveAs_WritesFormatOfExtension_ReopensSameColors_SaveCopyLeavesDocument()
    {
      string pal = Path.Combine(_program.Folder, "saved.pal");
      string cyopal = Path.Combine(_program.Folder, "saved.cyopal");
      string copy = Path.Combine(_program.Folder, "copy.gpl");

      _program.Answer(DialogResult.No, () => Execute<OpenFileCommand>(this.Gpl("source.gpl")));
      _program.Run(() => _program.Form.Palette.Add(Color.FromArgb(128, 1, 2, 3)));

      Assert.Contains("names", _program.Answer(DialogResult.Yes, () => Execute<SavePaletteAsCommand>(pal)).Single());
      _program.Answer(DialogResult.Yes, () =>
      {
        Assert.Equal("JASC Palette", _program.Form.Palette.Serializer.Name);
        Assert.Equal("saved.pal - Color Palette Editor", _program.Form.Text);
        Execute<SavePaletteAsCommand>(cyopal);
        Execute<SaveCopyAsCommand>(copy);
        Assert.Equal(cyopal, _program.Form.FileName);
        Assert.Equal("Cyotek Color Palette", _program.Form.StatusBar.Buttons["ColorSerializer"].Text);
        Execute<OpenFileCommand>(pal);
        Assert.Equal(new[] { Color.Red, Color.Lime, Color.Blue, Color.FromArgb(1, 2, 3) }.Select(c => c.ToArgb()), _program.Form.Palette.Palette.Select(c => c.Color.ToArgb()));
        Execute<OpenFileCommand>(copy);
        Assert.Equal("Red", _program.Form.Palette[0].Name);
      });
    }

    [Fact]
    public void SavePrompt_UntitledPalette_WritesFormatOfChosenFilter()
    {
      string fileName = Path.Combine(_program.Folder, "asked.gpl");

      _program.Answer(DialogResult.No, () =>
      {
        Execute<NewFileCommand>();
        _program.Form.Palette.Add(Color.White);
      });
      _program.Answer(DialogResult.Yes, () => Execute<NewFileCommand>(), dialog =>
      {
        // Mono's file dialog: the type box, the name box, the Save button
        ProgramFixture.All<ComboBox>(dialog).First(b => b.Items.Count != 0).SelectedItem = "GIMP Palette (*.gpl)";
        ProgramFixture.All<ComboBox>(dialog).First(b => b.Items.Count == 0).Text = fileName;
        ProgramFixture.All<Button>(dialog).First(b => b.Text == "Save").PerformClick();
      });

      Assert.StartsWith("GIMP Palette", File.ReadAllText(fileName));
      _program.Answer(DialogResult.No, () => Execute<OpenFileCommand>(fileName));
      _program.Run(() => Assert.Equal(Color.White.ToArgb(), _program.Form.Palette.Palette.Last().Color.ToArgb()));
    }

    [Fact]
    public void Save_RefusesCountOutOfRange_AndCancelledConfirmationWritesNothing()
    {
      string tooMany = Path.Combine(_program.Folder, "many.pal");
      string named = Path.Combine(_program.Folder, "named.pal");

      _program.Answer(DialogResult.No, () => Execute<OpenFileCommand>(this.Gpl("named.gpl")));
      Assert.Contains("cannot keep colour names", _program.Answer(DialogResult.No, () => Execute<SavePaletteAsCommand>(named)).Single());

      _program.Run(() => _program.Form.Palette.Update(Enumerable.Repeat(new ColorEntry(Color.Red), 300)));
      Assert.Contains("between 1 and 256", _program.Answer(DialogResult.OK, () => Execute<SavePaletteAsCommand>(tooMany)).Single());

      Assert.False(File.Exists(tooMany) || File.Exists(named));
      _program.Run(() => Assert.True(_program.Form.IsDirty));
    }

    [Fact]
    public void RecentFiles_KeptAcrossRestart_ReopensFile_MissingOneIsReportedAndRemoved()
    {
      string fileName = this.Gpl("recent.gpl");
      string missing = this.Gpl("gone.gpl");

      _program.Answer(DialogResult.No, () => Execute<OpenFileCommand>(missing));
      _program.Answer(DialogResult.No, () => Execute<OpenFileCommand>(fileName));
      File.Delete(missing);
      _program.Restart();

      Assert.Equal(new[] { fileName, missing }, ServiceManager.Current.Settings.RecentFiles.Take(2));
      _program.Run(() => Execute<RecentFilesCommand>(fileName));
      _program.Run(() => Assert.Equal(fileName, _program.Form.FileName));
      Assert.Contains("gone.gpl", _program.Answer(DialogResult.OK, () => Execute<RecentFilesCommand>(missing)).Single());
      Assert.DoesNotContain(missing, ServiceManager.Current.Settings.RecentFiles);
    }

    [Fact]
    public void Exit_AsksToSaveChangedPalette_CancelKeepsWindowOpen()
    {
      _program.Answer(DialogResult.No, () =>
      {
        Execute<NewFileCommand>();
        _program.Form.Palette.Add(Color.White);
      });

      Assert.Single(_program.Answer(DialogResult.Cancel, () => Execute<ExitCommand>()));
      _program.Run(() => Assert.True(_program.Form.Visible && _program.Form.IsDirty));
    }

    [Fact]
    public void PaletteView_LaysOutGrid_ClickSelects_TooltipFollowsFormat()
    {
      _program.Answer(DialogResult.No, () =>
      {
        PaletteView view = _program.Form.Views.OfType<PaletteView>().Single();

        Execute<NewFileCommand>();
        _program.Form.Palette.Update(new[] { Color.Red, Color.Lime, Color.Blue }.Select(c => new ColorEntry(c, "n")));
        view.Grid.GridMode = GridMode.FixedColumns;
        view.Grid.Columns = 2;
        view.Grid.SwatchSize = new Size(10, 10);

        Assert.Equal(2, view.Grid.HitTest(new Point(5, 15)));
        Assert.Equal(-1, view.Grid.HitTest(new Point(25, 5)));
        PaletteView.SelectSwatch(2);
        Assert.Equal("3", _program.Form.StatusBar.Buttons["ColorCount"].Text);
        Assert.Equal("#0000FF", _program.Form.StatusStrip.Items["Status"].Text);
        Assert.Equal("Menu.EditColor", view.Grid.ContextMenuStrip.Name);
        Assert.Equal("2: #0000FF\nrgb(0, 0, 255) n Blue".Replace("\n", System.Environment.NewLine), ColorFormatter.FormatToolTip(_program.Form.SelectedColor, 2, @"{index}: {hex}\n{rgb} {devicename} {webname}"));
      });
    }
  }
}
