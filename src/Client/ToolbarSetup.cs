/*
 * Builds two toolbars, Main and Palette, from commands the command manager already holds, fetching
 * each command by its type and grouping buttons with separators. It must run after the command
 * assemblies are registered, which Startup does first.
 */
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Commands;
using Cyotek.ApplicationServices.Windows.Forms.Commands;
using Cyotek.ColorPaletteEditor.Serialization;
using Cyotek.ColorPaletteEditor.ApplicationServices.Commands;

namespace Cyotek.ColorPaletteEditor.Client
{
  internal static class ToolbarSetup
  {
    #region Methods

    public static void CreateToolbars()
    {
      ICommandManager commandManager;
      IToolbarCollection toolbars;

      commandManager = ServiceManager.Current.CommandManager;
      toolbars = ServiceManager.Current.Application.Toolbars;

      CreateMainToolbar(toolbars, commandManager);
      CreatePaletteToolbar(toolbars, commandManager);
    }

    private static void CreateMainToolbar(IToolbarCollection toolbars, ICommandManager commandManager)
    {
      IToolbar toolbar;

      toolbar = toolbars.Add("Main", TranslationProvider.Translate("Main"));

      // Each indexer lookup returns the command registered for that type, and buttons appear in
      // the order they are added: file, edit, undo and redo, then color copy.
      toolbar.AddButton(commandManager[typeof(NewPaletteCommand)]);
      toolbar.AddButton(commandManager[typeof(OpenFileCommand)]);
      toolbar.AddButton(commandManager[typeof(SavePaletteCommand)]);
      toolbar.AddButton(commandManager[typeof(PrintCommand)]);
      toolbar.AddSeparator();
      toolbar.AddButton(commandManager[typeof(EditCutCommand)]);
      toolbar.AddButton(commandManager[typeof(EditCopyCommand)]);
      toolbar.AddButton(commandManager[typeof(EditPasteCommand)]);
      toolbar.AddButton(commandManager[typeof(EditDeleteCommand)]);
      toolbar.AddSeparator();
      toolbar.AddButton(commandManager[typeof(EditUndoCommand)]);
      toolbar.AddButton(commandManager[typeof(EditRedoCommand)]);
      toolbar.AddSeparator();
      // The copy-color command is cast to IListCommand to back a split button, and the cast throws
      // if the registered command does not implement that interface.
      toolbar.AddSplitButton((IListCommand)commandManager[typeof(CopyColorCommand)]);
    }

    private static void CreatePaletteToolbar(IToolbarCollection toolbars, ICommandManager commandManager)
    {
      IToolbar toolbar;

      toolbar = toolbars.Add("Palette", TranslationProvider.Translate("Palette"));

      // The Palette toolbar groups creating a palette from an image, adding and editing swatches,
      // color sync, and resizing and reordering, with separators between the groups.
      toolbar.AddButton(commandManager[typeof(NewPaletteFromImageCommand)]);
      toolbar.AddSeparator();
      toolbar.AddButton(commandManager[typeof(AddSwatchCommand)]);
      toolbar.AddButton(commandManager[typeof(EditSwatchCommand)]);
      toolbar.AddSeparator();
      toolbar.AddButton(commandManager[typeof(SyncColorCommand)]);
      toolbar.AddSeparator();
      toolbar.AddButton(commandManager[typeof(ResizePaletteCommand)]);
      toolbar.AddButton(commandManager[typeof(ReorderPaletteCommand)]);
    }

    #endregion
  }
}
