/*
 * Tests run the editor's commands through its command manager, on the program fixture's thread,
 * then check the palette's colours, the selection, the clipboard and the message texts. Each test
 * starts with Start, which fills a new palette and selects one swatch, and Dispose leaves a fresh
 * palette for the next class. Colors and Selected read the form's state through the fixture's Run.
 * Messages answers OK to the message boxes a command raises and returns their texts. The settings
 * object is shared by every test, so tests that change a setting put it back in a finally block.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices;
using Cyotek.ColorPaletteEditor.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices.Views;
using Xunit;

namespace Cyotek.ColorPaletteEditor.Tests
{
  /// <summary>
  /// Classes in the "Program" collection share one ProgramFixture instance, and xUnit does not run
  /// them in parallel with each other.
  /// </summary>
  [Collection("Program")]
  public class EditingTests : IDisposable
  {
    private readonly ProgramFixture _program;

    public EditingTests(ProgramFixture program)
    {
      _program = program;
    }

    /// <summary>Leaves a clean new palette for the next test class.</summary>
    public void Dispose() => _program.Answer(DialogResult.No, () => Command<NewFileCommand>());

    private static PaletteEditorAppSettings Settings => (PaletteEditorAppSettings)ServiceManager.Current.Settings;

    /// <summary>
    /// Each entry is formatted with "#", giving strings such as "#FF0000" that the asserts compare
    /// in palette order.
    /// </summary>
    private string[] Colors => _program.Run(() => _program.Form.Palette.Palette.Select(c => c.ToString("#")).ToArray());

    private int Selected => _program.Run(() => _program.Form.SelectedColorIndex);

    /// <summary>A new palette of the given colours (the settings as they are), the swatch of the given index selected.</summary>
    private void Start(int selected, params string[] colors)
    {
      // Any prompt the new-file command raises, such as an offer to save the previous palette, is
      // answered No.
      _program.Answer(DialogResult.No, () => Command<NewFileCommand>());
      _program.Run(() =>
      {
        _program.Form.Palette.Update(colors.Select(c => new ColorEntry(ColorTranslator.FromHtml(c))));
        // An index of -1 leaves no swatch selected, which the NothingSelected test relies on.
        PaletteView.SelectSwatch(selected);
      });
    }

    /// <summary>
    /// The command runs on whichever thread calls this method, so tests wrap it in the fixture's
    /// Run unless they are already inside one.
    /// </summary>
    private static void Command<T>(params object[] args) => ServiceManager.Current.CommandManager[typeof(T)].Execute(CommandSource.ApplicationApi, args);

    private void Run<T>(params object[] args) => _program.Run(() => Command<T>(args));

    /// <summary>
    /// The returned array holds the text of each message box the command showed, in order, and is
    /// empty when none appeared.
    /// </summary>
    private string[] Messages<T>(params object[] args) => _program.Answer(DialogResult.OK, () => Command<T>(args)).ToArray();

    [Fact]
    public void J15_EditColorViewFollowsSelection_SyncAndAddWriteItsColour()
    {
      this.Start(1, "#FF0000", "#00FF00", "#0000FF");
      _program.Run(() =>
      {
        EditColorView view = _program.Form.Views.OfType<EditColorView>().Single();

        // Swatch 1 is #00FF00, so the view starts with a green value of 255.
        Assert.Equal(255, view.Green.Value);
        Assert.Equal(Settings.EnableAlphaEditing, view.Alpha.Enabled);
        view.Red.Value = 16;
        view.ColorName = "Teal";
        // Add puts the view's colour and name after the selected swatch and selects the new one,
        // so it lands at index 2.
        Command<AddSwatchCommand>();
        Assert.Equal(2, _program.Form.SelectedColorIndex);
        Assert.Equal("Teal", _program.Form.Palette[2].Name);
        view.Blue.Value = 32;
        // Sync writes the view's colour into the selected swatch: red 16 (0x10), green 255 (kept
        // from the view) and blue 32 (0x20) give #10FF20.
        Command<SyncColorCommand>();
      });
      Assert.Equal(new[] { "#FF0000", "#00FF00", "#10FF20", "#0000FF" }, this.Colors);
    }

    [Fact]
    public void J16_EditDuplicateCutPasteCopyDelete()
    {
      this.Start(0, "#FF0000", "#00FF00");
      this.Run<EditSwatchCommand>("#123456");
      // Duplicate puts a copy of the edited swatch right after it.
      this.Run<DuplicateSwatchCommand>();
      Assert.Equal(new[] { "#123456", "#123456", "#00FF00" }, this.Colors);
      this.Run<EditCutCommand>();
      Assert.Equal(new[] { "#123456", "#00FF00" }, this.Colors);
      // The pasted swatch lands at the end, after #00FF00. That fits paste placing swatches after
      // the selection, as the next test shows, with the selection moved onto #00FF00 after the
      // cut.
      this.Run<EditPasteCommand>();
      Assert.Equal(new[] { "#123456", "#00FF00", "#123456" }, this.Colors);
      this.Run<EditCopyCommand>();
      this.Run<EditDeleteCommand>();
      // The undo brings back only the deleted swatch, and the clipboard still holds the text
      // written by the copy.
      this.Run<EditUndoCommand>();
      Assert.Equal(new[] { "#123456", "#00FF00", "#123456" }, this.Colors);
      Assert.Equal("#123456", _program.Run(() => Clipboard.GetText()));
      this.Start(0, "#FF0000");
      // Deleting the only swatch leaves nothing selected, so SelectedColor becomes null.
      this.Run<EditDeleteCommand>();
      Assert.Null(_program.Run(() => _program.Form.SelectedColor));
    }

    [Fact]
    public void J16_PasteOfTwoHexLines_AddsTwoSwatchesAfterSelection()
    {
      this.Start(0, "#FF0000", "#0000FF");
      // Each line of the clipboard text becomes one swatch, and the name after the second code is
      // not part of its colour. Both are inserted after the selected swatch at index 0.
      _program.Run(() => Clipboard.SetText("#111111\n#222222 Grey"));
      this.Run<EditPasteCommand>();
      Assert.Equal(new[] { "#FF0000", "#111111", "#222222", "#0000FF" }, this.Colors);
    }

    [Theory]
    [InlineData(typeof(DuplicateSwatchCommand))]
    [InlineData(typeof(SyncColorCommand))]
    [InlineData(typeof(EditCutCommand))]
    public void NothingSelected_ChangesNothing(Type command)
    {
      this.Start(-1, "#FF0000");
      _program.Run(() => ServiceManager.Current.CommandManager[command].Execute(CommandSource.ApplicationApi));
      Assert.Equal(new[] { "#FF0000" }, this.Colors);
    }

    [Fact]
    public void J17_J20_LightenUndoRedo_DirtyMarkFollows()
    {
      this.Start(0, "#FF0000", "#00FF00", "#0000FF", "#FF0000");
      // The flag is cleared first, so the next assert shows that the lighten command set it.
      _program.Run(() => _program.Form.IsDirty = false);
      this.Run<LightenColorCommand>();
      Assert.True(_program.Run(() => _program.Form.IsDirty));
      // Red stays at FF, and the two zero channels rise to 0x1A (26).
      Assert.Equal("#FF1A1A", this.Colors[0]);
      this.Run<EditUndoCommand>();
      Assert.Equal("#FF0000", this.Colors[0]);
      this.Run<EditRedoCommand>();
      Assert.Equal("#FF1A1A", this.Colors[0]);
    }

    [Theory]
    [InlineData(false, 5, 3)]
    [InlineData(true, 1, 2)]
    public void Undo_IsLimitedByUndoEnabledAndUndoStepsLimit(bool enabled, int limit, int expected)
    {
      try
      {
        // The two cases: with undo disabled (limit 5), both undos do nothing and 3 swatches
        // remain. With undo enabled and a limit of 1, only one duplicate is undone, which leaves
        // 2.
        Settings.UndoEnabled = enabled;
        Settings.UndoStepsLimit = limit;
        this.Start(0, "#FF0000");
        this.Run<DuplicateSwatchCommand>();
        this.Run<DuplicateSwatchCommand>();
        this.Run<EditUndoCommand>();
        this.Run<EditUndoCommand>();
        Assert.Equal(expected, this.Colors.Length);
      }
      finally
      {
        // These are the values the other tests rely on.
        Settings.UndoEnabled = true;
        Settings.UndoStepsLimit = 100;
      }
    }

    [Fact]
    public void J18_CopyColor_UsesGivenFormatOrFirst_AndAutomaticCopy()
    {
      this.Start(0, "#FF0000", "#00FF00");
      this.Run<CopyColorCommand>("Rgb");
      Assert.Equal("rgb(255, 0, 0)", _program.Run(() => Clipboard.GetText()));
      // With no format given, the command uses the first configured format, which is hex here.
      this.Run<CopyColorCommand>();
      Assert.Equal("#FF0000", _program.Run(() => Clipboard.GetText()));

      try
      {
        Settings.AutomaticCopy = true;
        // With AutomaticCopy on, selecting a swatch copies its colour at once, with no copy
        // command.
        _program.Run(() => PaletteView.SelectSwatch(1));
        Assert.Equal("#00FF00", _program.Run(() => Clipboard.GetText()));
      }
      finally
      {
        Settings.AutomaticCopy = false;
      }
    }

    [Theory]
    [InlineData("2", new string[0], 1)]
    [InlineData("9", new[] { "Swatch number must be between 1 and 3." }, 0)]
    [InlineData("x", new[] { "Swatch number must be between 1 and 3." }, 0)]
    public void J19_GoTo_SelectsOrRefusesOutOfRange(string number, string[] messages, int selected)
    {
      this.Start(0, "#FF0000", "#00FF00", "#0000FF");
      Assert.Equal(messages, this.Messages<GoToCommand>(number));
      Assert.Equal(selected, this.Selected);
    }

    [Theory]
    [InlineData(typeof(InvertSwatchCommand), "#00FF00", "#FF00FF")]
    [InlineData(typeof(LightenColorCommand), "#FFFFFF", "#FFFFFF")]
    [InlineData(typeof(DarkenColorCommand), "#080808", "#000000")]
    [InlineData(typeof(SaturateColorCommand), "#FF0000", "#FF0000")]
    [InlineData(typeof(SaturateColorCommand), "#BF4040", "#C53A3A")]
    [InlineData(typeof(DesaturateColorCommand), "#808080", "#808080")]
    public void J20_ColourArithmetic_ClampedAtTheEnds(Type command, string color, string expected)
    {
      this.Start(0, color);
      _program.Run(() => ServiceManager.Current.CommandManager[command].Execute(CommandSource.ApplicationApi));
      Assert.Equal(expected, this.Colors[0]);
    }

    [Fact]
    public void J21_ReverseRemoveDuplicatesResizeReorder()
    {
      // The fourth colour repeats the first, so one swatch is removed. Swatch 2 (#0000FF) is
      // selected.
      this.Start(2, "#FF0000", "#00FF00", "#0000FF", "#FF0000");
      Assert.Equal(new[] { "1 duplicate color(s) removed." }, this.Messages<RemoveDuplicateColorsCommand>());
      Assert.Equal(3, this.Colors.Length);
      this.Run<ReversePaletteCommand>();
      Assert.Equal(new[] { "#0000FF", "#00FF00", "#FF0000" }, this.Colors);
      // The selection follows #0000FF to the front after the reverse, and it follows it back to
      // index 2 after the hue sort.
      Assert.Equal(0, this.Selected);
      this.Run<ReorderPaletteCommand>("hue");
      Assert.Equal(new[] { "#FF0000", "#00FF00", "#0000FF" }, this.Colors);
      Assert.Equal(2, this.Selected);
      this.Run<ResizePaletteCommand>("5");
      // Growing the palette pads it with black, and shrinking it cuts it from the end.
      Assert.Equal(new[] { "#FF0000", "#00FF00", "#0000FF", "#000000", "#000000" }, this.Colors);
      this.Run<ResizePaletteCommand>("1");
      Assert.Equal(new[] { "#FF0000" }, this.Colors);
    }

    [Fact]
    public void J21_ResizeBelowOne_IsRefused()
    {
      this.Start(0, "#FF0000", "#00FF00");
      Assert.Equal(new[] { "The palette needs at least one color." }, this.Messages<ResizePaletteCommand>("0"));
      Assert.Equal(2, this.Colors.Length);
    }

    [Fact]
    public void J22_Compare_NamesTheChangedPosition()
    {
      // The third file colour, 0 0 128, is #000080, so only position 3 differs. The message gives
      // both counts, the colours found only on each side, and the 1-based position.
      string file = _program.File("compare.gpl", "GIMP Palette", "255 0 0", "0 255 0", "0 0 128");

      this.Start(0, "#FF0000", "#00FF00", "#0000FF");
      Assert.Equal(new[] { "This palette: 3 colors; the file: 3 colors.\nOnly in this palette: #0000FF\nOnly in the file: #000080\nPosition 3: #0000FF / #000080" }, this.Messages<ComparePalettesCommand>(file));
    }

    [Theory]
    [InlineData("bad.gpl", "not a palette")]
    [InlineData("bad.txt", "GIMP Palette")]
    public void J22_Compare_UnreadableFile_IsRefused(string name, string line)
    {
      string file = _program.File(name, line);

      this.Start(0, "#FF0000");
      Assert.StartsWith(file + "\n", this.Messages<ComparePalettesCommand>(file).Single());
      Assert.Equal(new[] { "#FF0000" }, this.Colors);
    }
  }
}
