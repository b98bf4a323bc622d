// Stand-in for the maker's framework library Cyotek.Windows.Forms.IndirectUi: settings described for an options dialog.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyotek.Windows.Forms.IndirectUi
{
  public class UiSettingGroupPageCollection : Collection<UiSettingGroupPage>
  {
  }

  public class UiSettingGroupPage
  {
    public UiSettingGroupPage(string name, string text, string icon)
    {
      this.Name = name;
      this.Text = text;
      this.Icon = icon;
    }

    public string Name { get; }

    public string Text { get; }

    public string Icon { get; }

    public List<UiSettingGroup> Groups { get; } = new List<UiSettingGroup>();
  }

  public class UiSettingGroup
  {
    public UiSettingGroup(string name, string text)
    {
      this.Name = name;
      this.Text = text;
    }

    public string Name { get; }

    public string Text { get; }

    public List<UiSetting> Settings { get; } = new List<UiSetting>();
  }

  public abstract class UiSetting
  {
    public string Name { get; set; }

    public string Text { get; set; }

    public string HintText { get; set; }

    public string HelpTopic { get; set; }

    public abstract object ObjectValue { get; set; }
  }

  public abstract class UiSetting<T> : UiSetting
  {
    public T Value { get; set; }

    public override object ObjectValue
    {
      get => this.Value;
      set => this.Value = (T)value;
    }
  }

  public class BooleanUiSetting : UiSetting<bool>
  {
  }

  public class IntegerUiSetting : UiSetting<int>
  {
    public int Minimum { get; set; }

    public int Maximum { get; set; } = int.MaxValue;
  }

  public class StringUiSetting : UiSetting<string>
  {
    public bool MultiLine { get; set; }
  }

  public class StringListUiSetting : UiSetting<string[]>
  {
  }

  public class EnumUiSetting<T> : UiSetting<T>
    where T : struct
  {
  }
}
