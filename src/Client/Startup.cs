/*
 * Entry point: makes registry-backed settings the default store, installs the native search
 * directory, then starts the application with MainForm, file startup mode and
 * PaletteEditorAppSettings. The lambda passed to Initialize wires up the command and view
 * managers, then builds the menus, toolbars and status labels.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices;
using Cyotek.ColorPaletteEditor.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.ApplicationServices.Views;
using Cyotek.ApplicationServices.Windows.Forms;
using Cyotek.ApplicationServices.Windows.Forms.Commands;
using Cyotek.ColorPaletteEditor.Serialization;
using Cyotek.Windows.Forms.IndirectUi;

namespace Cyotek.ColorPaletteEditor.Client
{
  static partial class Startup
  {
    private const string PLUGIN_PATH = "plugins";

    #region Methods

    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread for features such as the
    /// clipboard and common dialogs.
    /// </summary>
    [STAThread]
    private static void Main()
    {
      SettingsKey.DefaultSettings = new RegistrySettingsKey();

      ServicesApplication.InstallNativeSearchDirectory();

      ServicesApplication.Initialize(typeof(MainForm), StartupMode.File, new PaletteEditorAppSettings(), () =>
      {
        PluginManager.AddAssemblyPath(PLUGIN_PATH);

        ICommandManager commandManager;
        IViewerManager viewManager;

        commandManager = ServiceManager.Current.GetService<ICommandManager>();
        viewManager = ServiceManager.Current.GetService<IViewerManager>();

        // The two file commands are added as instances with their own translated text before any
        // assemblies are registered.
        commandManager.Add(new NewFileCommand { Text = TranslationProvider.Translate("New palette", 'b') });
        commandManager.Add(new OpenFileCommand(TranslationProvider.Translate("Open palette")));

        commandManager.RegisterAssembly(typeof(NewFileCommand).Assembly);
        commandManager.RegisterAssembly(typeof(SavePaletteCommand).Assembly);
        commandManager.RegisterAssembly(typeof(ToolsOptionsCommand).Assembly);
        commandManager.RegisterAssemblies();

        viewManager.RegisterAssembly(typeof(EditColorView).Assembly);
        viewManager.RegisterAssemblies();

        // Menus, toolbars and status labels are built last, after every command assembly is
        // registered, because ToolbarSetup fetches each command from the command manager by its
        // type.
        MenuBuilder.BuildMainMenu();
        ToolbarSetup.CreateToolbars();
        StatusBarSetup.AddStatusLabels();
      });
    }

    #endregion
  }
}
