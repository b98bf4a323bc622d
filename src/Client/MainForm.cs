/*
 * Main window of a colour palette editor. It holds the current ColorPalette, tracks the selected
 * entry and its index, and raises change events for both. New, open and save requests come in
 * through the base form's overrides: a loaded or new palette is assigned to Palette, which moves
 * the event subscriptions to it, and then OnFileChanged resets the selection. Edits reported by
 * the palette mark the form dirty and refresh the status bar. Printing and page setup share one
 * lazily created SwatchPrinter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Windows.Forms;
using Cyotek.ColorPaletteEditor.Windows.Forms;
using Cyotek.ColorPaletteEditor.Serialization;
using Cyotek.Drawing;
using Cyotek.Windows.Forms;
using Cyotek.ColorPaletteEditor.ApplicationServices;

namespace Cyotek.ColorPaletteEditor.Client
{
  public class MainForm : ApplicationForm, IPaletteEditorApplication
  {
    #region  Constants

    /// <summary>
    /// Each key's object identity selects one event's handlers in the inherited Events list, so the
    /// two keys must stay distinct instances.
    /// </summary>
    private static readonly object _selectedColorChangedEventKey = new object();

    private static readonly object _selectedColorIndexChangedEventKey = new object();

    #endregion

    #region  Instance Fields

    private ColorPalette _colorPalette;

    private ColorEntry _selectedColor;

    /// <summary>
    /// -1 means nothing is selected; UpdateColorCount displays index + 1, so no selection shows as
    /// 0.
    /// </summary>
    private int _selectedColorIndex = -1;

    /// <summary>
    /// Created on first use by EnsurePrinter and then reused, so page setup and print option
    /// changes carry over to later prints.
    /// </summary>
    private SwatchPrinter _swatchPrinter;

    private IContainer components;

    private Cyotek.Windows.Forms.SplitContainer _mainSplitter;

    private CommandToolStripContainer _mainContainer;

    private TabbedViewHost _documentViewHost;

    private TabbedViewHost _toolViewHost;

    #endregion

    #region  Constructors

    public MainForm()
    {
      this.InitializeComponent();

      // Must follow InitializeComponent, which is what creates _mainContainer.
      this.ToolStripContainer = _mainContainer;
    }

    #endregion

    #region  Events

    [Category("Property Changed")]
    public event EventHandler SelectedColorChanged
    {
      add => this.Events.AddHandler(_selectedColorChangedEventKey, value);
      remove => this.Events.RemoveHandler(_selectedColorChangedEventKey, value);
    }

    [Category("Property Changed")]
    public event EventHandler SelectedColorIndexChanged
    {
      add => this.Events.AddHandler(_selectedColorIndexChangedEventKey, value);
      remove => this.Events.RemoveHandler(_selectedColorIndexChangedEventKey, value);
    }

    #endregion

    #region  Properties

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ColorPalette Palette
    {
      get => _colorPalette;
      // Handlers come off the old palette before they go onto the new one, so the replaced palette
      // can no longer mark this form dirty. The new value is subscribed to unconditionally, so
      // callers pass a non-null palette.
      set
      {
        ColorPalette oldValue;

        oldValue = _colorPalette;

        if (oldValue != null)
        {
          _colorPalette.PropertyChanged -= _colorPalette_PropertyChanged;
          _colorPalette.MovedColor -= _colorPalette_MovedColor;
        }

        _colorPalette = value;

        this.Document = value;

        // Registers the new palette with the current ServiceManager alongside becoming the form's
        // Document.
        ServiceManager.Current.AddService(value);

        _colorPalette.PropertyChanged += _colorPalette_PropertyChanged;
        _colorPalette.MovedColor += _colorPalette_MovedColor;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual ColorEntry SelectedColor
    {
      get => _selectedColor;
      set
      {
        bool equal;

        // The static Equals handles null on either side; assigning an equal value raises no event.
        equal = Equals(this.SelectedColor, value);

        if (!equal)
        {
          _selectedColor = value;
          this.OnSelectedColorChanged(EventArgs.Empty);
        }
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual int SelectedColorIndex
    {
      get => _selectedColorIndex;
      set
      {
        // On a real change with AutomaticCopy enabled, the copy command runs before
        // SelectedColorIndexChanged listeners are told of the new index.
        if (_selectedColorIndex != value)
        {
          _selectedColorIndex = value;

          if (((IPaletteEditorSettings) this.Settings).AutomaticCopy)
          {
            ServiceManager.Current.CommandManager[typeof(ApplicationServices.Commands.CopyColorCommand)].Execute(CommandSource.Automatic);
          }

          this.OnSelectedColorIndexChanged(EventArgs.Empty);
        }
      }
    }

    public override string WelcomeHelpTopic => null;

    public override string WelcomeSampleFile => Path.Combine(ApplicationEnvironment.UserSettingsFolder, @"cyopal\Sample Palette.cyopal");

    /// <summary>
    /// The undo history belongs to the palette, so replacing Palette also replaces the undo manager
    /// returned here.
    /// </summary>
    UndoManager IPaletteEditorApplication.UndoManager => _colorPalette.UndoManager;

    #endregion

    #region  Interface Implementations

    /// <summary>
    /// Print and PrintPreview both open the preview window. Any other action returns false.
    /// </summary>
    bool IActionProcessor.Execute(ApplicationAction action)
    {
      bool result;

      switch (action)
      {
        case ApplicationAction.Print:
        case ApplicationAction.PrintPreview:
          this.PerformPrint();
          result = true;
          break;
        case ApplicationAction.PageSetup:
          this.PageSetup();
          result = true;
          break;
        default:
          result = false;
          break;
      }

      return result;
    }

    #endregion

    #region  Methods

    /// <summary>
    /// Proceeds only if ConfirmCloseFile agrees. The new palette starts with one black entry, and
    /// IsDirty is then cleared so that entry does not count as an unsaved change.
    /// </summary>
    protected override bool NewFileCore()
    {
      bool result;

      result = this.ConfirmCloseFile();

      if (result)
      {
        IPaletteEditorSettings settings;
        ColorPalette palette;
        UndoManager undoManager;

        settings = (IPaletteEditorSettings) this.Settings;
        palette = new ColorPalette();
        palette.Add(Color.Black);
        palette.IsDirty = false;

        undoManager = palette.UndoManager;
        undoManager.Enabled = settings.UndoEnabled;
        undoManager.Capacity = settings.UndoStepsLimit;

        this.Palette = palette;
      }

      return result;
    }

    /// <summary>
    /// Clears the selection first, then selects entry 0 if one exists. Opening a 16-colour palette
    /// therefore leaves index 0 selected and the count reading "1"; an empty palette leaves -1 and
    /// "0".
    /// </summary>
    protected override void OnFileChanged(EventArgs e)
    {
      base.OnFileChanged(e);

      this.SelectedColorIndex = -1;
      this.SelectedColor = null;

      if (_colorPalette.Count > 0)
      {
        this.SelectedColorIndex = 0;
        this.SelectedColor = _colorPalette[0];
      }

      this.UpdateColorCount();
      this.UpdateColorSerializer();
    }

    protected override void OnFileNameChanged(EventArgs e)
    {
      base.OnFileNameChanged(e);

      // Keeps the palette's own FileName in step with the form's.
      if (_colorPalette != null)
      {
        _colorPalette.FileName = this.FileName;
      }
    }

    protected override void OnFormInitialized(EventArgs eventArgs)
    {
      // Registered before base initialization runs. Plugins are loaded before the file filters and
      // drop handlers are built from SerializationManager.
      ServiceManager.Current.AddService<IPaletteEditorApplication>(this);

      base.OnFormInitialized(eventArgs);
      this.BindSplitter(_mainSplitter);
      SerializerLoader.LoadPlugins();
      this.UpdateFileCommandFilter<Cyotek.ApplicationServices.Commands.OpenFileCommand>(SerializationManager.DefaultOpenFilter, "cyopal");
      this.UpdateFileCommandFilter<ApplicationServices.Commands.SavePaletteCommand>(SerializationManager.DefaultSaveFilter, "cyopal");
      this.UpdateFileCommandFilter<ApplicationServices.Commands.SavePaletteAsCommand>(SerializationManager.DefaultSaveFilter, "cyopal");
      this.UpdateFileCommandFilter<ApplicationServices.Commands.SaveCopyAsCommand>(SerializationManager.DefaultSaveFilter, "cyopal");

      // Distinct registers an extension only once, even if several readable providers list it.
      foreach (string extension in SerializationManager.ReadableProviders.SelectMany(f => f.Extensions).Distinct())
      {
        this.RegisterFileDropHandler(extension, this.OpenFileHandlerAsync);
      }

      this.ActivateView("Print Preview");
    }

    protected override void OnOptionDialogInitializing(OptionDialogInitializationEventArgs e)
    {
      // Only the dialog named "Settings" gets the settings pages registered, and this happens
      // before base initialization.
      if (e.Name == "Settings")
      {
        ServiceManager.Current.AddService(SettingsPageFactory.CreateSettingsPages());
      }

      base.OnOptionDialogInitializing(e);
    }

    protected virtual void OnSelectedColorChanged(EventArgs e)
    {
      EventHandler handler;

      handler = (EventHandler) this.Events[_selectedColorChangedEventKey];
      handler?.Invoke(this, e);
    }

    protected virtual void OnSelectedColorIndexChanged(EventArgs e)
    {
      // The status bar is refreshed before subscribers are notified.
      this.UpdateColorCount();

      EventHandler handler;

      handler = (EventHandler) this.Events[_selectedColorIndexChangedEventKey];
      handler?.Invoke(this, e);
    }

    protected override void OnSettingsReloaded()
    {
      // Reapplies the undo capacity and enabled flag to the current palette after settings reload.
      this.UpdateUndoBuffer(_colorPalette);

      base.OnSettingsReloaded();
    }

    protected override void OnShown(EventArgs e)
    {
      // With no serializers at all, the user is warned and the window closes. Otherwise the preset
      // and resource paths are pointed at "cyopal" folders under the user settings folder and the
      // startup folder.
      if (SerializationManager.All.Count == 0)
      {
        MessageBox.Show(TranslationProvider.Translate("ProtocolsUnavailableText"), this.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        this.Close();
      }
      else
      {
        string userSettingsFolder;
        string moduleFolder;

        userSettingsFolder = ApplicationEnvironment.UserSettingsFolder;
        moduleFolder = System.Windows.Forms.Application.StartupPath;

        Cyotek.ApplicationServices.ResourceManager.PresetManager.PresetPath = Path.Combine(userSettingsFolder, "cyopal");
        Cyotek.ApplicationServices.ResourceManager.PresetManager.ApplicationPresetPath = Path.Combine(moduleFolder, "cyopal");
        Cyotek.ApplicationServices.ResourceManager.ResourceManager.UserPath = Path.Combine(userSettingsFolder, "cyopal");
        Cyotek.ApplicationServices.ResourceManager.ResourceManager.ApplicationPath = Path.Combine(moduleFolder, "cyopal");
      }

      base.OnShown(e);
    }

    protected override Task<OpenFileResult> OpenFileCoreAsync(string fileName)
    {
      OpenFileResult result;

      // The result stays Failed unless a palette is actually loaded, including when OpenPalette
      // succeeds but yields null.
      result = OpenFileResult.Failed;

      if (this.ConfirmCloseFile())
      {
        if (PaletteOpener.OpenPalette(fileName, out ColorPalette palette))
        {
          if (palette != null)
          {
            // Warns that the file was loaded in flattened form, then carries on loading it.
            if (palette.AutoFlattened)
            {
              MessageWindow.Show(string.Format(TranslationProvider.Translate("FormatNotSupportedMessage"), this.ProductName),
                             TranslationProvider.Translate("OpenFileDialogTitle"), MessageBoxIcon.Exclamation);
            }

            ColorContainerSerializer serializer;

            serializer = palette.Serializer;

            // A serializer whose PersistenceOptions include the CanAppend flag yields
            // CloseAndAppendExisting; any other yields Success.
            result =
              (serializer.PersistenceOptions & PersistenceOptions.CanAppend) == PersistenceOptions.CanAppend
                ? OpenFileResult.CloseAndAppendExisting
                : OpenFileResult.Success;

            // Undo limits are applied before the palette becomes current.
            this.UpdateUndoBuffer(palette);

            Session.IncrementCounter("Documents Opened", serializer.GetType());

            this.Palette = palette;
          }
        }
        else if (FreeImage.IsValidImage(fileName))
        {
          ServiceManager.Current.CommandManager[typeof(ApplicationServices.Commands.NewPaletteFromImageCommand)].Execute(CommandSource.ApplicationApi, fileName);
        }
        else
        {
          ServiceManager.Current.CommandManager[typeof(ApplicationServices.Commands.SubmitFileFormatCommand)].Execute(CommandSource.ApplicationApi, fileName);
        }
      }

      return Task.FromResult(result);
    }

    protected override async Task<bool> SaveFileAsync(string fileName)
    {
      ColorContainerSerializer serializer;
      bool result;

      // A pending serializer takes precedence over the one the palette was loaded with. If
      // validation fails, nothing is saved and false is returned.
      serializer = _colorPalette.PendingSerializer ?? _colorPalette.Serializer;

      result = PaletteValidator.ValidateContainers(serializer, _colorPalette.Serializer, _colorPalette.Palette);

      if (result)
      {
        result = await base.SaveFileAsync(fileName);
        // The serializer shown in the status bar is refreshed after the save attempt.
        this.UpdateColorSerializer();
      }

      return result;
    }

    protected override Task<bool> SaveFileCoreAsync(string fileName)
    {
      // Save is called with the file name only; the counter records the type of the palette's
      // current Serializer.
      _colorPalette.Save(fileName);

      Session.IncrementCounter("Documents Saved", _colorPalette.Serializer.GetType());

      return Task.FromResult(true);
    }

    /// <summary>
    /// Title and palette are reassigned on every call, so a reused printer always reflects the
    /// current file.
    /// </summary>
    private void EnsurePrinter()
    {
      // Lazy init
      if (_swatchPrinter == null)
      {
        _swatchPrinter = new SwatchPrinter();
      }

      _swatchPrinter.Title = this.FileName;
      _swatchPrinter.ColorPalette = _colorPalette;
    }

    private void UpdateUndoBuffer(ColorPalette palette)
    {
      IPaletteEditorSettings settings;
      UndoManager manager;

      settings = (IPaletteEditorSettings) this.Settings;

      manager = palette.UndoManager;
      manager.Capacity = settings.UndoStepsLimit;
      manager.Enabled = settings.UndoEnabled;
    }

    private async Task OpenFileHandlerAsync(string fileName)
    {
      await this.OpenFileAsync(fileName);
    }

    private void PageSetup()
    {
      EnsurePrinter();

      using (PageSetupDialog dialog = new PageSetupDialog())
      {
        // Edits the reused printer's Document, so these page settings apply to the next print.
        dialog.Document = _swatchPrinter.Document;
        dialog.EnableMetric = true;

        dialog.ShowDialog();
      }
    }

    private void _colorPalette_MovedColor(object sender, ColorPaletteEventArgs e)
    {
      // The colour is set before the index, so anything triggered by the index change, including
      // automatic copy, already sees the moved entry.
      this.SelectedColor = _colorPalette[e.Index];
      this.SelectedColorIndex = e.Index;
    }

    private void _colorPalette_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Any palette property change marks the form dirty.
      this.IsDirty = true;

      this.UpdateColorCount();

      // The selection is cleared only when the palette becomes empty while something is selected.
      if (_selectedColorIndex != -1)
      {
        if (_colorPalette.Count == 0)
        {
          this.SelectedColorIndex = -1;
        }
      }
    }

    private void PerformPrint()
    {
      EnsurePrinter();

      using (PrintPreviewForm dialog = new PrintPreviewForm())
      {
        dialog.Document = _swatchPrinter.Document;

        // The Printing handler lets the options dialog run before output starts.
        dialog.Printing += this.PrintPreviewForm_Printing;

        dialog.ShowDialog(this);
      }
    }

    private void PrintPreviewForm_Printing(object sender, CancelEventArgs e)
    {
      using (PrintOptionsDialog optionsDialog = new PrintOptionsDialog(_swatchPrinter.Settings))
      {
        // Declining the options dialog cancels printing. Accepted settings are stored on the
        // shared printer.
        e.Cancel = !optionsDialog.Run();

        if (!e.Cancel)
        {
          _swatchPrinter.Settings = optionsDialog.Settings;
        }
      }
    }

    private void UpdateColorCount()
    {
      if (_colorPalette != null)
      {
        IToolbar statusBar;

        statusBar = this.StatusBar;
        // The count shows the 1-based position using the invariant culture: index 4 shows "5". The
        // total uses the installed UI culture.
        statusBar.Buttons["ColorCount"].Text = (_selectedColorIndex + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
        statusBar.Buttons["TotalCount"].Text = _colorPalette.Count.ToString(System.Globalization.CultureInfo.InstalledUICulture);
      }

      // Status text shows the selected entry formatted with "#" only when the index lies in
      // 0..Count-1. For example, with Count 3, index 3 or -1 gives an empty status.
      this.SetStatus(_selectedColorIndex.Between(0, _colorPalette.Count - 1) ? _colorPalette[_selectedColorIndex].ToString("#") : string.Empty, false);
    }

    private void UpdateColorSerializer()
    {
      if (_colorPalette != null)
      {
        ColorContainerSerializer serializer;

        // As in SaveFileAsync, a pending serializer is shown in preference to the current one.
        serializer = _colorPalette.PendingSerializer ?? _colorPalette.Serializer;

        if (serializer != null)
        {
          this.StatusBar.Buttons["ColorSerializer"].Text = serializer.Name;
        }
      }
    }

    #endregion

    #region Dispose

    protected override void Dispose(bool disposing)
    {
      // Disposes the designer components container, then defers to the base class.
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Builds a fill-docked splitter inside the command tool strip container. The tool view host
    /// sits in the fixed-width Panel1 (175 pixels) and the document view host in Panel2.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this._mainSplitter = new Cyotek.Windows.Forms.SplitContainer();
      this._toolViewHost = new TabbedViewHost();
      this._documentViewHost = new TabbedViewHost();
      this._mainContainer = new CommandToolStripContainer();
      ((System.ComponentModel.ISupportInitialize) this._mainSplitter).BeginInit();
      this._mainSplitter.Panel1.SuspendLayout();
      this._mainSplitter.Panel2.SuspendLayout();
      this._mainSplitter.SuspendLayout();
      this._mainContainer.ContentPanel.SuspendLayout();
      this._mainContainer.SuspendLayout();
      this.SuspendLayout();
      //
      // _mainSplitter
      //
      this._mainSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
      this._mainSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this._mainSplitter.Location = new System.Drawing.Point(0, 0);
      this._mainSplitter.Name = "_mainSplitter";
      //
      // _mainSplitter.Panel1
      //
      this._mainSplitter.Panel1.Controls.Add(this._toolViewHost);
      //
      // _mainSplitter.Panel2
      //
      this._mainSplitter.Panel2.Controls.Add(this._documentViewHost);
      this._mainSplitter.Size = new System.Drawing.Size(484, 570);
      this._mainSplitter.SplitterDistance = 175;
      this._mainSplitter.TabIndex = 0;
      this._mainSplitter.TogglePanel = System.Windows.Forms.FixedPanel.Panel2;
      //
      // _toolViewHost
      //
      this._toolViewHost.Dock = System.Windows.Forms.DockStyle.Fill;
      this._toolViewHost.Location = new System.Drawing.Point(0, 0);
      this._toolViewHost.Name = "_toolViewHost";
      this._toolViewHost.SelectedIndex = 0;
      this._toolViewHost.Size = new System.Drawing.Size(175, 570);
      this._toolViewHost.TabIndex = 0;
      this._toolViewHost.ViewType = ViewerType.Tool;
      //
      // _documentViewHost
      //
      this._documentViewHost.Dock = System.Windows.Forms.DockStyle.Fill;
      this._documentViewHost.Location = new System.Drawing.Point(0, 0);
      this._documentViewHost.Name = "_documentViewHost";
      this._documentViewHost.SelectedIndex = 0;
      this._documentViewHost.Size = new System.Drawing.Size(301, 570);
      this._documentViewHost.TabIndex = 0;
      this._documentViewHost.ViewType = ViewerType.Document;
      //
      // _mainContainer
      //
      //
      // _mainContainer.ContentPanel
      //
      this._mainContainer.ContentPanel.Controls.Add(this._mainSplitter);
      this._mainContainer.ContentPanel.Size = new System.Drawing.Size(484, 570);
      this._mainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this._mainContainer.Location = new System.Drawing.Point(0, 24);
      this._mainContainer.Name = "_mainContainer";
      this._mainContainer.Size = new System.Drawing.Size(484, 595);
      this._mainContainer.TabIndex = 0;
      //
      // MainForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(484, 641);
      this.Controls.Add(this._mainContainer);
      this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
      this.Name = "MainForm";
      this.Text = "Color Palette Editor";
      this.Controls.SetChildIndex(this._mainContainer, 0);
      this._mainSplitter.Panel1.ResumeLayout(false);
      this._mainSplitter.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize) this._mainSplitter).EndInit();
      this._mainSplitter.ResumeLayout(false);
      this._mainContainer.ContentPanel.ResumeLayout(false);
      this._mainContainer.ResumeLayout(false);
      this._mainContainer.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
