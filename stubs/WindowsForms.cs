// Stand-in for the maker's framework library Cyotek.Windows.Forms: dialogs, message windows and small controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Cyotek.Windows.Forms
{
  public class CyotekForm : Form
  {
    public bool AutoSaveLayout { get; set; }

    public string HelpTopic { get; set; }
  }

  public class Dialog : CyotekForm
  {
    public Dialog()
    {
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.StartPosition = FormStartPosition.CenterParent;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.ShowInTaskbar = false;
    }

    public bool Run() => this.ShowDialog(Application.OpenForms.Count != 0 ? Application.OpenForms[0] : null) == DialogResult.OK;
  }

  /// <summary>A message box of the framework's own, as a form, so that it can be closed like any other window.</summary>
  public class MessageWindow : Dialog
  {
    private MessageWindow(string text, string caption, MessageBoxButtons buttons)
    {
      FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };

      this.Message = text;
      this.Text = caption;
      this.ClientSize = new Size(380, 140);
      this.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Padding = new Padding(12) });
      this.Controls.Add(panel);

      foreach (DialogResult result in GetResults(buttons).Reverse())
      {
        panel.Controls.Add(new Button { Text = result.ToString(), DialogResult = result });
      }

      this.AcceptButton = (IButtonControl)panel.Controls[panel.Controls.Count - 1];
    }

    public string Message { get; }

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
      using (MessageWindow window = new MessageWindow(text, caption, buttons))
      {
        return window.ShowDialog(Application.OpenForms.Count != 0 ? Application.OpenForms[0] : null);
      }
    }

    public static DialogResult Show(string text, string caption, MessageBoxIcon icon) => Show(text, caption, MessageBoxButtons.OK, icon);

    public static DialogResult Show(Exception exception) => Show(exception.Message, TranslationProvider.Translate("Error"), MessageBoxIcon.Error);

    public static bool Confirm(string text, string caption) => Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

    private static DialogResult[] GetResults(MessageBoxButtons buttons)
    {
      switch (buttons)
      {
        case MessageBoxButtons.OKCancel:
          return new[] { DialogResult.OK, DialogResult.Cancel };
        case MessageBoxButtons.YesNo:
          return new[] { DialogResult.Yes, DialogResult.No };
        case MessageBoxButtons.YesNoCancel:
          return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
        default:
          return new[] { DialogResult.OK };
      }
    }
  }

  public static class TranslationServices
  {
    public static void T(Control control, string key) => control.Text = TranslationProvider.Translate(key);

    public static void T(Control control, string key, char mnemonic) => control.Text = TranslationProvider.Translate(key, mnemonic);

    public static void T(ToolStripItem item, string key) => item.Text = TranslationProvider.Translate(key);

    public static void T(ToolStripItem item, string key, char mnemonic) => item.Text = TranslationProvider.Translate(key, mnemonic);
  }

  /// <summary>A button showing a colour; a click picks another.</summary>
  public class ColorButton : Button
  {
    private Color _color = Color.Black;

    public event EventHandler ColorChanged;

    public Color Color
    {
      get => _color;
      set
      {
        _color = value;
        this.Invalidate();
        this.ColorChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);

      using (ColorDialog dialog = new ColorDialog { Color = _color })
      {
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          this.Color = dialog.Color;
        }
      }
    }

    protected override void OnPaint(PaintEventArgs pevent)
    {
      base.OnPaint(pevent);

      using (Brush brush = new SolidBrush(_color))
      {
        pevent.Graphics.FillRectangle(brush, 6, 6, this.Width - 13, this.Height - 13);
      }
    }
  }

  public class IntegerUpDown : NumericUpDown
  {
    [DefaultValue(0)]
    public new int Value
    {
      get => (int)base.Value;
      set => base.Value = value;
    }
  }

  public class ToolStrip : System.Windows.Forms.ToolStrip
  {
  }

  public class SplitContainer : System.Windows.Forms.SplitContainer
  {
    /// <summary>The panel that can be collapsed.</summary>
    public FixedPanel TogglePanel { get; set; }
  }

  public class ErrorProvider : System.Windows.Forms.ErrorProvider
  {
    public ErrorProvider(IContainer container)
      : base(container)
    {
    }

    public void ClearError(Control control) => this.SetError(control, string.Empty);
  }

  public class FontDialog : System.Windows.Forms.FontDialog
  {
  }
}
