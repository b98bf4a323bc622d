/*
 * Builds the application's main menu and its edit-color context menu from commands that are
 * fetched, not constructed, from the service manager's command manager by command type.
 * BuildMainMenu creates the File, Edit, Colors, View and Tools menus in that order, has
 * CommandBars add the help menu, and then calls BuildContextMenus. Each private helper adds one
 * top-level menu under a string key with a translated caption and fills it with command items and
 * separators. Three items use a custom tool strip menu item passed in place of the default one.
 */
namespace Cyotek.ColorPaletteEditor.Client
{
  using Cyotek.ApplicationServices;
  using Cyotek.ApplicationServices.Commands;
  using Cyotek.ApplicationServices.Windows.Forms;
  using Cyotek.ApplicationServices.Windows.Forms.Commands;
  using Cyotek.ColorPaletteEditor.ApplicationServices.Commands;
  using System.Windows.Forms;

  internal static class MenuBuilder
  {
    #region  Static Methods

    /// <summary>
    /// Adds the "Menu.EditColor" menu to the application's context menu collection. BuildMainMenu
    /// calls this as its final step, so the context menu is built whenever the main menu is.
    /// </summary>
    public static void BuildContextMenus()
    {
      ICommandManager commands;

      commands = ServiceManager.Current.CommandManager;

      CreateEditColorMenu(ServiceManager.Current.Application.ContextMenus, commands);
    }

    public static void BuildMainMenu()
    {
      ICommandManager commands;
      IMenu mainMenu;

      commands = ServiceManager.Current.CommandManager;
      mainMenu = ServiceManager.Current.Application.MainMenu;

      // The order of these calls is the order in which the top-level menus are added to the main
      // menu.
      CreateFilesMenu(mainMenu, commands);
      CreateEditMenu(mainMenu, commands);
      CreateColorsMenu(mainMenu, commands);
      CreateViewMenu(mainMenu, commands);
      CreateToolsMenu(mainMenu, commands);

      // The help menu is added by CommandBars rather than by a helper in this class, after the
      // Tools menu.
      CommandBars.CreateHelpMenu();

      BuildContextMenus();
    }

    #endregion

    /// <summary>
    /// Fills the Colors menu with swatch, sync, invert, palette-shape, duplicate-removal and
    /// compare commands in separated groups. Lighten, darken, saturate and desaturate go in a
    /// nested submenu instead.
    /// </summary>
    private static void CreateColorsMenu(IMenu mainMenu, ICommandManager commands)
    {
      const string ColorsMenu = "menu.Colors";

      IMenu colors;
      IMenu change;

      colors = mainMenu.AddMenu(ColorsMenu, TranslationProvider.Translate("Menu_Cashbook_Colors", 'p'));
      colors.AddMenuItem(commands[typeof(AddSwatchCommand)]);
      colors.AddMenuItem(commands[typeof(EditSwatchCommand)]);

      colors.AddSeparator();

      colors.AddMenuItem(commands[typeof(SyncColorCommand)]);
      
      colors.AddSeparator();

      colors.AddMenuItem(commands[typeof(InvertSwatchCommand)]);

      // The submenu gets only a translated caption, with no string key like the top-level menus
      // have.
      change = colors.AddMenu(TranslationProvider.Translate("Menu_Colors_ChangeColor", 'n'));

      change.AddMenuItem(commands[typeof(LightenColorCommand)]);
      change.AddMenuItem(commands[typeof(DarkenColorCommand)]);

      change.AddSeparator();
      
      change.AddMenuItem(commands[typeof(SaturateColorCommand)]);
      change.AddMenuItem(commands[typeof(DesaturateColorCommand)]);

      colors.AddSeparator();

      colors.AddMenuItem(commands[typeof(ResizePaletteCommand)]);
      colors.AddMenuItem(commands[typeof(ReorderPaletteCommand)]);
      colors.AddMenuItem(commands[typeof(ReversePaletteCommand)]);

      colors.AddSeparator();

      colors.AddMenuItem(commands[typeof(RemoveDuplicateColorsCommand)]);
      
      colors.AddSeparator();
      
      colors.AddMenuItem(commands[typeof(ComparePalettesCommand)]);
    }

    /// <summary>
    /// Several of these commands, such as add, edit, invert and copy color, also appear in the Edit
    /// or Colors menus. Each is looked up by its type in the same command manager.
    /// </summary>
    private static void CreateEditColorMenu(IMenuCollection contextMenus, ICommandManager commands)
    {
      const string EditColorMenu = "Menu.EditColor";
      IMenu palette;

      palette = contextMenus.Add(EditColorMenu);

      palette.AddMenuItem(commands[typeof(AddSwatchCommand)]);
      palette.AddMenuItem(commands[typeof(EditSwatchCommand)]);
      palette.AddMenuItem(commands[typeof(DuplicateSwatchCommand)]);

      palette.AddMenuItem(commands[typeof(EditDeleteCommand)]);

      palette.AddSeparator();

      palette.AddMenuItem(commands[typeof(InvertSwatchCommand)]);

      palette.AddSeparator();

      palette.AddMenuItem(commands[typeof(CopyColorCommand)]);
    }

