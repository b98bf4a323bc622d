/*
 * Paints colours as equal-sized swatches in rows and outlines the selected one. ActualColumns sets
 * the row length, and both GetCellBounds (for painting) and HitTest (for mouse positions) go
 * through it, so they map index and position the same way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Cyotek.ColorPaletteEditor.Windows.Forms
{
  /// <summary>Draws colours as a grid of swatches.</summary>
  public class SwatchGrid : Control
  {
    /// <summary>
    /// Starts empty so painting and hit testing work before any colours are set.
    /// </summary>
    private IList<ColorEntry> _colors = new ColorEntry[0];

    private int _selectedIndex = -1;

    public SwatchGrid()
    {
      this.DoubleBuffered = true;
      this.ResizeRedraw = true;
    }

    public IList<ColorEntry> Colors
    {
      get => _colors;
      set
      {
        _colors = value;
        this.Invalidate();
      }
    }

    public int SelectedIndex
    {
      get => _selectedIndex;
      set
      {
        _selectedIndex = value;
        this.Invalidate();
      }
    }

    public GridMode GridMode { get; set; }

    public Size SwatchSize { get; set; } = new Size(24, 24);

    public int Columns { get; set; } = 16;

    /// <summary>
    /// Otherwise the width decides: 200 pixels of 24-pixel swatches gives 8 columns, and at least
    /// one column remains when the control is narrower than a swatch.
    /// </summary>
    public int ActualColumns => this.GridMode == GridMode.FixedColumns ? this.Columns : Math.Max(1, this.ClientSize.Width / this.SwatchSize.Width);

    /// <summary>
    /// With 8 columns, index 10 lands in column 2, row 1, at (48, 24).
    /// </summary>
    public Rectangle GetCellBounds(int index) => new Rectangle(index % this.ActualColumns * this.SwatchSize.Width, index / this.ActualColumns * this.SwatchSize.Height, this.SwatchSize.Width, this.SwatchSize.Height);

    /// <summary>The index of the swatch at the point, or -1.</summary>
    public int HitTest(Point point)
    {
      int column = point.X / this.SwatchSize.Width;
      int index = point.Y / this.SwatchSize.Height * this.ActualColumns + column;

      // Integer division truncates toward zero, so the sign checks stop points just left of or
      // above the grid from mapping to column or row 0.
      return point.X >= 0 && point.Y >= 0 && column < this.ActualColumns && index < _colors.Count ? index : -1;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

      for (int i = 0; i < _colors.Count; i++)
      {
        Rectangle bounds = this.GetCellBounds(i);

        using (Brush brush = new SolidBrush(_colors[i].Color))
        {
          e.Graphics.FillRectangle(brush, bounds);
        }

        // The outline is one pixel smaller than the cell so it stays inside it.
        e.Graphics.DrawRectangle(i == _selectedIndex ? Pens.White : SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
      }
    }
  }
}
