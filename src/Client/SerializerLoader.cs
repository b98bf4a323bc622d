/*
 * Loads plugin assemblies from a plugins folder beside the executable when that folder exists,
 * then loads the serializers and the custom wrapped serializers. The custom load still receives
 * the folder path when the folder is absent.
 */
using System.IO;
using System.Windows.Forms;
using Cyotek.ColorPaletteEditor.Serialization;

namespace Cyotek.ColorPaletteEditor.Client
{
  internal static partial class SerializerLoader
  {
    private const string PLUGIN_PATH = "plugins";

    #region Methods

    public static void LoadPlugins()
    {
      string pluginPath;

      pluginPath = Path.Combine(Application.StartupPath, PLUGIN_PATH);

      if (Directory.Exists(pluginPath))
      {
        PluginManager.LoadAssemblies(pluginPath);
      }

      SerializationManager.LoadSerializers();
      WrappedSerializer.LoadCustom(pluginPath);
    }

    #endregion
  }
}
