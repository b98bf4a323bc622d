// Stand-in for the maker's framework library Cyotek.ApplicationServices.Windows.Forms.Commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ApplicationServices.Windows.Forms.Commands;
using Cyotek.Windows.Forms;
using Cyotek.Windows.Forms.IndirectUi;

namespace Cyotek.ApplicationServices.Windows.Forms.Commands
{
  public class PrintCommand : ActionCommand
  {
    public PrintCommand()
      : base(ApplicationAction.Print, "&Print...")
    {
    }
  }

  public class PageSetupCommand : ActionCommand
  {
    public PageSetupCommand()
      : base(ApplicationAction.PageSetup, "Page set&up...")
    {
    }
  }

  public class ToolsOptionsCommand : Command
  {
    public ToolsOptionsCommand()
      : base("&Options...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      Form.ShowOptions("Settings");

      using (OptionsDialog dialog = new OptionsDialog(ServiceManager.Current.GetService<UiSettingGroupPageCollection>()))
      {
        if (dialog.Run())
        {
          Form.ReloadSettings();
          Theme.Apply(Form, Form.Settings.Theme);
        }
      }
    }
  }

  public class ExternalToolsConfigurationCommand : Command
  {
    public ExternalToolsConfigurationCommand()
      : base("&External tools...")
    {
    }

    /// <summary>Sets the tools (one "title|command|arguments" an argument, {file} standing for the open file's name), else edits them in a dialog.</summary>
    public override void Execute(CommandSource source, params object[] args)
    {
      if (args.Length != 0)
      {
        Form.Settings.ExternalTools = args.Cast<string>().ToArray();
        Form.Settings.Save();
      }
      else
      {
        UiSettingGroup group = new UiSettingGroup("Tools", this.Text.Replace("&", string.Empty).TrimEnd('.'));

        group.Settings.Add(new StringListUiSetting { Name = nameof(ApplicationSettings.ExternalTools), Text = TranslationProvider.Translate("Tools:"), Value = Form.Settings.ExternalTools, HintText = TranslationProvider.Translate("ExternalToolsHint") });

        using (OptionsDialog dialog = new OptionsDialog(new[] { new UiSettingGroupPage("Tools", group.Text, null) { Groups = { group } } }))
        {
          dialog.Run();
        }
      }
    }
  }

  public class AlwaysOnTopToggleCommand : Command, IToggleCommand
  {
    public AlwaysOnTopToggleCommand()
      : base("Always on &top")
    {
    }

    public bool Checked => Form.TopMost;

    public override void Execute(CommandSource source, params object[] args) => Form.TopMost = !Form.TopMost;
  }

  public class StatusBarToggleCommand : Command, IToggleCommand
  {
    public StatusBarToggleCommand()
      : base("&Status bar")
    {
    }

    public bool Checked => Form.StatusStrip.Visible;

    public override void Execute(CommandSource source, params object[] args) => Form.StatusStrip.Visible = !Form.StatusStrip.Visible;
  }

  public class ThemeCommand : Command
  {
    public ThemeCommand()
      : base("T&heme")
    {
    }

    /// <summary>Recolours the window with the theme named by args[0] and keeps it.</summary>
    public override void Execute(CommandSource source, params object[] args)
    {
      if (args.Length != 0)
      {
        Form.Settings.Theme = (string)args[0];
        Form.Settings.Save();
        Theme.Apply(Form, Form.Settings.Theme);
      }
    }
  }

  public class ViewListCommand : Command
  {
    public ViewListCommand()
      : base("&Views")
    {
    }

    private IMenu _menu;

    /// <summary>The menu holding this command's item; when it opens, the item lists the views.</summary>
    public IMenu Menu
    {
      get => _menu;
      set
      {
        _menu = value;
        Form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.DropDownItems == value.Items).DropDownOpening += (sender, e) =>
        {
          ToolStripMenuItem item = _menu.Items.OfType<ToolStripMenuItem>().First(i => i.Tag == this);

          item.DropDownItems.Clear();

          foreach (ApplicationView view in Form.Views)
          {
            item.DropDownItems.Add(view.Text, null, (s, a) => this.Execute(CommandSource.Menu, view.Name));
          }
        };
      }
    }

    /// <summary>Brings the view named by args[0] to the front.</summary>
    public override void Execute(CommandSource source, params object[] args)
    {
      if (args.Length != 0)
      {
        Form.ActivateView((string)args[0]);
      }
    }
  }

  public class AboutCommand : Command
  {
    public AboutCommand()
      : base("&About...")
    {
    }

    /// <summary>Shows the name and version of the product (the main window's assembly).</summary>
    public override void Execute(CommandSource source, params object[] args)
    {
      ServicesApplication application = ServiceManager.Current.Application;

      MessageWindow.Show(string.Format("{0}\n{1} {2}", application.ProductName, TranslationProvider.Translate("Version"), application.ProductVersion), this.Text.Replace("&", string.Empty).TrimEnd('.'), MessageBoxIcon.Information);
    }
  }
}

namespace Cyotek.ApplicationServices.Windows.Forms
{
  public static class CommandBars
  {
    public static void CreateHelpMenu() => ServiceManager.Current.Application.MainMenu.AddMenu("menu.Help", TranslationProvider.Translate("&Help")).AddMenuItem(ServiceManager.Current.CommandManager[typeof(AboutCommand)]);
  }

  public enum ThemeName
  {
    Light,
    Dark
  }

