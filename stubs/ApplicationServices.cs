// Stand-in for the maker's framework library Cyotek.ApplicationServices: services, settings, start-up, undo, views.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ApplicationServices.Windows.Forms;
using Cyotek.Windows.Forms;
using Microsoft.Win32;

namespace Cyotek.ApplicationServices
{
  public enum StartupMode
  {
    None,
    File
  }

  public enum CommandSource
  {
    Automatic,
    ApplicationApi,
    Menu,
    ContextMenu,
    Toolbar,
    Keyboard
  }

  public enum ViewerType
  {
    Tool,
    Document
  }

  public enum ApplicationAction
  {
    Print,
    PrintPreview,
    PageSetup,
    Undo,
    Redo,
    Cut,
    Copy,
    Paste,
    Delete
  }

  public interface IActionProcessor
  {
    bool Execute(ApplicationAction action);
  }

  public sealed class ServiceManager
  {
    private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

    public static ServiceManager Current { get; internal set; } = new ServiceManager();

    public ServicesApplication Application { get; internal set; }

    public ICommandManager CommandManager => this.GetService<ICommandManager>();

    public ApplicationSettings Settings { get; internal set; }

    public void AddService<T>(T service) => _services[typeof(T)] = service;

    public T GetService<T>() => _services.TryGetValue(typeof(T), out object service) ? (T)service : default;
  }

  public class ServicesApplication
  {
    public Form MainForm { get; private set; }

    private ApplicationForm Form => (ApplicationForm)this.MainForm;

    public IToolbar StatusBar => this.Form.StatusBar;

    public IToolbarCollection Toolbars => this.Form.Toolbars;

    public IMenu MainMenu => this.Form.MainMenu;

    public IMenuCollection ContextMenus => this.Form.ContextMenus;

    public string ProductName => this.MainForm.GetType().Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;

    public string ProductVersion => this.MainForm.GetType().Assembly.GetName().Version.ToString();

    public static void InstallNativeSearchDirectory()
    {
      // the stand-in uses no native libraries
    }

    public static void Initialize(Type mainFormType, StartupMode mode, ApplicationSettings settings, Action initialize)
    {
      ServiceManager services = ServiceManager.Current = new ServiceManager();
      ServicesApplication application = new ServicesApplication();
      ApplicationForm form;
      string fileName;

      settings.Load();
      services.Settings = settings;
      services.Application = application;
      services.AddService<ICommandManager>(new CommandManager());
      services.AddService<IViewerManager>(new ViewerManager());

      System.Windows.Forms.Application.EnableVisualStyles();

      form = (ApplicationForm)Activator.CreateInstance(mainFormType);
      application.MainForm = form;

      initialize();

      form.InitializeForm();

      fileName = mode == StartupMode.File ? Environment.GetCommandLineArgs().Skip(1).FirstOrDefault() : null;

      if (fileName == null || fileName.StartsWith("-") || !form.OpenFileAsync(fileName).Result)
      {
        form.NewFile();
      }

      System.Windows.Forms.Application.Run(form);
    }

    public void ShowExceptionDialog(Exception ex, string title, string text) => MessageWindow.Show(text + Environment.NewLine + ex.Message, title, MessageBoxIcon.Error);
  }

  public abstract class SettingsKey
  {
    public static SettingsKey DefaultSettings { get; set; }

    public abstract string GetValue(string name);

    public abstract void SetValue(string name, string value);
  }

  public class RegistrySettingsKey : SettingsKey
  {
    private const string KeyName = @"Software\Cyotek\Color Palette Editor";

    public override string GetValue(string name)
    {
      using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
      {
        return key?.GetValue(name) as string;
      }
    }

    public override void SetValue(string name, string value)
    {
      using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
      {
        key.SetValue(name, value ?? string.Empty);
      }
    }
  }

  /// <summary>Settings kept in <see cref="SettingsKey.DefaultSettings"/>, one value a public property, by its name.</summary>
  public abstract class ApplicationSettings
  {
    public string[] RecentFiles { get; set; } = new string[0];

    public int RecentFilesLimit { get; set; } = 10;

    public string Theme { get; set; } = "Light";

    public string[] ExternalTools { get; set; } = new string[0];

    public int SplitterDistance { get; set; }

    private IEnumerable<PropertyInfo> Properties => this.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite);

    public void Load()
    {
      foreach (PropertyInfo property in this.Properties)
      {
        string value = SettingsKey.DefaultSettings?.GetValue(property.Name);

        if (value != null)
        {
          this.SetValue(property.Name, value);
        }
      }
    }

    public void Save()
    {
      foreach (PropertyInfo property in this.Properties)
      {
        object value = property.GetValue(this);

        SettingsKey.DefaultSettings?.SetValue(property.Name, value is string[] lines ? string.Join("\n", lines) : TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value));
      }
    }

    public void SetValue(string name, object value)
    {
      PropertyInfo property = this.GetType().GetProperty(name);

      if (value is string text && property.PropertyType != typeof(string))
      {
        value = property.PropertyType == typeof(string[])
          ? text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)
          : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text);
      }

      property.SetValue(this, value);
    }
  }

  public static class ApplicationEnvironment
  {
    public static string UserSettingsFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cyotek", "ColorPaletteEditor");
  }

  public class UndoManager
  {
    private readonly List<Action[]> _undo = new List<Action[]>();

    private readonly List<Action[]> _redo = new List<Action[]>();

    public bool Enabled { get; set; }

    public int Capacity { get; set; } = 100;

    public bool CanUndo => _undo.Count != 0;

    public bool CanRedo => _redo.Count != 0;

    public void Add(Action undo, Action redo)
    {
      if (this.Enabled)
      {
        _undo.Add(new[] { undo, redo });
        _redo.Clear();

        while (_undo.Count > Math.Max(this.Capacity, 0))
        {
          _undo.RemoveAt(0);
        }
      }
    }

    public void Undo() => Move(_undo, _redo, 0);

    public void Redo() => Move(_redo, _undo, 1);

    private static void Move(List<Action[]> from, List<Action[]> to, int action)
    {
      if (from.Count != 0)
      {
        Action[] step = from[from.Count - 1];

        from.RemoveAt(from.Count - 1);
        to.Add(step);
        step[action]();
      }
    }
  }

  public interface IViewerManager
  {
    IList<Type> ViewTypes { get; }

    void RegisterAssembly(Assembly assembly);

    void RegisterAssemblies();
  }

  internal sealed class ViewerManager : IViewerManager
  {
    private readonly List<Assembly> _assemblies = new List<Assembly>();

    public IList<Type> ViewTypes { get; } = new List<Type>();

    public void RegisterAssembly(Assembly assembly) => _assemblies.Add(assembly);

    public void RegisterAssemblies()
    {
      foreach (Type type in _assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract && typeof(ApplicationView).IsAssignableFrom(t)))
      {
        this.ViewTypes.Add(type);
      }
    }
  }

  /// <summary>A view shown in one of the main window's <see cref="TabbedViewHost"/>s.</summary>
  public abstract class ApplicationView : UserControl
  {
    public abstract ViewerType ViewType { get; }

    protected internal virtual void OnFileChanged(EventArgs e)
    {
    }

    protected internal virtual void OnSettingsReloaded()
    {
    }
  }
}