    /// <summary>
    /// Fills the Edit menu with undo/redo, clipboard and delete, duplicate swatch, copy color and
    /// go-to commands in separated groups.
    /// </summary>
    private static void CreateEditMenu(IMenu mainMenu, ICommandManager commands)
    {
      const string EditMenu = "menu.Edit";

      IMenu edit;

      edit = mainMenu.AddMenu(EditMenu, TranslationProvider.Translate("Menu_Cashbook_Edit", 'e'));

      edit.AddMenuItem(commands[typeof(EditUndoCommand)]);
      edit.AddMenuItem(commands[typeof(EditRedoCommand)]);

      edit.AddSeparator();

      edit.AddMenuItem(commands[typeof(EditCutCommand)]);
      edit.AddMenuItem(commands[typeof(EditCopyCommand)]);
      edit.AddMenuItem(commands[typeof(EditPasteCommand)]);
      edit.AddMenuItem(commands[typeof(EditDeleteCommand)]);

      edit.AddSeparator();

      edit.AddMenuItem(commands[typeof(DuplicateSwatchCommand)]);

      edit.AddSeparator();

      edit.AddMenuItem(commands[typeof(CopyColorCommand)]);

      edit.AddSeparator();

      edit.AddMenuItem(commands[typeof(GoToCommand)]);
    }

    /// <summary>
    /// Fills the File menu, starting with a New submenu that offers a blank palette, a new file or
    /// a palette from an image.
    /// </summary>
    private static void CreateFilesMenu(IMenu mainMenu, ICommandManager commands)
    {
      const string FilesMenu = "menu.Files";

      IMenu file;
      IMenu fileNew;

      file = mainMenu.AddMenu(FilesMenu, TranslationProvider.Translate("Menu_Cashbook_File", 'f'));

      fileNew = file.AddMenu(TranslationProvider.Translate("Menu_File_New", 'n'));

      fileNew.AddMenuItem(commands[typeof(NewPaletteCommand)]);
      fileNew.AddMenuItem(commands[typeof(NewFileCommand)]);
      fileNew.AddMenuItem(commands[typeof(NewPaletteFromImageCommand)]);

      file.AddMenuItem(commands[typeof(OpenFileCommand)]);
      file.AddMenuItem(commands[typeof(SavePaletteCommand)]);
      file.AddMenuItem(commands[typeof(SavePaletteAsCommand)]);

      file.AddSeparator();

      file.AddMenuItem(commands[typeof(SaveCopyAsCommand)]);

      file.AddSeparator();

      file.AddMenuItem(commands[typeof(ImportExportCommand)]);

      file.AddSeparator();

      file.AddMenuItem(commands[typeof(TemplatesCommand)]);

      file.AddSeparator();

      file.AddMenuItem(commands[typeof(BatchProcessCommand)]);

      file.AddSeparator();

      file.AddMenuItem(commands[typeof(PageSetupCommand)]);
      file.AddMenuItem(commands[typeof(PrintCommand)]);

      file.AddSeparator();

      // The recent files command is fetched twice: once as the item's command and once cast to
      // RecentFilesCommand so it can be passed to the MRU menu item that replaces the default
      // item.
      file.AddMenuItem(commands[typeof(RecentFilesCommand)], Keys.None, new MruCommandToolStripMenuItem((RecentFilesCommand)commands[typeof(RecentFilesCommand)]));

      file.AddSeparator();

      file.AddMenuItem(commands[typeof(ExitCommand)]);
    }

    /// <summary>
    /// Fills the Tools menu with add-in management, external tools, file format submission and
    /// options.
    /// </summary>
    private static void CreateToolsMenu(IMenu mainMenu, ICommandManager commands)
    {
      const string ToolsMenu = "Menu.Other";
      IMenu tools;

      tools = mainMenu.AddMenu(ToolsMenu, TranslationProvider.Translate("Too&ls", 't'));

      tools.AddMenuItem(commands[typeof(AddinManagerCommand)]);
      // No command is passed here. The menu item is supplied directly as an
      // ExternalToolCommandToolStripMenuItem.
      tools.AddMenuItem(null, Keys.None, new ExternalToolCommandToolStripMenuItem());
      tools.AddMenuItem(commands[typeof(ExternalToolsConfigurationCommand)]);
      
      tools.AddSeparator();

      tools.AddMenuItem(commands[typeof(SubmitFileFormatCommand)]);

      tools.AddSeparator();

      tools.AddMenuItem(commands[typeof(ToolsOptionsCommand)]);
    }

    /// <summary>
    /// Fills the View menu with toggles, a "Displayed" submenu, a theme item, the view list command
    /// and view formats.
    /// </summary>
    private static void CreateViewMenu(IMenu mainMenu, ICommandManager commands)
    {
      const string ViewMenu = "Menu.View";
      const string DisplayedMenu = "menu.View.Displayed";

      IMenu view;
      ViewListCommand viewList;

      view = mainMenu.AddMenu(ViewMenu, TranslationProvider.Translate("Menu_Cashbook_View", 'v'));

      // The cast gives access to the Menu property, and the View menu is handed to the command
      // before any items are added to it.
      viewList = (ViewListCommand)commands[typeof(ViewListCommand)]; 
      viewList.Menu = view;

      // Toggle commands are added with AddToggleMenu rather than AddMenuItem.
      view.AddToggleMenu(commands[typeof(AlwaysOnTopToggleCommand)]);

      view.AddSeparator();

      // The Displayed submenu is created with a string key but gets no items in this method.
      view.AddMenu(DisplayedMenu, TranslationProvider.Translate("Menu_Edit_Displayed", 't'));

      view.AddToggleMenu(commands[typeof(StatusBarToggleCommand)]);

      view.AddSeparator();

      // A ThemeCommandToolStripMenuItem is used as the item for the theme command.
      view.AddMenuItem(commands[typeof(ThemeCommand)], Keys.None, new ThemeCommandToolStripMenuItem());

      view.AddSeparator();

      // The view list command instance added here is the one that was given the View menu above.
      view.AddMenuItem(viewList);

      view.AddSeparator();

      view.AddMenuItem(commands[typeof(ViewFormatsCommand)]);
    }
  }
}
