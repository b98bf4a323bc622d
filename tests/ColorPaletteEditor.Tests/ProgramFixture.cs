/*
 * Runs the editor's real entry point on a separate STA thread in the test process and exposes its
 * main form to tests. The constructor points the home variables at a fresh temporary folder before
 * Start polls for a new visible form. Run and Answer marshal work onto the program's thread.
 * Restart and Dispose close the form, declining prompts, then wait for that thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ColorPaletteEditor.Client;
using Cyotek.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cyotek.ColorPaletteEditor.Tests
{
  /// <summary>The program as Startup.Main joins it, running on its own STA thread, with its own home folder (settings, registry).</summary>
  public sealed class ProgramFixture : IDisposable
  {
    private Thread _thread;

    public ProgramFixture()
    {
      this.Folder = Path.Combine(Path.GetTempPath(), "cpe-tests-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(this.Folder);
      // These are set before the program starts so anything it resolves through HOME or
      // XDG_CONFIG_HOME lands in the temporary folder. They are process-wide, so tests sharing
      // them must not run in parallel.
      Environment.SetEnvironmentVariable("HOME", this.Folder);
      Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(this.Folder, ".config"));
      this.Start();
    }

    public string Folder { get; }

    public MainForm Form { get; private set; }

    public string File(string name, params string[] lines)
    {
      string fileName = Path.Combine(this.Folder, name);

      System.IO.File.WriteAllLines(fileName, lines);

      return fileName;
    }

    /// <summary>The controls of type T within the parent, at any depth.</summary>
    public static IEnumerable<T> All<T>(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => All<T>(c).Concat(c is T t ? new[] { t } : new T[0]));

    public T Run<T>(Func<T> body) => (T)this.Form.Invoke(body);

    public void Run(Action body) => this.Form.Invoke(body);

    /// <summary>Runs the body on the program's thread, answering each modal window it opens (other than messages, with fill where given); returns their messages.</summary>
    public List<string> Answer(DialogResult answer, Action body, Action<Form> fill = null)
    {
      List<string> messages = new List<string>();

      this.Run(() =>
      {
        // A WinForms timer ticks on this thread's message loop, so it still fires while body is
        // blocked inside a modal dialog's own loop. It is disposed once body returns.
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
        {
          timer.Tick += (sender, e) =>
          {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);

            if (dialog != null)
            {
              messages.Add((dialog as MessageWindow)?.Message ?? dialog.Text);

              if (fill == null || dialog is MessageWindow)
              {
                // Setting DialogResult on a modal form closes it and hands answer back to the code
                // that opened it.
                dialog.DialogResult = answer;
              }
              else
              {
                fill(dialog);
              }
            }
          };
          timer.Start();
          body();
        }
      });

      return messages;
    }

    /// <summary>Closes the program (as File > Exit, discarding changes) and starts it again.</summary>
    public void Restart()
    {
      this.Answer(DialogResult.No, () => this.Form.Close());
      _thread.Join();
      this.Start();
    }

    public void Dispose()
    {
      this.Answer(DialogResult.No, () => this.Form.Close());
      // The wait is bounded so a hung program cannot stall teardown.
      _thread.Join(10000);
    }

    private void Start()
    {
      MainForm previous = this.Form;

      _thread = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
      _thread.SetApartmentState(ApartmentState.STA);
      _thread.Start();

      // Waits at most 600 × 50 ms = 30 s for a form that is new (not the one from before a
      // restart), has a handle and is shown.
      for (int i = 0; i < 600 && (this.Form == null || this.Form == previous || !this.Form.IsHandleCreated || !this.Form.Visible); i++)
      {
        Thread.Sleep(50);
        this.Form = ServiceManager.Current.Application?.MainForm as MainForm;
      }

      Thread.Sleep(200);
    }
  }

  [CollectionDefinition("Program")]
  public class ProgramCollection : ICollectionFixture<ProgramFixture>
  {
  }
}
