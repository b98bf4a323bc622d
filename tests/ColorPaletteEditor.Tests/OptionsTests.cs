/*
 * Tests the Options dialog, the View menu, external tools and the About box by clicking menu items
 * and running commands. They check the settings, the swatch grid and the colours drawn, in several
 * cases after restarting the program to show the values persist. The constructor starts each test
 * with a new file. Options shows the modal dialog by running its command. A Windows Forms timer on
 * the same thread fills in the dialog's controls by setting name and closes it by setting
 * DialogResult. Tests that change persisted settings set them back to the defaults at the end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ApplicationServices.Windows.Forms.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices;
using Cyotek.ColorPaletteEditor.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices.Views;
using Xunit;

namespace Cyotek.ColorPaletteEditor.Tests
{
  [Collection("Program")]
  public class OptionsTests
  {
    private readonly ProgramFixture _program;

    public OptionsTests(ProgramFixture program)
    {
      _program = program;
      _program.Run(() => Run(typeof(NewFileCommand)));
    }

    private static PaletteEditorAppSettings Settings => (PaletteEditorAppSettings)ServiceManager.Current.Settings;

    [Fact]
    public void Options_Ok_AppliesAtOnceAndKeepsAcrossRestart()
    {
      // The limit of ten is below the twelve undos that follow, so the palette count shows whether
      // the new limit applied without a restart.
      this.Options(DialogResult.OK, ("GridColumns", "8"), ("SwatchWidth", "30"), ("UndoStepsLimit", "10"), ("CopyColorFormats", "Hsl"));

      _program.Run(() =>
      {
        ColorPalette palette = _program.Form.Palette;

        for (int i = 0; i < 12; i++)
        {
          palette.Add(Color.White);
        }

        for (int i = 0; i < 12; i++)
        {
          Run(typeof(EditUndoCommand));
        }

        Assert.Equal(3, palette.Count);
        Assert.Equal(8, this.Grid.Columns);
        Assert.Equal(new[] { "Hsl" }, Settings.CopyColorFormats);
      });

      // The restart checks that the values were saved. The swatch width comes from the options,
      // and the height stays at 24.
      _program.Restart();

      _program.Run(() => Assert.Equal(new Size(30, 24), this.Grid.SwatchSize));
      // This puts the defaults back for the other tests.
      this.Options(DialogResult.OK, ("GridColumns", "16"), ("SwatchWidth", "24"), ("UndoStepsLimit", "100"), ("CopyColorFormats", "Hex\nRgb\nRgba\nHsl\nHsla\nName"));
    }

    [Theory]
    [InlineData("2000", 1000)]
    [InlineData("1", 10)]
    public void Options_ValueOutsideRange_IsKeptWithinIt(string text, int expected)
    {
      this.Options(DialogResult.OK, ("UndoStepsLimit", text));

      Assert.Equal(expected, Settings.UndoStepsLimit);
      this.Options(DialogResult.OK, ("UndoStepsLimit", "100"));
    }

    [Fact]
    public void Options_Cancel_ChangesNothing()
    {
      this.Options(DialogResult.Cancel, ("GridColumns", "8"), ("EnableAlphaEditing", "True"), ("Theme", "Dark"));

      // These are the defaults, unchanged because the dialog was cancelled.
      Assert.Equal(16, Settings.GridColumns);
      Assert.False(Settings.EnableAlphaEditing);
      Assert.Equal("Light", Settings.Theme);
      _program.Run(() => Assert.Equal(16, this.Grid.Columns));
    }

    [Fact]
    public void ViewMenu_HidesBarsListsViewsAndKeepsThemeAndSplitter()
    {
      _program.Run(() =>
      {
        var form = _program.Form;
        ToolStripMenuItem view = Menu(form.MainMenuStrip.Items, "&View");

        // Each bar is clicked off and then on again, so the layout that is saved is the normal
        // one.
        Menu(Menu(view.DropDownItems, "&Toolbars").DropDownItems, "Palette").PerformClick();
        Menu(view.DropDownItems, "&Status bar").PerformClick();
        Assert.False(form.Controls.Find("Palette", true).OfType<ToolStrip>().Single().Visible);
        Assert.False(form.StatusStrip.Visible);
        Menu(Menu(view.DropDownItems, "&Toolbars").DropDownItems, "Palette").PerformClick();
        Menu(view.DropDownItems, "&Status bar").PerformClick();

        view.ShowDropDown();
        Menu(Menu(view.DropDownItems, "&Views").DropDownItems, "Edit color").PerformClick();
        view.HideDropDown();
        // Choosing the view from the menu makes its tab page the selected tab of the tab control
        // that holds it.
        Assert.Same(form.Views.Single(v => v.Name == "EditColor").Parent, ((TabControl)form.Views.Single(v => v.Name == "EditColor").Parent.Parent).SelectedTab);

        Menu(Menu(view.DropDownItems, "T&heme").DropDownItems, "Dark").PerformClick();
        this.Splitter.SplitterDistance = 220;
      });

      // After the restart, the theme and the splitter position must come back from the saved
      // settings.
      _program.Restart();

      _program.Run(() =>
      {
        (Color Strip, Color Page, Color Label) shown = this.Shown();

        // Dark means a dark strip and page with light label text, and the light theme below
        // reverses all three.
        Assert.True(shown.Strip.GetBrightness() < 0.3 && shown.Page.GetBrightness() < 0.3 && shown.Label.GetBrightness() > 0.7);
        Assert.Equal(220, this.Splitter.SplitterDistance);
        Run(typeof(ThemeCommand), "Light");
        shown = this.Shown();
        Assert.True(shown.Strip.GetBrightness() > 0.7 && shown.Page.GetBrightness() > 0.7 && shown.Label.GetBrightness() < 0.3);
      });
    }

    [Fact]
    public void ExternalTool_RunsWithOpenPalettesFileName()
    {
      string palette = Path.Combine(_program.Folder, "tool palette.cyopal");
      string output = Path.Combine(_program.Folder, "tool.txt");

      _program.Run(() =>
      {
        // The palette's file name contains a space, which the quoted arguments must carry through
        // intact.
        Run(typeof(SavePaletteAsCommand), palette);
        // The setting is split by "|" into the tool's name, its program and its arguments. {file}
        // in the arguments takes the open palette's file name.
        Run(typeof(ExternalToolsConfigurationCommand), "Echo|/bin/sh|-c \"echo '{file}' > '" + output + "'\"");

        ToolStripMenuItem menu = Menu(_program.Form.MainMenuStrip.Items, "Too&ls");
        ToolStripMenuItem tools = Menu(menu.DropDownItems, "&Run tool");

        // The menus are opened before the click and closed afterwards.
        menu.ShowDropDown();
        tools.ShowDropDown();
        Menu(tools.DropDownItems, "Echo").PerformClick();
        menu.HideDropDown();
      });

      // The tool runs as a separate process, so the test waits up to 100 × 50 ms for the output
      // file, plus 100 ms more for the write to finish. Trim removes the newline that echo adds.
      for (int i = 0; i < 100 && !File.Exists(output); i++)
      {
        Thread.Sleep(50);
      }

      Thread.Sleep(100);
      Assert.Equal(palette, File.ReadAllText(output).Trim());
    }

    [Fact]
    public void HelpAbout_ShowsNameAndVersion()
    {
      string message = _program.Answer(DialogResult.OK, () => Menu(Menu(_program.Form.MainMenuStrip.Items, "&Help").DropDownItems, "&About...").PerformClick()).Single();

      Assert.StartsWith("Color Palette Editor\nVersion 1.0.0", message);
    }

    private Windows.Forms.SwatchGrid Grid => _program.Form.Views.OfType<PaletteView>().Single().Grid;

    private SplitContainer Splitter => _program.Form.Controls.Find("_mainSplitter", true).OfType<SplitContainer>().Single();

    /// <summary>The colours shown: the Palette toolbar's background as drawn, the Edit color view's tab page and its first label.</summary>
    private (Color Strip, Color Page, Color Label) Shown()
    {
      ToolStrip strip = _program.Form.Controls.Find("Palette", true).OfType<ToolStrip>().Single();
      Control view = _program.Form.Views.Single(v => v.Name == "EditColor");

      using (Bitmap bitmap = new Bitmap(strip.Width, strip.Height))
      {
        strip.DrawToBitmap(bitmap, new Rectangle(Point.Empty, strip.Size));

        // The strip colour is sampled near its right edge, halfway down.
        return (bitmap.GetPixel(strip.Width - 2, strip.Height / 2), view.Parent.BackColor, view.Controls[0].Controls.OfType<Label>().First().ForeColor);
      }
    }

    private static void Run(Type command, params object[] args) => ServiceManager.Current.CommandManager[command].Execute(CommandSource.ApplicationApi, args);

    /// <summary>
    /// Menu texts include their &amp; mnemonics. Single throws if no item or more than one item
    /// matches.
    /// </summary>
    private static ToolStripMenuItem Menu(ToolStripItemCollection items, string text) => items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);

    /// <summary>Runs Tools > Options, types the values into the controls named as the settings and closes it with the result.</summary>
    private void Options(DialogResult result, params (string Name, string Text)[] values)
    {
      _program.Run(() =>
      {
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
        {
          // The command blocks while the modal dialog is open, so this handler runs from the
          // dialog's message loop.
          timer.Tick += (sender, e) =>
          {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);

            if (dialog != null)
            {
              // The timer is stopped first, so the dialog is filled in only once.
              timer.Stop();

              foreach ((string name, string text) in values)
              {
                Control control = dialog.Controls.Find(name, true).Single();

                if (control is CheckBox checkBox)
                {
                  checkBox.Checked = bool.Parse(text);
                }
                else if (control is ComboBox comboBox)
                {
                  // FindStringExact returns -1 for text that is not in the list, which leaves
                  // nothing selected.
                  comboBox.SelectedIndex = comboBox.FindStringExact(text);
                }
                else
                {
                  // Multi-line values use "\n" in the tests and are turned into real line breaks
                  // here.
                  control.Text = text.Replace("\n", Environment.NewLine);
                }
              }

              // Setting DialogResult on the modal dialog closes it, which lets the command return.
              dialog.DialogResult = result;
            }
          };
          // The timer has to start before the command runs, because the command does not return
          // until the dialog closes.
          timer.Start();
          Run(typeof(ToolsOptionsCommand));
        }
      });
    }
  }
}
