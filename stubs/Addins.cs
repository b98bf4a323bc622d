// Stand-in for the maker's framework library Cyotek.ApplicationServices.Windows.Forms.Commands: the add-in manager.
using Cyotek.ApplicationServices.Commands;

namespace Cyotek.ApplicationServices.Windows.Forms.Commands
{
  public class AddinManagerCommand : Command
  {
    public AddinManagerCommand()
      : base("&Add-in manager...")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
    }
  }
}
