/*
 * Keeps the registry of palette serializers and chooses one for a file. LoadSerializers fills All
 * with built-in serializers, and WrappedSerializer.LoadCustom appends plug-in ones.
 * ReadableProviders and WritableProviders filter All by the CanRead and CanWrite flags. The dialog
 * filters are built from those same sequences, so a filter's position matches the index
 * GetSerializer takes. PaletteOpener uses the readable list to open a file by its extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.Windows.Forms;

namespace Cyotek.ColorPaletteEditor.Serialization
{
  public static class SerializationManager
  {
    public static List<ColorContainerSerializer> All { get; } = new List<ColorContainerSerializer>();

    public static IEnumerable<ColorContainerSerializer> ReadableProviders => All.Where(s => (s.PersistenceOptions & PersistenceOptions.CanRead) != 0);

    public static IEnumerable<ColorContainerSerializer> WritableProviders => All.Where(s => (s.PersistenceOptions & PersistenceOptions.CanWrite) != 0);

    public static string DefaultOpenFilter => GetFilter(ReadableProviders);

    public static string DefaultSaveFilter => GetFilter(WritableProviders);

    /// <summary>Finds the serializers built into the program.</summary>
    public static void LoadSerializers()
    {
      All.Clear();
      // Only concrete types with a public parameterless constructor are created, so the abstract
      // TextPaletteSerializer and WrappedSerializer, whose constructor is private, are left out.
      // Clearing first means a repeated call also drops any plug-in serializers added since.
      All.AddRange(typeof(SerializationManager).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(ColorContainerSerializer).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null).Select(t => (ColorContainerSerializer)Activator.CreateInstance(t)));
    }

    /// <summary>The serializer of a save dialog's filter index (from 1), else of the file's extension.</summary>
    public static ColorContainerSerializer GetSerializer(string fileName, IEnumerable<ColorContainerSerializer> providers, int filterIndex = 0)
    {
      string extension = Path.GetExtension(fileName).TrimStart('.');

      // A filter index from 1 to the provider count picks by position, so index 2 of three
      // providers is the second. Otherwise the extension picks: for "Map.PAL", "PAL" matches a
      // serializer listing "pal" because case is ignored. The result is null when neither matches.
      return filterIndex > 0 && filterIndex <= providers.Count() ? providers.ElementAt(filterIndex - 1) : providers.FirstOrDefault(s => s.Extensions.Contains(extension, StringComparer.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Each provider becomes a description and pattern pair, and the pairs are joined in provider
    /// order. Name "GIMP Palette" with extension gpl gives "GIMP Palette (*.gpl)|*.gpl", and
    /// extensions a and b give "(*.a;*.b)|*.a;*.b".
    /// </summary>
    private static string GetFilter(IEnumerable<ColorContainerSerializer> providers) => string.Join("|", providers.Select(s => string.Format("{0} (*.{1})|*.{1}", s.Name, string.Join(";*.", s.Extensions))));
  }

  /// <summary>A serializer found in a plug-in assembly, used through the program's own serializer type.</summary>
  public class WrappedSerializer : ColorContainerSerializer
  {
    private readonly ColorContainerSerializer _serializer;

    private WrappedSerializer(ColorContainerSerializer serializer)
    {
      _serializer = serializer;
    }

    public override string Name => _serializer.Name;

    public override string[] Extensions => _serializer.Extensions;

    public override int Minimum => _serializer.Minimum;

    public override int Maximum => _serializer.Maximum;

    public override string[] PrimaryColorTypes => _serializer.PrimaryColorTypes;

    public override FormatSupport FormatSupport => _serializer.FormatSupport;

    public override PersistenceOptions PersistenceOptions => _serializer.PersistenceOptions;

    public Type SerializerType => _serializer.GetType();

    /// <summary>Adds the serializers of the plug-in assemblies loaded from the given folder.</summary>
    public static void LoadCustom(string path)
    {
      // Takes only plug-ins whose file sits directly in the given folder, comparing the absolute
      // folder path as plain text with each assembly's directory.
      foreach (Assembly assembly in PluginManager.Assemblies.Where(a => File.Exists(a.Location) && Path.GetDirectoryName(a.Location) == Path.GetFullPath(path)))
      {
        ColorContainerSerializer[] serializers = assembly.GetTypes().Where(t => !t.IsAbstract && typeof(ColorContainerSerializer).IsAssignableFrom(t)).Select(t => (ColorContainerSerializer)Activator.CreateInstance(t)).ToArray();

        SerializationManager.All.AddRange(serializers.Select(s => new WrappedSerializer(s)));
        // Records the names of the serializers each plug-in supplied, keyed by its assembly.
        PluginManager.Addins[assembly] = serializers.Select(s => s.Name).ToArray();
      }
    }

    public override ColorCollection Read(Stream stream) => _serializer.Read(stream);

    public override void Write(Stream stream, ColorCollection colors) => _serializer.Write(stream, colors);
  }

  public static class PaletteOpener
  {
    /// <summary>Reads a file of a known format: false when no serializer knows it; a palette of null when reading failed (reported).</summary>
    public static bool OpenPalette(string fileName, out ColorPalette palette)
    {
      // The result is true once a serializer matches, even if reading then fails, so callers must
      // also check palette for null. Exceptions outside the three caught types propagate.
      ColorContainerSerializer serializer = SerializationManager.GetSerializer(fileName, SerializationManager.ReadableProviders);

      palette = null;

      if (serializer != null)
      {
        try
        {
          using (Stream stream = File.OpenRead(fileName))
          {
            palette = new ColorPalette { Serializer = serializer, FileName = fileName };
            palette.Update(serializer.Read(stream));
            // Freshly loaded colours count as unchanged, so the flag is reset after Update.
            palette.IsDirty = false;
          }
        }
        catch (Exception ex) when (ex is InvalidDataException || ex is IOException || ex is UnauthorizedAccessException)
        {
          palette = null;
          MessageWindow.Show(string.Format("{0}\n{1}", fileName, ex.Message), TranslationProvider.Translate("OpenFileDialogTitle"), MessageBoxIcon.Error);
        }
      }

      return serializer != null;
    }
  }
}
