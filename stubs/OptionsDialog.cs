// Stand-in for the maker's framework options dialog: shows settings pages (Cyotek.Windows.Forms.IndirectUi) as controls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.Windows.Forms.IndirectUi;

namespace Cyotek.Windows.Forms
{
  /// <summary>A tab per page, a control per setting (named as the setting); OK writes every value to the settings by its name and saves them.</summary>
  public class OptionsDialog : Dialog
  {
    private readonly Dictionary<string, Func<string>> _values = new Dictionary<string, Func<string>>();

    public OptionsDialog(IEnumerable<UiSettingGroupPage> pages)
    {
      TabControl tabs = new TabControl { Dock = DockStyle.Fill };
      FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
      Button cancel = new Button { Text = TranslationProvider.Translate("Cancel"), DialogResult = DialogResult.Cancel };
      Button ok = new Button { Text = TranslationProvider.Translate("OK"), DialogResult = DialogResult.OK };

      this.Text = TranslationProvider.Translate("Options");
      this.ClientSize = new Size(460, 440);

      foreach (UiSettingGroupPage page in pages)
      {
        FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        foreach (UiSettingGroup group in page.Groups)
        {
          panel.Controls.Add(new Label { Text = group.Text, AutoSize = true, Font = new Font(this.Font, FontStyle.Bold), Margin = new Padding(3, 9, 3, 3) });

          foreach (UiSetting setting in group.Settings)
          {
            this.AddSetting(panel, setting);
          }
        }

        tabs.TabPages.Add(new TabPage(page.Text) { Name = page.Name, Controls = { panel } });
      }

      buttons.Controls.Add(cancel);
      buttons.Controls.Add(ok);
      this.Controls.Add(tabs);
      this.Controls.Add(buttons);
      this.AcceptButton = ok;
      this.CancelButton = cancel;
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      base.OnFormClosed(e);

      if (this.DialogResult == DialogResult.OK)
      {
        foreach (KeyValuePair<string, Func<string>> value in _values)
        {
          ServiceManager.Current.Settings.SetValue(value.Key, value.Value());
        }

        ServiceManager.Current.Settings.Save();
      }
    }

    private void AddSetting(FlowLayoutPanel panel, UiSetting setting)
    {
      Control control;

      if (setting is BooleanUiSetting boolean)
      {
        CheckBox checkBox = new CheckBox { Text = setting.Text, Checked = boolean.Value, AutoSize = true };

        _values[setting.Name] = () => checkBox.Checked.ToString();
        control = checkBox;
      }
      else
      {
        panel.Controls.Add(new Label { Text = setting.Text, AutoSize = true });

        if (setting is IntegerUiSetting integer)
        {
          IntegerUpDown upDown = new IntegerUpDown { Minimum = integer.Minimum, Maximum = integer.Maximum };

          upDown.Value = Math.Min(Math.Max(integer.Value, integer.Minimum), integer.Maximum);
          _values[setting.Name] = () => upDown.Value.ToString(CultureInfo.InvariantCulture);
          control = upDown;
        }
        else if (setting.ObjectValue is Enum value)
        {
          ComboBox comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

          comboBox.Items.AddRange(Enum.GetValues(value.GetType()).Cast<object>().ToArray());
          comboBox.SelectedItem = value;
          _values[setting.Name] = () => comboBox.SelectedItem.ToString();
          control = comboBox;
        }
        else
        {
          bool list = setting is StringListUiSetting;
          TextBox textBox = new TextBox { Multiline = list || ((StringUiSetting)setting).MultiLine, ScrollBars = ScrollBars.Vertical, Width = 400 };

          textBox.Height = textBox.Multiline ? 80 : textBox.Height;
          textBox.Text = list ? string.Join(Environment.NewLine, (string[])setting.ObjectValue) : (string)setting.ObjectValue;
          _values[setting.Name] = () => textBox.Text;
          control = textBox;
        }
      }

      control.Name = setting.Name;
      panel.Controls.Add(control);

      if (setting.HintText != null)
      {
        panel.Controls.Add(new Label { Text = setting.HintText, AutoSize = true, ForeColor = SystemColors.GrayText });
      }
    }
  }
}