  /// <summary>Colours the window, its tool strips and their panels, and the views' tab pages; the other controls take their colours.</summary>
  public static class Theme
  {
    public static void Apply(Form form, string name)
    {
      bool dark = name == nameof(ThemeName.Dark);

      Color back = dark ? Color.FromArgb(45, 45, 48) : Color.Empty;
      Color fore = dark ? Color.Gainsboro : Color.Empty;

      foreach (Control control in new[] { form }.Concat(ApplicationForm.GetControls(form).Where(c => c is System.Windows.Forms.ToolStrip || c is ToolStripPanel || c is ToolStripContentPanel || c is TabPage)))
      {
        // Mono's tool strips hide Control's colours with their own, which have no ambient default
        if (control is System.Windows.Forms.ToolStrip strip)
        {
          strip.BackColor = dark ? back : SystemColors.Control;
          strip.ForeColor = dark ? fore : SystemColors.ControlText;

          if (dark)
          {
            strip.Renderer = new Renderer();
          }
          else
          {
            strip.RenderMode = strip is StatusStrip ? ToolStripRenderMode.System : ToolStripRenderMode.ManagerRenderMode;
          }
        }
        else
        {
          control.BackColor = back;
          control.ForeColor = fore;
        }
      }
    }

    /// <summary>Paints a tool strip in its own colours (Mono's renderers paint their own).</summary>
    private sealed class Renderer : ToolStripProfessionalRenderer
    {
      protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
      {
        using (Brush brush = new SolidBrush(e.BackColor))
        {
          e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }
      }

      // a selected or pressed item keeps the light highlight: its text stays dark
      protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
      {
        if (e.Item.Selected || e.Item.Pressed)
        {
          e.TextColor = SystemColors.ControlText;
        }

        base.OnRenderItemText(e);
      }
    }
  }

  /// <summary>Lists the recent files; choosing one runs the command with its name.</summary>
  public class MruCommandToolStripMenuItem : ToolStripMenuItem
  {
    public MruCommandToolStripMenuItem(RecentFilesCommand command)
    {
      this.DropDownItems.Add(string.Empty);
      this.DropDownOpening += (sender, e) =>
      {
        this.DropDownItems.Clear();

        foreach (string fileName in ServiceManager.Current.Settings.RecentFiles)
        {
          this.DropDownItems.Add(Path.GetFileName(fileName), null, (s, a) => command.Execute(CommandSource.Menu, fileName)).ToolTipText = fileName;
        }
      };
    }
  }

  /// <summary>Lists the external tools (Settings.ExternalTools); choosing one starts it with the open file's name for {file}.</summary>
  public class ExternalToolCommandToolStripMenuItem : ToolStripMenuItem
  {
    public ExternalToolCommandToolStripMenuItem()
      : base(TranslationProvider.Translate("&Run tool"))
    {
      this.DropDownItems.Add(string.Empty);
      this.DropDownOpening += (sender, e) =>
      {
        this.DropDownItems.Clear();

        foreach (string[] tool in ServiceManager.Current.Settings.ExternalTools.Select(t => t.Split('|')))
        {
          this.DropDownItems.Add(tool[0], null, (s, a) => Start(tool[1], tool.Length > 2 ? tool[2] : string.Empty));
        }
      };
    }

    private static void Start(string command, string arguments)
    {
      try
      {
        Process.Start(new ProcessStartInfo(command, arguments.Replace("{file}", ((ApplicationForm)ServiceManager.Current.Application.MainForm).FileName)) { UseShellExecute = false })?.Dispose();
      }
      catch (Exception ex)
      {
        MessageWindow.Show(ex);
      }
    }
  }

  /// <summary>Lists the themes; choosing one runs <see cref="ThemeCommand"/> with its name.</summary>
  public class ThemeCommandToolStripMenuItem : ToolStripMenuItem
  {
    public ThemeCommandToolStripMenuItem()
    {
      foreach (string name in Enum.GetNames(typeof(ThemeName)))
      {
        this.DropDownItems.Add(TranslationProvider.Translate(name), null, (sender, e) => ServiceManager.Current.CommandManager[typeof(ThemeCommand)].Execute(CommandSource.Menu, name)).Name = name;
      }

      this.DropDownOpening += (sender, e) =>
      {
        foreach (ToolStripMenuItem item in this.DropDownItems)
        {
          item.Checked = item.Name == ServiceManager.Current.Settings.Theme;
        }
      };
    }
  }
}

namespace Cyotek.ApplicationServices.Windows.Forms.Settings
{
  using Cyotek.Windows.Forms.IndirectUi;

  public static class SettingsPages
  {
    public static UiSettingGroupPage CreateGeneralPage()
    {
      UiSettingGroup group = new UiSettingGroup("RecentFiles", TranslationProvider.Translate("Recent files"));

      group.Settings.Add(new IntegerUiSetting { Name = nameof(ApplicationSettings.RecentFilesLimit), Text = TranslationProvider.Translate("Number of files to list:", 'n'), Value = ServiceManager.Current.Settings.RecentFilesLimit, Minimum = 0, Maximum = 50 });

      return new UiSettingGroupPage("General", TranslationProvider.Translate("General"), null) { Groups = { group } };
    }

    public static UiSettingGroupPage CreateAppearancePage()
    {
      UiSettingGroup group = new UiSettingGroup("Theme", TranslationProvider.Translate("Theme"));

      Enum.TryParse(ServiceManager.Current.Settings.Theme, out ThemeName theme);
      group.Settings.Add(new EnumUiSetting<ThemeName> { Name = nameof(ApplicationSettings.Theme), Text = TranslationProvider.Translate("Theme:", 't'), Value = theme });

      return new UiSettingGroupPage("Appearance", TranslationProvider.Translate("Appearance"), null) { Groups = { group } };
    }
  }
}
