// Stand-in for the maker's framework library Cyotek.ApplicationServices.Windows.Forms: the main window base class.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyotek.ApplicationServices.Commands;
using Cyotek.Windows.Forms;

namespace Cyotek.ApplicationServices.Windows.Forms
{
  public enum OpenFileResult
  {
    Failed,
    Success,
    CloseAndAppendExisting
  }

  public class OptionDialogInitializationEventArgs : EventArgs
  {
    public OptionDialogInitializationEventArgs(string name)
    {
      this.Name = name;
    }

    public string Name { get; }
  }

  public class ApplicationForm : Form
  {
    private readonly Dictionary<string, Func<string, Task>> _dropHandlers = new Dictionary<string, Func<string, Task>>(StringComparer.OrdinalIgnoreCase);

    private readonly MenuStrip _menuStrip = new MenuStrip();

    private ToolStripContainer _toolStripContainer;

    private string _fileName;

    private bool _isDirty;

    private FileCommand _saveCommand;

    public ApplicationForm()
    {
      this.StatusStrip = new StatusStrip();
      this.StatusStrip.Items.Add(new ToolStripStatusLabel { Name = "Status", Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
      this.StatusBar = new Toolbar(this.StatusStrip);
      this.MainMenu = new CommandMenu(_menuStrip.Items, this);
      this.Toolbars = new ToolbarCollection(this);
      this.ContextMenus = new MenuCollection(this);
      this.MainMenuStrip = _menuStrip;
      this.Controls.Add(this.StatusStrip);
      this.AllowDrop = true;
    }

    public ServicesApplication Application => ServiceManager.Current.Application;

    public ApplicationSettings Settings => ServiceManager.Current.Settings;

    public StatusStrip StatusStrip { get; }

    public IToolbar StatusBar { get; }

    public IToolbarCollection Toolbars { get; }

    public IMenu MainMenu { get; }

    public IMenuCollection ContextMenus { get; }

    internal Dictionary<string, IMenu> NamedMenus { get; } = new Dictionary<string, IMenu>();

    public IList<ApplicationView> Views { get; } = new List<ApplicationView>();

    public ToolStripContainer ToolStripContainer
    {
      get => _toolStripContainer;
      set
      {
        _toolStripContainer = value;
        value.TopToolStripPanel.Controls.Add(_menuStrip);
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object Document { get; set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string FileName
    {
      get => _fileName;
      set
      {
        _fileName = value;
        this.OnFileNameChanged(EventArgs.Empty);
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsDirty
    {
      get => _isDirty;
      set
      {
        _isDirty = value;
        this.UpdateTitle();
      }
    }

    public virtual string WelcomeHelpTopic => null;

    public virtual string WelcomeSampleFile => null;

    public void ActivateView(string name)
    {
      ApplicationView view = this.Views.FirstOrDefault(v => v.Name == name || v.Text == name);

      if (view?.Parent is TabPage page && page.Parent is TabControl host)
      {
        host.SelectedTab = page;
      }
    }

    public ApplicationView ActiveView
    {
      get
      {
        Control control = this.ActiveControl;

        while (control != null && !(control is ApplicationView))
        {
          control = control.Parent;
        }

        return control as ApplicationView ?? this.Views.FirstOrDefault(v => v.ViewType == ViewerType.Document);
      }
    }

    public bool ExecuteAction(ApplicationAction action) => (this.ActiveView as IActionProcessor)?.Execute(action) == true || (this as IActionProcessor)?.Execute(action) == true;

    public void BindSplitter(System.Windows.Forms.SplitContainer splitter)
    {
      if (this.Settings.SplitterDistance > 0)
      {
        splitter.SplitterDistance = this.Settings.SplitterDistance;
      }

      splitter.SplitterMoved += (sender, e) => this.Settings.SplitterDistance = splitter.SplitterDistance;
    }

    public bool ConfirmCloseFile()
    {
      bool result = true;

      if (this.IsDirty)
      {
        switch (MessageWindow.Show(TranslationProvider.TranslateFormat("SaveChangesMessage", Path.GetFileName(this.FileName ?? "Untitled")), this.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
        {
          case DialogResult.Yes:
            _saveCommand.Execute(CommandSource.Automatic);
            result = !this.IsDirty;
            break;
          case DialogResult.Cancel:
            result = false;
            break;
        }
      }

      return result;
    }

    public bool NewFile() => this.NewFile(this.NewFileCore);

    /// <summary>Makes a new untitled document with the given method, which returns false when nothing was made.</summary>
    public bool NewFile(Func<bool> createDocument)
    {
      bool result = createDocument();

      if (result)
      {
        this.FileName = null;
        this.IsDirty = false;
        this.OnFileChanged(EventArgs.Empty);
      }

      return result;
    }

    public async Task<bool> OpenFileAsync(string fileName)
    {
      bool result = false;

      if (!File.Exists(fileName))
      {
        MessageWindow.Show(TranslationProvider.TranslateFormat("FileNoLongerExists", fileName), TranslationProvider.Translate("FileNotFound"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      else if (await this.OpenFileCoreAsync(fileName) != OpenFileResult.Failed)
      {
        this.FileName = fileName;
        this.IsDirty = false;
        this.AddRecentFile(fileName);
        this.OnFileChanged(EventArgs.Empty);
        result = true;
      }

      return result;
    }

    /// <summary>Saves the document under the given name, which becomes its name.</summary>
    public Task<bool> SaveFileAsAsync(string fileName) => this.SaveFileAsync(fileName);

    public void RegisterFileDropHandler(string extension, Func<string, Task> handler) => _dropHandlers[extension.TrimStart('.')] = handler;

    public void RemoveRecentFile(string fileName)
    {
      this.Settings.RecentFiles = this.Settings.RecentFiles.Where(f => !string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase)).ToArray();
      this.Settings.Save();
    }

    public void SetStatus(string text, bool temporary) => this.StatusStrip.Items["Status"].Text = text;

    public void UpdateFileCommandFilter<T>(string filter, string extension)
      where T : FileCommand
    {
      FileCommand command = (FileCommand)ServiceManager.Current.CommandManager[typeof(T)];

      command.Filter = filter;
      command.DefaultExtension = extension;

      // the first save command given a filter (File > Save) answers the prompt to save changes
      if (!(command is OpenFileCommand))
      {
        _saveCommand = _saveCommand ?? command;
      }
    }

    internal void InitializeForm() => this.OnFormInitialized(EventArgs.Empty);

    internal void ShowOptions(string name) => this.OnOptionDialogInitializing(new OptionDialogInitializationEventArgs(name));

    internal void ReloadSettings() => this.OnSettingsReloaded();

    protected virtual bool NewFileCore() => true;

    protected virtual void OnFileChanged(EventArgs e)
    {
      foreach (ApplicationView view in this.Views)
      {
        view.OnFileChanged(e);
      }
    }

    protected virtual void OnFileNameChanged(EventArgs e) => this.UpdateTitle();

    protected virtual void OnFormInitialized(EventArgs eventArgs)
    {
      TabControl[] hosts = GetControls(this).OfType<TabbedViewHost>().ToArray();

      foreach (Type type in ServiceManager.Current.GetService<IViewerManager>().ViewTypes)
      {
        ApplicationView view = (ApplicationView)Activator.CreateInstance(type);
        TabPage page = new TabPage(view.Text);

        view.Dock = DockStyle.Fill;
        page.Controls.Add(view);
        hosts.Cast<TabbedViewHost>().First(h => h.ViewType == view.ViewType).TabPages.Add(page);
        this.Views.Add(view);
      }

      Theme.Apply(this, this.Settings.Theme);
    }

    protected virtual void OnOptionDialogInitializing(OptionDialogInitializationEventArgs e)
    {
    }

    protected virtual void OnSettingsReloaded()
    {
      foreach (ApplicationView view in this.Views)
      {
        view.OnSettingsReloaded();
      }
    }

    protected virtual Task<OpenFileResult> OpenFileCoreAsync(string fileName) => Task.FromResult(OpenFileResult.Failed);

    protected virtual async Task<bool> SaveFileAsync(string fileName)
    {
      bool result = await this.SaveFileCoreAsync(fileName);

      if (result)
      {
        this.FileName = fileName;
        this.IsDirty = false;
        this.AddRecentFile(fileName);
      }

      return result;
    }

    protected virtual Task<bool> SaveFileCoreAsync(string fileName) => Task.FromResult(false);

    protected override void OnDragEnter(DragEventArgs e)
    {
      base.OnDragEnter(e);

      if (this.GetDropHandler(e) != null)
      {
        e.Effect = DragDropEffects.Copy;
      }
    }

    protected override void OnDragDrop(DragEventArgs e)
    {
      base.OnDragDrop(e);

      this.GetDropHandler(e)?.Invoke(((string[])e.Data.GetData(DataFormats.FileDrop))[0]);
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      base.OnFormClosing(e);

      e.Cancel = !this.ConfirmCloseFile();

      if (!e.Cancel)
      {
        this.Settings.Save();
      }
    }

    private Func<string, Task> GetDropHandler(DragEventArgs e)
    {
      Func<string, Task> handler = null;

      if (e.Data.GetData(DataFormats.FileDrop) is string[] files && files.Length != 0)
      {
        _dropHandlers.TryGetValue(Path.GetExtension(files[0]).TrimStart('.'), out handler);
      }

      return handler;
    }

    private void AddRecentFile(string fileName)
    {
      ApplicationSettings settings = this.Settings;

      settings.RecentFiles = new[] { Path.GetFullPath(fileName) }.Concat(settings.RecentFiles.Where(f => !string.Equals(f, Path.GetFullPath(fileName), StringComparison.OrdinalIgnoreCase))).Take(settings.RecentFilesLimit).ToArray();
      settings.Save();
    }

    internal static IEnumerable<Control> GetControls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(GetControls(c)));

    private void UpdateTitle() => this.Text = string.Format("{0}{1} - {2}", Path.GetFileName(this.FileName ?? "Untitled"), this.IsDirty ? "*" : string.Empty, this.Application.ProductName);
  }
}
