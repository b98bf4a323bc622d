/*
 * Gives every palette command its access to the application, the settings and the Edit color view,
 * and supplies the small prompt dialog the commands use. Each accessor resolves through
 * ServiceManager.Current or the form on every use. Ask lets a command run without the user when
 * its first argument carries the answer; otherwise it builds a dialog around one input control and
 * returns that control's text when the dialog is accepted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices.Views;
using Cyotek.Windows.Forms;

namespace Cyotek.ColorPaletteEditor.ApplicationServices.Commands
{
  /// <summary>A command on the open palette.</summary>
  public abstract class PaletteCommand : Command
  {
    protected PaletteCommand(string text)
      : base(text)
    {
    }

    protected static IPaletteEditorApplication App => ServiceManager.Current.GetService<IPaletteEditorApplication>();

    /// <summary>
    /// The cast requires the settings object to implement IPaletteEditorSettings, as
    /// PaletteEditorAppSettings does.
    /// </summary>
    protected static IPaletteEditorSettings Settings => (IPaletteEditorSettings)ServiceManager.Current.Settings;

    /// <summary>
    /// First throws when the form has no EditColorView, so commands that use this need that view to
    /// exist.
    /// </summary>
    protected static EditColorView EditColorView => Form.Views.OfType<EditColorView>().First();
  }

  /// <summary>Asks the user a question, unless the command's arguments already answer it.</summary>
  internal static class Ask
  {
    /// <summary>The answer, or null when the user cancels.</summary>
    public static string Text(object[] args, string caption, string prompt, string value = null) => args.Length != 0 ? args[0]?.ToString() : Show(caption, prompt, new TextBox { Text = value });

    /// <summary>The chosen item, or null when the user cancels.</summary>
    public static string Choose(object[] args, string caption, string prompt, IEnumerable<string> items)
    {
      ComboBox comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

      comboBox.Items.AddRange(items.Cast<object>().ToArray());
      // The first item is preselected, so accepting the dialog at once returns it rather than
      // empty text.
      comboBox.SelectedIndex = comboBox.Items.Count != 0 ? 0 : -1;

      // The combo box is built even when the argument already answers the question.
      return args.Length != 0 ? args[0]?.ToString() : Show(caption, prompt, comboBox);
    }

    private static string Show(string caption, string prompt, Control input)
    {
      using (Dialog dialog = new Dialog { Text = TranslationProvider.Translate(caption), ClientSize = new System.Drawing.Size(320, 100) })
      {
        // Both buttons carry a DialogResult, and with AcceptButton and CancelButton set, Enter and
        // Escape press them.
        Button okButton = new Button { Text = TranslationProvider.Translate("OK"), DialogResult = DialogResult.OK, Location = new System.Drawing.Point(152, 68) };
        Button cancelButton = new Button { Text = TranslationProvider.Translate("Cancel"), DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(236, 68) };

        input.SetBounds(12, 32, 296, 24);
        dialog.Controls.AddRange(new Control[] { new Label { Text = TranslationProvider.Translate(prompt), Location = new System.Drawing.Point(12, 10), AutoSize = true }, input, okButton, cancelButton });
        dialog.AcceptButton = okButton;
        dialog.CancelButton = cancelButton;

        // For a DropDownList combo box, Text is the selected item's text.
        return dialog.Run() ? input.Text : null;
      }
    }
  }
}
