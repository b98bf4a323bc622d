/*
 * Checks that a new palette shows the expected menus, title, views and status bar, with a single
 * black swatch.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Xunit;

namespace Cyotek.ColorPaletteEditor.Tests
{
  [Collection("Program")]
  public class StartupTests
  {
    private readonly ProgramFixture _program;

    public StartupTests(ProgramFixture program)
    {
      _program = program;
    }

    [Fact]
    public void Start_ShowsWindowWithMenusToolbarsViewsAndBlackSwatch()
    {
      // Answering No declines any save prompt left by earlier tests on the shared program. The
      // body runs on the program's thread.
      _program.Answer(DialogResult.No, () =>
      {
        var form = _program.Form;

        ServiceManager.Current.CommandManager[typeof(NewFileCommand)].Execute(CommandSource.ApplicationApi);

        Assert.Equal(new[] { "&File", "&Edit", "&Colors", "&View", "Too&ls", "&Help" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
        Assert.Equal("Untitled - Color Palette Editor", form.Text);
        Assert.NotNull(form.Icon);
        // Sorting descending fixes the order as Palette then EditColor, whatever order the views
        // were added in.
        Assert.Equal(new[] { "Palette", "EditColor" }, form.Views.Select(v => v.Name).OrderByDescending(n => n));
        Assert.Equal(Color.Black.ToArgb(), form.Palette.Palette.Single().Color.ToArgb());
        Assert.Equal("1", form.StatusBar.Buttons["ColorCount"].Text);
        Assert.Equal("Cyotek Color Palette", form.StatusBar.Buttons["ColorSerializer"].Text);
      });
    }
  }
}
