// Stand-in for the maker's framework library Cyotek.ApplicationServices.Commands: commands and the command manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyotek.ApplicationServices.Windows.Forms;
using Cyotek.Windows.Forms;

namespace Cyotek.ApplicationServices.Commands
{
  public interface ICommand
  {
    string Text { get; set; }

    void Execute(CommandSource source, params object[] args);
  }

  /// <summary>A command that offers a list of choices; the chosen one is passed to Execute.</summary>
  public interface IListCommand : ICommand
  {
    IEnumerable<string> Items { get; }
  }

  public interface ICommandManager
  {
    ICommand this[Type type] { get; }

    void Add(ICommand command);

    void RegisterAssembly(Assembly assembly);

    void RegisterAssemblies();
  }

  internal sealed class CommandManager : ICommandManager
  {
    private readonly List<Assembly> _assemblies = new List<Assembly>();

    private readonly Dictionary<Type, ICommand> _commands = new Dictionary<Type, ICommand>();

    public ICommand this[Type type] => _commands[type];

    public void Add(ICommand command) => _commands[command.GetType()] = command;

    public void RegisterAssembly(Assembly assembly) => _assemblies.Add(assembly);

    public void RegisterAssemblies()
    {
      foreach (Type type in _assemblies.Distinct().SelectMany(a => a.GetTypes()))
      {
        if (!type.IsAbstract && typeof(ICommand).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null && !_commands.ContainsKey(type))
        {
          this.Add((ICommand)Activator.CreateInstance(type));
        }
      }
    }
  }

  public abstract class Command : ICommand
  {
    protected Command(string text)
    {
      this.Text = TranslationProvider.Translate(text);
    }

    public string Text { get; set; }

    protected static ApplicationForm Form => (ApplicationForm)ServiceManager.Current.Application.MainForm;

    public abstract void Execute(CommandSource source, params object[] args);
  }

  /// <summary>A command that works on a file: the file name is the first argument, else the user is asked.</summary>
  public abstract class FileCommand : Command
  {
    protected FileCommand(string text)
      : base(text)
    {
    }

    public string Filter { get; set; }

    public string DefaultExtension { get; set; }

    public int FilterIndex { get; private set; }

    protected string GetFileName(object[] args, FileDialog dialog)
    {
      string result = args.Length != 0 ? args[0] as string : null;

      if (result == null)
      {
        using (dialog)
        {
          dialog.Filter = this.Filter;
          dialog.DefaultExt = this.DefaultExtension;
          result = dialog.ShowDialog(Form) == DialogResult.OK ? dialog.FileName : null;
          this.FilterIndex = dialog.FilterIndex;
        }
      }
      else
      {
        this.FilterIndex = 0;
      }

      return result;
    }
  }

  public class OpenFileCommand : FileCommand
  {
    public OpenFileCommand(string text)
      : base(text)
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      string fileName = this.GetFileName(args, new OpenFileDialog());

      if (fileName != null)
      {
        _ = Form.OpenFileAsync(fileName);
      }
    }
  }

  public class NewFileCommand : Command
  {
    public NewFileCommand()
      : base("&New")
    {
    }

    public override void Execute(CommandSource source, params object[] args) => Form.NewFile();
  }

  public class ExitCommand : Command
  {
    public ExitCommand()
      : base("E&xit")
    {
    }

    public override void Execute(CommandSource source, params object[] args) => Form.Close();
  }

  public class RecentFilesCommand : Command
  {
    public RecentFilesCommand()
      : base("&Recent files")
    {
    }

    public override void Execute(CommandSource source, params object[] args)
    {
      string fileName = args.Length != 0 ? (string)args[0] : null;

      if (fileName != null && !File.Exists(fileName))
      {
        MessageWindow.Show(TranslationProvider.TranslateFormat("FileNoLongerExists", fileName), TranslationProvider.Translate("FileNotFound"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        Form.RemoveRecentFile(fileName);
      }
      else if (fileName != null)
      {
        _ = Form.OpenFileAsync(fileName);
      }
    }
  }

  /// <summary>Hands its action to the active view, then to the main form.</summary>
  public abstract class ActionCommand : Command
  {
    private readonly ApplicationAction _action;

    protected ActionCommand(ApplicationAction action, string text)
      : base(text)
    {
      _action = action;
    }

    public override void Execute(CommandSource source, params object[] args) => Form.ExecuteAction(_action);
  }

  public class EditUndoCommand : ActionCommand
  {
    public EditUndoCommand()
      : base(ApplicationAction.Undo, "&Undo")
    {
    }
  }

  public class EditRedoCommand : ActionCommand
  {
    public EditRedoCommand()
      : base(ApplicationAction.Redo, "&Redo")
    {
    }
  }

  public class EditCutCommand : ActionCommand
  {
    public EditCutCommand()
      : base(ApplicationAction.Cut, "Cu&t")
    {
    }
  }

  public class EditCopyCommand : ActionCommand
  {
    public EditCopyCommand()
      : base(ApplicationAction.Copy, "&Copy")
    {
    }
  }

  public class EditPasteCommand : ActionCommand
  {
    public EditPasteCommand()
      : base(ApplicationAction.Paste, "&Paste")
    {
    }
  }

  public class EditDeleteCommand : ActionCommand
  {
    public EditDeleteCommand()
      : base(ApplicationAction.Delete, "&Delete")
    {
    }
  }
}
