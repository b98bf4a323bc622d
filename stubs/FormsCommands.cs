// Stand-in for the maker's framework library Cyotek.ApplicationServices.Windows.Forms.Commands.
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Cyotek.ApplicationServices.Commands;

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
    }
  }

  public class ExternalToolsConfigurationCommand : Command
  {
    public ExternalToolsConfigurationCommand()
      : base("&External tools...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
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

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }

  public class ViewListCommand : Command
  {
    public ViewListCommand()
      : base("&Views")
    {
    }

    public IMenu Menu { get; set; }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }
}

namespace Cyotek.ApplicationServices.Windows.Forms
{
  public static class CommandBars
  {
    public static void CreateHelpMenu()
    {
    }
  }

  public static class Theme
  {
    public static void Apply(Form form, string name)
    {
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

  public class ExternalToolCommandToolStripMenuItem : ToolStripMenuItem
  {
  }

  public class ThemeCommandToolStripMenuItem : ToolStripMenuItem
  {
  }
}

namespace Cyotek.ApplicationServices.Windows.Forms.Settings
{
  using Cyotek.Windows.Forms.IndirectUi;

  public static class SettingsPages
  {
    public static UiSettingGroupPage CreateGeneralPage() => new UiSettingGroupPage("General", TranslationProvider.Translate("General"), null);

    public static UiSettingGroupPage CreateAppearancePage() => new UiSettingGroupPage("Appearance", TranslationProvider.Translate("Appearance"), null);
  }
}
