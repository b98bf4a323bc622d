// Stand-in for the maker's framework library (Cyotek core): translations, usage statistics, small helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Cyotek
{
  public static class TranslationProvider
  {
    private static Dictionary<string, string> _texts;

    public static string Translate(string text)
    {
      if (_texts == null)
      {
        string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations.txt");

        _texts = new Dictionary<string, string>();

        if (File.Exists(fileName))
        {
          foreach (string line in File.ReadAllLines(fileName))
          {
            int separator = line.IndexOf('=');

            if (separator > 0)
            {
              _texts[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", Environment.NewLine);
            }
          }
        }
      }

      return text != null && _texts.TryGetValue(text, out string result) ? result : text;
    }

    public static string Translate(string text, char mnemonic)
    {
      string result = Translate(text);
      int index = result.IndexOf('&') == -1 ? result.IndexOf(mnemonic.ToString(), StringComparison.OrdinalIgnoreCase) : -1;

      return index == -1 ? result : result.Insert(index, "&");
    }

    public static string TranslateFormat(string key, params object[] args) => string.Format(Translate(key), args);
  }

  /// <summary>Usage statistics, kept in memory: the maker's statistics server cannot be had.</summary>
  public static class Session
  {
    public static Dictionary<string, int> Counters { get; } = new Dictionary<string, int>();

    public static void IncrementCounter(string name, object detail)
    {
      string key = name + ":" + detail;

      Counters.TryGetValue(key, out int count);
      Counters[key] = count + 1;
    }
  }

  public static class NumericExtensions
  {
    public static bool Between(this int value, int minimum, int maximum) => value >= minimum && value <= maximum;
  }

  public static class StringBuilderCache
  {
    public static StringBuilder Acquire(int capacity) => new StringBuilder(capacity);

    public static void Release(StringBuilder builder)
    {
    }
  }

  public static class PluginManager
  {
    private static readonly List<string> _paths = new List<string>();

    public static List<Assembly> Assemblies { get; } = new List<Assembly>();

    /// <summary>The names of what each plug-in assembly adds, as the program finds them.</summary>
    public static Dictionary<Assembly, string[]> Addins { get; } = new Dictionary<Assembly, string[]>();

    public static void AddAssemblyPath(string path) => _paths.Add(path);

    public static void LoadAssemblies(string path)
    {
      foreach (string fileName in Directory.GetFiles(path, "*.dll"))
      {
        Assembly assembly = Assembly.LoadFrom(fileName);

        if (!Assemblies.Contains(assembly))
        {
          Assemblies.Add(assembly);
        }
      }
    }
  }
}
