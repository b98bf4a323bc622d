/*
 * Shows the document's palette as a grid of swatches and keeps the grid, the palette and the
 * selection in step. A click selects through SelectSwatch, which sets App's selected colour and
 * index, and App's SelectedColorIndexChanged event copies the index back into the grid. A
 * double-click runs Edit swatch. OnFileChanged moves the palette subscription to each new
 * document, and every palette property change after that reloads the grid and clamps the
 * selection. Execute serves undo, redo and the clipboard actions for this view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Windows.Forms;
using Cyotek.ColorPaletteEditor.ApplicationServices.Commands;
using Cyotek.ColorPaletteEditor.Windows.Forms;

namespace Cyotek.ColorPaletteEditor.ApplicationServices.Views
{
  /// <summary>The document view: the palette's swatches.</summary>
  public class PaletteView : ApplicationView, IActionProcessor
  {
    private readonly SwatchGrid _grid = new SwatchGrid { Dock = DockStyle.Fill };

    private readonly ToolTip _toolTip = new ToolTip();

    private ColorPalette _palette;

    /// <summary>
    /// -1 means no swatch is under the pointer. OnSettingsReloaded resets it so that the next mouse
    /// move rebuilds the tooltip text.
    /// </summary>
    private int _toolTipIndex = -1;

    public PaletteView()
    {
      this.Name = "Palette";
      this.Text = TranslationProvider.Translate("Palette");
      this.Controls.Add(_grid);

      // The cast and lookup need the main form to be an ApplicationForm that already holds the
      // Menu.EditColor menu when this view is built.
      _grid.ContextMenuStrip = ((ApplicationForm)ServiceManager.Current.Application.MainForm).ContextMenus["Menu.EditColor"];
      _grid.MouseDown += this.Grid_MouseDown;
      _grid.MouseDoubleClick += (sender, e) => ServiceManager.Current.CommandManager[typeof(EditSwatchCommand)].Execute(CommandSource.Automatic);
      _grid.MouseMove += this.Grid_MouseMove;
      App.SelectedColorIndexChanged += (sender, e) => _grid.SelectedIndex = App.SelectedColorIndex;

      this.OnSettingsReloaded();
    }

    public override ViewerType ViewType => ViewerType.Document;

    public SwatchGrid Grid => _grid;

    private static IPaletteEditorApplication App => ServiceManager.Current.GetService<IPaletteEditorApplication>();

    public virtual bool Execute(ApplicationAction action)
    {
      UndoManager undoManager = App.UndoManager;

      switch (action)
      {
        case ApplicationAction.Undo:
          undoManager.Undo();
          return true;
        case ApplicationAction.Redo:
          undoManager.Redo();
          return true;
        case ApplicationAction.Cut:
        case ApplicationAction.Copy:
        case ApplicationAction.Delete:
          // Cut copies then removes, Copy only copies and Delete only removes. With no selection
          // all three do nothing, yet they still return true.
          ColorEntry entry = Swatches.Selected;

          if (entry != null && action != ApplicationAction.Delete)
          {
            Clipboard.SetText(entry.ToString());
          }

          if (entry != null && action != ApplicationAction.Copy)
          {
            App.Palette.RemoveAt(Swatches.Index);
          }

          return true;
        case ApplicationAction.Paste:
          List<ColorEntry> entries = Swatches.Parse(Clipboard.GetText());

          if (entries.Count != 0)
          {
            Swatches.InsertAfterSelection(entries);
          }

          return true;
        default:
          return false;
      }
    }

    /// <summary>Selects the swatch of the given index, or nothing for -1.</summary>
    public static void SelectSwatch(int index)
    {
      App.SelectedColor = index >= 0 ? App.Palette[index] : null;
      App.SelectedColorIndex = index;
    }

    protected override void OnFileChanged(EventArgs e)
    {
      // Unhooking the previous palette stops its changes from reaching this view once another
      // document is open.
      if (_palette != null)
      {
        _palette.PropertyChanged -= this.Palette_PropertyChanged;
      }

      _palette = App.Palette;
      _palette.PropertyChanged += this.Palette_PropertyChanged;
      _grid.Colors = _palette.Palette;
    }

    protected override void OnSettingsReloaded()
    {
      IPaletteEditorSettings settings = (IPaletteEditorSettings)ServiceManager.Current.Settings;

      _grid.GridMode = settings.GridMode;
      _grid.SwatchSize = new Size(settings.SwatchWidth, settings.SwatchHeight);
      _grid.Columns = settings.GridColumns;
      _grid.Invalidate();
      _toolTipIndex = -1;
    }

    private void Grid_MouseDown(object sender, MouseEventArgs e)
    {
      int index = _grid.HitTest(e.Location);

      if (index != -1)
      {
        SelectSwatch(index);
      }
    }

    private void Grid_MouseMove(object sender, MouseEventArgs e)
    {
      int index = _grid.HitTest(e.Location);

      // The tooltip is only reset when the pointer moves onto another swatch or off all of them,
      // not on every move.
      if (index != _toolTipIndex)
      {
        _toolTipIndex = index;
        _toolTip.SetToolTip(_grid, index != -1 ? ColorFormatter.FormatToolTip(_palette[index], index, ((IPaletteEditorSettings)ServiceManager.Current.Settings).ToolTipFormat) : null);
      }
    }

    private void Palette_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      _grid.Colors = _palette.Palette;

      // The old index is clamped into the palette: 4 becomes 3 after the last of five colours is
      // removed, and -1 becomes 0. An empty palette selects nothing.
      SelectSwatch(_palette.Count != 0 ? Math.Min(Math.Max(App.SelectedColorIndex, 0), _palette.Count - 1) : -1);
    }
  }
}
