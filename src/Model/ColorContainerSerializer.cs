/*
 * Describes a palette file format: its name, extensions, colour count limits, colour types,
 * whether it stores names, and whether it can read, write or append, along with Read and Write.
 * The base class defaults to any count, Rgb colours, no names, and read and write.
 */
using System;
using System.IO;

namespace Cyotek.ColorPaletteEditor
{
  [Flags]
  public enum FormatSupport
  {
    None = 0,
    Names = 1
  }

  [Flags]
  public enum PersistenceOptions
  {
    None = 0,
    CanRead = 1,
    CanWrite = 2,
    CanAppend = 4
  }

  /// <summary>Reads and writes palettes of one file format.</summary>
  public abstract class ColorContainerSerializer
  {
    public abstract string Name { get; }

    public abstract string[] Extensions { get; }

    public virtual int Minimum => 0;

    public virtual int Maximum => int.MaxValue;

    public virtual string[] PrimaryColorTypes => new[] { "Rgb" };

    public virtual FormatSupport FormatSupport => FormatSupport.None;

    public virtual PersistenceOptions PersistenceOptions => PersistenceOptions.CanRead | PersistenceOptions.CanWrite;

    public abstract ColorCollection Read(Stream stream);

    public abstract void Write(Stream stream, ColorCollection colors);
  }
}
