using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ApplicationServices.ResourceManager;
using Cyotek.ColorPaletteEditor.Client;
using Cyotek.Windows.Forms;
using Cyotek.Windows.Forms.Editors;
using Xunit;

namespace Cyotek.ColorPaletteEditor.Tests
{
  [Collection("Program")]
  public class PrintingTests
  {
    private readonly ProgramFixture _program;

    public PrintingTests(ProgramFixture program)
    {
      _program = program;
    }

    [Fact]
    public void Print_PreviewPagesThroughZoomsAndPrintsToPrinter()
    {
      this.NewPalette(60);

      this.Preview(form =>
      {
        PrintPreviewControl control = Field<PrintPreviewControl>(form, "printControl");
        ToolStripComboBox zoom = Field<ToolStripComboBox>(form, "zoomOptions");

        Assert.Equal(2, Field<int>(form, "_pageCount"));
        Field<ToolStripButton>(form, "nextPageButton").PerformClick();
        Assert.Equal(1, control.StartPage);
        this.EnterPage(form, "1");
        Assert.Equal(0, control.StartPage);
        zoom.SelectedIndex = 5;
        Assert.Equal(2.0, control.Zoom);
        zoom.SelectedIndex = 8;
        Assert.Equal(0.5, control.Zoom);
        zoom.SelectedIndex = 6;
        Assert.InRange(control.Zoom, 0.1, 1.9);
        All<Button>(Field<PrintOptions>(form, "printOptions")).Single(b => b.Text == "Print").PerformClick();
        Assert.False(form.Visible);
      }, dialog => ((RadioButton)dialog.Controls.Find("zoom50RadioButton", true)[0]).Checked = true);

      Assert.Contains(Session.Counters.Keys, key => key.Contains("A4"));
    }

    [Fact]
    public void PrintOptions_RefreshRedrawsWithSettingsKeptForNextTime()
    {
      int height = 0;

      this.NewPalette(60);
      this.Preview(form =>
      {
        Field<ToolStripButton>(form, "refreshButton").PerformClick();
        this.WaitForPages(form);
        Assert.Equal(3, Field<int>(form, "_pageCount"));
        Field<ToolStripButton>(form, "refreshButton").PerformClick();
      }, dialog => Field<IntegerUpDown>(dialog, "_swatchHeightUpDown").Value = height == 0 ? 40 : height = Field<IntegerUpDown>(dialog, "_swatchHeightUpDown").Value);

      Assert.Equal(40, height);
    }

    [Fact]
    public void PageSetup_LandscapeShowsInPreview()
    {
      this.NewPalette(60);
      _program.Answer(DialogResult.OK, () => { }); // TODO
    }

    private void NewPalette(int count)
    {
      _program.Run(() =>
      {
        ServiceManager.Current.CommandManager[typeof(NewFileCommand)].Execute(CommandSource.ApplicationApi);
        _program.Form.Palette.Update(Enumerable.Range(0, count).Select(i => new ColorEntry(Color.FromArgb(i * 4, 255 - i * 4, i), "Colour " + i)));
      });
    }

    private void EnterPage(PrintPreviewForm form, string text)
    {
      Field<ToolStripTextBox>(form, "pageNumberTextBox").Text = text;
      typeof(PrintPreviewForm).GetMethod("PageNumberTextBox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, new KeyEventArgs(Keys.Enter) });
    }

    private void WaitForPages(PrintPreviewForm form)
    {
      for (int i = 0; i < 100 && Field<int>(form, "_pageCount") == 0; i++)
      {
        Application.DoEvents();
        System.Threading.Thread.Sleep(20);
      }
    }

    /// <summary>Runs File > Print and, once the preview has counted its pages, the steps on it; then closes it. The other windows that open get `dialog` and then OK.</summary>
    private void Preview(Action<PrintPreviewForm> steps, Action<Form> dialog = null)
    {
      Exception error = null;
      HashSet<Form> seen = new HashSet<Form>();

      _program.Run(() =>
      {
        using (Timer timer = new Timer { Interval = 100 })
        {
          timer.Tick += (sender, e) =>
          {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);

            if (form is PrintPreviewForm preview && Field<int>(form, "_pageCount") > 0 && seen.Add(form))
            {
              form.BeginInvoke((Action)(() =>
              {
                try
                {
                  steps(preview);
                }
                catch (Exception ex)
                {
                  error = ex;
                }

                form.Close();
              }));
            }
            else if (form != null && !(form is PrintPreviewForm) && !(form is PrintOptionsDialog && Field<PresetCommandBar>(form, "_presetCommandBar").PresetManager == null) && seen.Add(form))
            {
              form.BeginInvoke((Action)(() =>
              {
                dialog?.Invoke(form);
                All<Button>(form).First(b => b.Text == "OK").PerformClick();
              }));
            }
          };
          timer.Start();
          ((IActionProcessor)_program.Form).Execute(ApplicationAction.Print);
        }
      });

      if (error != null)
      {
        throw new Exception(error.Message, error);
      }
    }

    private static IEnumerable<T> All<T>(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => All<T>(c).Concat(c is T t ? new[] { t } : new T[0]));

    private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
  }
}
