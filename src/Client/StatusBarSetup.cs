/*
 * Adds three empty status labels named ColorCount, TotalCount and ColorSerializer to the
 * application status bar, then gives every status label on the main form's status strip a flat
 * look with margins and padding.
 */
using System.Drawing;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.Windows.Forms;
using Cyotek.ColorPaletteEditor.ApplicationServices.Commands;

namespace Cyotek.ColorPaletteEditor.Client
{
  internal static class StatusBarSetup
  {
    #region Methods

    public static void AddStatusLabels()
    {
      IToolbar statusBar;

      statusBar = ServiceManager.Current.Application.StatusBar;

      statusBar.AddLabel("ColorCount", string.Empty);
      statusBar.AddLabel("TotalCount", string.Empty);
      statusBar.AddLabel("ColorSerializer", string.Empty);

      FormatStatusLabels();
    }

    private static void FormatStatusLabels()
    {
      ToolStripItemCollection items;

      // The cast assumes the main form is a MainForm, whose StatusStrip holds the items.
      items = ((MainForm)ServiceManager.Current.Application.MainForm).StatusStrip.Items;

      for (int i = 0; i < items.Count; i++)
      {
        if (items[i] is ToolStripStatusLabel label)
        {
          // Every label except the last item gets a right border as a divider. With three items,
          // indices 0 and 1 get Right and index 2 gets None. The test counts all items, so if the
          // last item is not a label, the final label keeps its border.
          label.BorderSides = i < items.Count - 1 ? ToolStripStatusLabelBorderSides.Right : ToolStripStatusLabelBorderSides.None;
          label.BorderStyle = Border3DStyle.Flat;
          label.Margin = new Padding(0, 2, 0, 2);
          label.Padding = new Padding(2, 0, 0, 2);
        }
      }
    }

    #endregion
  }
}
