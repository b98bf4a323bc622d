/*
 * Tests print preview, print options, page setup, the swatch printer and print presets. They reach
 * private fields and handlers by reflection through Field and EnterPage. Drive runs an action on
 * the program's thread while a timer picks up each modal window once it is ready, passes it to a
 * handler, then closes a preview or clicks OK on any other window. Preview uses Drive for File >
 * Print. Errors raised inside the message loop are kept and thrown again once Run returns. Render
 * prints a document into a PreviewPrintController, so pages can be counted with no printer.
 */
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

        // With the default swatch height, 60 colours need two pages.
        Assert.Equal(2, Field<int>(form, "_pageCount"));
        Field<ToolStripButton>(form, "nextPageButton").PerformClick();
        // StartPage is zero-based, so the next-page button moves it to 1, and entering page "1"
        // brings it back to 0.
        Assert.Equal(1, control.StartPage);
        this.EnterPage(form, "1");
        Assert.Equal(0, control.StartPage);
        zoom.SelectedIndex = 5;
        // Entry 5 is 200% and entry 8 is 50%. Entry 6 only has to give a zoom between 0.1 and 1.9.
        Assert.Equal(2.0, control.Zoom);
        zoom.SelectedIndex = 8;
        Assert.Equal(0.5, control.Zoom);
        zoom.SelectedIndex = 6;
        Assert.InRange(control.Zoom, 0.1, 1.9);
        // Printing hides the preview. The dialog handler chooses the 50% option in the other
        // windows that open.
        ProgramFixture.All<Button>(Field<PrintOptions>(form, "printOptions")).Single(b => b.Text == "Print").PerformClick();
        Assert.False(form.Visible);
      }, dialog => Field<RadioButton>(dialog, "zoom50RadioButton").Checked = true);

      // The print is recorded in Session.Counters under a key that contains A4.
      Assert.Contains(Session.Counters.Keys, key => key.Contains("A4"));
    }

    [Fact]
    public void PrintOptions_RefreshRedrawsWithSettingsKeptForNextTime()
    {
      List<int> heights = new List<int>();

      this.NewPalette(60);
      this.Preview(form =>
      {
        Field<ToolStripButton>(form, "refreshButton").PerformClick();
        this.WaitForPages(form);
        // The refresh opens the options dialog, whose handler raises the swatch height from 24 to
        // 40, and that spreads the 60 colours over three pages.
        Assert.Equal(3, Field<int>(form, "_pageCount"));
      }, dialog =>
      {
        heights.Add(Field<IntegerUpDown>(dialog, "_swatchHeightUpDown").Value);
        Field<IntegerUpDown>(dialog, "_swatchHeightUpDown").Value = 40;
      });
      this.Preview(form => Field<ToolStripButton>(form, "refreshButton").PerformClick(), dialog => heights.Add(Field<IntegerUpDown>(dialog, "_swatchHeightUpDown").Value));

      // The second preview's dialog shows 40, so the height chosen the first time was kept.
      Assert.Equal(new[] { 24, 40 }, heights);
    }

    [Fact]
    public void PageSetup_LandscapeChosenShowsInPreview()
    {
      this.NewPalette(60);
      // The text is compared with its & mnemonics removed.
      this.Drive(() => ((IActionProcessor)_program.Form).Execute(ApplicationAction.PageSetup), dialog => ProgramFixture.All<RadioButton>(dialog).First(r => r.Text.Replace("&", "").Contains("Landscape")).Checked = true);

      this.Preview(form =>
      {
        PreviewPageInfo page = Render(form.Document)[0];

        Assert.True(page.PhysicalSize.Width > page.PhysicalSize.Height);
        // Portrait is restored so later tests get their usual page counts.
        form.Document.DefaultPageSettings.Landscape = false;
      });
    }

    [Fact]
    public void SwatchPrinter_PagesAsManyAsThePaletteNeedsEachTime()
    {
      SwatchPrinter printer = new SwatchPrinter { ColorPalette = new ColorPalette() };

      // An empty palette still prints one page.
      Assert.Single(Render(printer.Document));
      printer.ColorPalette.Update(Enumerable.Range(0, 60).Select(i => new ColorEntry(Color.FromArgb(i, i, i))));
      Assert.Equal(2, Render(printer.Document).Length);
      // A second render gives the same count, so pages are not added up across renders.
      Assert.Equal(2, Render(printer.Document).Length);
    }

    [Fact]
    public void PageBox_RefusesPageOutOfRange()
    {
      this.NewPalette(60);
      this.Preview(form =>
      {
        // Page "2" is accepted (StartPage 1), while page "3" is past the two pages and is refused.
        this.EnterPage(form, "2");
        this.EnterPage(form, "3"); // one refusal only: Mono's beeps in quick succession keep the process from ending
        Assert.Equal(1, Field<PrintPreviewControl>(form, "printControl").StartPage);
      });
    }

    [Fact]
    public void ZoomDialog_RefusesZoomOutOfRange()
    {
      List<string> messages = _program.Answer(DialogResult.OK, () =>
      {
        using (ZoomDialog dialog = new ZoomDialog(1) { ZoomLevel = 50 })
        {
          dialog.Show();
          Field<Button>(dialog, "okButton").PerformClick();
          // OK is refused with a range message and DialogResult stays None, so the dialog does not
          // close.
          Assert.Equal(DialogResult.None, dialog.DialogResult);
        }
      });

      Assert.Contains("between 10% and 1000%", messages.Single());
    }

    [Fact]
    public void Presets_SaveLoadAndReportMissingFile()
    {
      List<string> messages = _program.Answer(DialogResult.OK, () =>
      {
        using (PrintOptionsDialog dialog = new PrintOptionsDialog(new PrintSettings()))
        {
          PresetCommandBar bar = Field<PresetCommandBar>(dialog, "_presetCommandBar");
          IntegerUpDown height = Field<IntegerUpDown>(dialog, "_swatchHeightUpDown");

          dialog.Show();
          // DoEvents lets the dialog handle its pending messages after Show.
          Application.DoEvents();
          height.Value = 33;
          bar.Save("Tall");
          height.Value = 50;
          // Selecting the saved preset puts back height 33 in both the settings and the control.
          Assert.True(bar.SelectPreset("Tall"));
          Assert.Equal(33, dialog.Settings.SwatchHeight);
          Assert.Equal(33, height.Value);
          File.Delete(Path.Combine(PresetManager.PresetPath, SwatchPrinter.PresetCategory, "Tall.preset"));
          // After the preset file is deleted, selecting it fails and the message names the missing
          // file.
          Assert.False(bar.SelectPreset("Tall"));
        }
      });

      Assert.Contains("Tall.preset\" does not exist", messages.Single());
    }

    private void NewPalette(int count)
    {
      _program.Answer(DialogResult.No, () =>
      {
        ServiceManager.Current.CommandManager[typeof(NewFileCommand)].Execute(CommandSource.ApplicationApi);
        // The colours are distinct, and for 60 entries the largest channel value is 59 × 4 = 236,
        // which stays within a byte.
        _program.Form.Palette.Update(Enumerable.Range(0, count).Select(i => new ColorEntry(Color.FromArgb(i * 4, 255 - i * 4, i), "Colour " + i)));
      });
    }

    private void EnterPage(PrintPreviewForm form, string text)
    {
      Field<ToolStripTextBox>(form, "pageNumberTextBox").Text = text;
      // The private KeyDown handler is called directly with Enter and a null sender, as if the key
      // had been pressed in the page box.
      typeof(PrintPreviewForm).GetMethod("PageNumberTextBox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, new KeyEventArgs(Keys.Enter) });
    }

    private void WaitForPages(PrintPreviewForm form)
    {
      // The page count stays 0 until the preview has counted its pages. The loop waits up to 100 ×
      // 20 ms, handling messages between checks.
      for (int i = 0; i < 100 && Field<int>(form, "_pageCount") == 0; i++)
      {
        Application.DoEvents();
        System.Threading.Thread.Sleep(20);
      }
    }

    /// <summary>Runs File > Print and, once the preview has counted its pages, the steps on it; the other windows that open get `dialog`.</summary>
    private void Preview(Action<PrintPreviewForm> steps, Action<Form> dialog = null) => this.Drive(() => ((IActionProcessor)_program.Form).Execute(ApplicationAction.Print), form =>
    {
      if (form is PrintPreviewForm preview)
      {
        steps(preview);
      }
      else
      {
        dialog?.Invoke(form);
      }
    });

    /// <summary>Runs the body on the program's thread; each modal window it opens, once ready, gets `handle` and then OK (a preview is closed).</summary>
    private void Drive(Action body, Action<Form> handle)
    {
      // The first error raised by a handler is kept here and thrown after Run returns.
      Exception error = null;
      HashSet<Form> seen = new HashSet<Form>();

      _program.Run(() =>
      {
        using (Timer timer = new Timer { Interval = 100 })
        {
          timer.Tick += (sender, e) =>
          {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            // A preview is ready once it has counted its pages, and a print options dialog once
            // its preset bar has a preset manager. Any other modal form is ready at once.
            bool ready = form is PrintPreviewForm ? Field<int>(form, "_pageCount") > 0 : !(form is PrintOptionsDialog) || Field<PresetCommandBar>(form, "_presetCommandBar").PresetManager != null;

            // The set makes sure each window is handled only once, even though the timer keeps
            // firing while it is open.
            if (form != null && ready && seen.Add(form))
            {
              // BeginInvoke runs the handler after the tick returns, on the window's own thread.
              form.BeginInvoke((Action)(() =>
              {
                try
                {
                  handle(form);
                }
                catch (Exception ex)
                {
                  error = error ?? ex;
                }

                if (form is PrintPreviewForm)
                {
                  form.Close();
                }
                else
                {
                  ProgramFixture.All<Button>(form).First(b => b.Text == "OK").PerformClick();
                }
              }));
            }
          };
          timer.Start();
          body();
        }
      });

      if (error != null)
      {
        // The kept error is wrapped as the inner exception and thrown on the test's side, so the
        // test fails with its message.
        throw new Exception(error.Message, error);
      }
    }

    private static PreviewPageInfo[] Render(PrintDocument document)
    {
      // The document's own controller is put back after the render, so later printing uses it
      // again.
      PrintController controller = document.PrintController;
      PreviewPrintController preview = new PreviewPrintController();

      document.PrintController = preview;
      document.Print();
      document.PrintController = controller;

      return preview.GetPreviewPageInfo();
    }

    private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
  }
}
