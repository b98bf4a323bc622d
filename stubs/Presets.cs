// Stand-in for the maker's framework library Cyotek.ApplicationServices.ResourceManager: presets and resource folders.
using System;
using System.Windows.Forms;

namespace Cyotek.ApplicationServices.ResourceManager
{
  public static class ResourceManager
  {
    public static string UserPath { get; set; }

    public static string ApplicationPath { get; set; }
  }

  public class Preset
  {
    public string Name { get; set; }

    public string FileName { get; set; }
  }

  public class LoadPresetEventArgs : EventArgs
  {
    public bool Cancel { get; set; }

    public Preset Preset { get; set; }
  }

  public class PresetManager
  {
    public PresetManager(string category, Type type)
    {
    }

    public static string PresetPath { get; set; }

    public static string ApplicationPresetPath { get; set; }

    public static string LastUsedName => "Last used";

    public static void SaveLast(string category, object value)
    {
    }

    public static T LoadPreset<T>(string fileName) => default;
  }

  public class PresetCommandBar : UserControl
  {
    public event EventHandler<LoadPresetEventArgs> LoadPreset;

    public event EventHandler RequestPresetManager;

    public event EventHandler ResetToDefault;

    public bool AutoSelect { get; set; }

    public PresetManager PresetManager { get; set; }

    public object Token { get; set; }

    public bool SelectPreset(string name) => false;
  }
}

namespace Cyotek.Windows.Forms
{
  using System.ComponentModel;
  using System.Drawing.Printing;

  /// <summary>Printer, paper, orientation and margins of a document, and a Print button.</summary>
  public class PrintOptions : UserControl
  {
    public event EventHandler OrientationChanged;

    public event EventHandler PageMarginsChanged;

    public event EventHandler PaperSizeChanged;

    public event EventHandler PrinterChanged;

    public event EventHandler PrinterSettingsChanged;

    public event CancelEventHandler Print;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PrintDocument Document { get; set; }
  }
}
