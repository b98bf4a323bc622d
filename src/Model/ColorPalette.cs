/*
 * Models a palette document: immutable swatches in a list, and ColorPalette, which owns the
 * current list, its file format, file name, dirty flag and undo history. Every edit builds a new
 * list and goes through Update, which records an undo step and swaps the list in, raising
 * PropertyChanged and, for moves, MovedColor. Save writes with the pending format if there is one,
 * then makes that format the document's.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using Cyotek.ApplicationServices;
using Cyotek.ColorPaletteEditor.Serialization;

namespace Cyotek.ColorPaletteEditor
{
  public class ColorEntry
  {
    public ColorEntry(Color color, string name = null)
    {
      this.Color = color;
      this.Name = name;
    }

    public Color Color { get; }

    public string Name { get; }

    /// <summary>
    /// Hex leaves out alpha; any other format falls back to ToString(), which also starts with the
    /// hex.
    /// </summary>
    public string ToString(string format) => format == "#" ? string.Format("#{0:X2}{1:X2}{2:X2}", this.Color.R, this.Color.G, this.Color.B) : this.ToString();

    public override string ToString() => string.IsNullOrEmpty(this.Name) ? this.ToString("#") : this.ToString("#") + " " + this.Name;
  }

  public class ColorCollection : List<ColorEntry>
  {
    public ColorCollection()
    {
    }

    public ColorCollection(IEnumerable<ColorEntry> colors)
      : base(colors)
    {
    }
  }

  public class ColorPaletteEventArgs : EventArgs
  {
    public ColorPaletteEventArgs(int index)
    {
      this.Index = index;
    }

    public int Index { get; }
  }

  /// <summary>A palette document: its colours, the format it was read with, and its undo history.</summary>
  public class ColorPalette
  {
    public ColorPalette()
    {
      // A new palette uses the registered CyopalSerializer, or a new one when none is registered.
      this.Serializer = SerializationManager.All.OfType<CyopalSerializer>().FirstOrDefault() ?? new CyopalSerializer();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public event EventHandler<ColorPaletteEventArgs> MovedColor;

    /// <summary>
    /// Apply swaps this reference rather than changing the list, so a list held by an undo step
    /// keeps its contents.
    /// </summary>
    public ColorCollection Palette { get; private set; } = new ColorCollection();

    public int Count => this.Palette.Count;

    public ColorEntry this[int index] => this.Palette[index];

    public bool IsDirty { get; set; }

    public string FileName { get; set; }

    public bool AutoFlattened { get; set; }

    public ColorContainerSerializer Serializer { get; set; }

    public ColorContainerSerializer PendingSerializer { get; set; }

    public UndoManager UndoManager { get; } = new UndoManager();

    public void Add(Color color) => this.Insert(this.Count, new ColorEntry(color));

    /// <summary>
    /// Insert, SetColor and RemoveAt each build the new sequence from the current list and pass it
    /// to Update, so each one is a single undo step.
    /// </summary>
    public void Insert(int index, params ColorEntry[] colors) => this.Update(this.Palette.Take(index).Concat(colors).Concat(this.Palette.Skip(index)));

    public void SetColor(int index, ColorEntry color) => this.Update(this.Palette.Select((c, i) => i == index ? color : c));

    public void RemoveAt(int index) => this.Update(this.Palette.Where((c, i) => i != index));

    /// <summary>Replaces the colours, as one undoable step; a moved swatch's new index is raised through MovedColor.</summary>
    public void Update(IEnumerable<ColorEntry> colors, int movedIndex = -1)
    {
      ColorCollection before = this.Palette;
      // Copied before Palette changes: callers' queries run lazily over the current list, so they
      // have to be read now.
      ColorCollection after = new ColorCollection(colors);

      // Undo restores the old list without raising MovedColor, and redo repeats the move.
      this.UndoManager.Add(() => this.Apply(before, -1), () => this.Apply(after, movedIndex));
      this.Apply(after, movedIndex);
    }

    public void Save(string fileName)
    {
      // The pending format from Save As wins. It becomes the document's format only after the
      // write completes; if Write throws, the format, file name and dirty flag stay as they were.
      ColorContainerSerializer serializer = this.PendingSerializer ?? this.Serializer;

      using (Stream stream = File.Create(fileName))
      {
        serializer.Write(stream, this.Palette);
      }

      this.Serializer = serializer;
      this.PendingSerializer = null;
      this.FileName = fileName;
      this.IsDirty = false;
    }

    private void Apply(ColorCollection colors, int movedIndex)
    {
      this.Palette = colors;
      // Undoing back to the saved state still marks the document dirty.
      this.IsDirty = true;
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Palette)));

      if (movedIndex >= 0)
      {
        this.MovedColor?.Invoke(this, new ColorPaletteEventArgs(movedIndex));
      }
    }
  }
}
