// Stand-in for the maker's framework library Cyotek.ApplicationServices.Windows.Forms.Commands: the add-in manager.
using System.Linq;
using System.Windows.Forms;
using Cyotek.ApplicationServices.Commands;
using Cyotek.Windows.Forms;

namespace Cyotek.ApplicationServices.Windows.Forms.Commands
{
  /// <summary>Lists the loaded plug-in assemblies and what each adds.</summary>
  public class AddinManagerCommand : Command
  {
    public AddinManagerCommand()
      : base("&Add-in manager...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      string text = string.Join("\n", PluginManager.Assemblies.Select(a => string.Format("{0} {1}: {2}", a.GetName().Name, a.GetName().Version, PluginManager.Addins.TryGetValue(a, out string[] names) ? string.Join(", ", names) : string.Empty)));

      MessageWindow.Show(text.Length != 0 ? text : TranslationProvider.Translate("NoAddins"), TranslationProvider.Translate("Add-in manager"), MessageBoxIcon.Information);
    }
  }
}
