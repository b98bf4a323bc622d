// Stand-in for the maker's framework library Cyotek.ApplicationServices.ResourceManager: presets and resource folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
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

    public override string ToString() => this.Name;
  }

  public class LoadPresetEventArgs : EventArgs
  {
    public bool Cancel { get; set; }

    public Preset Preset { get; set; }
  }

  /// <summary>Presets of a category: files `name.preset` holding the object (BinaryFormatter) under PresetPath/category (the user's) and ApplicationPresetPath/category (the program's).</summary>
  public class PresetManager
  {
    private const string Extension = ".preset";

    public PresetManager(string category, Type type)
    {
      this.Category = category;
    }

    public static string PresetPath { get; set; }

    public static string ApplicationPresetPath { get; set; }

    public static string LastUsedName => "Last used";

    public string Category { get; }

    public static void SaveLast(string category, object value) => Write(GetFileName(category, LastUsedName), value);

    public static T LoadPreset<T>(string fileName)
    {
      using (Stream stream = File.OpenRead(fileName))
      {
        return (T)new BinaryFormatter().Deserialize(stream);
      }
    }

    public List<Preset> GetPresets() => new[] { PresetPath, ApplicationPresetPath }.Where(path => path != null).Select(path => Path.Combine(path, this.Category)).Where(Directory.Exists).SelectMany(folder => Directory.GetFiles(folder, "*" + Extension)).Select(file => new Preset { Name = Path.GetFileNameWithoutExtension(file), FileName = file }).ToList();

    public void Save(string name, object value) => Write(GetFileName(this.Category, name), value);

    private static string GetFileName(string category, string name) => Path.Combine(PresetPath, category, name + Extension);

    private static void Write(string fileName, object value)
    {
      Directory.CreateDirectory(Path.GetDirectoryName(fileName));

      using (Stream stream = File.Create(fileName))
      {
        new BinaryFormatter().Serialize(stream, value);
      }
    }
  }

  /// <summary>A bar of presets: a list of the category's presets (choosing one loads it), Save (under the name typed in the list) and Reset.</summary>
  public class PresetCommandBar : UserControl
  {
    private readonly ComboBox _presets = new ComboBox { Dock = DockStyle.Fill };

    private bool _filling;

    public PresetCommandBar()
    {
      Button save = new Button { Text = TranslationProvider.Translate("Save"), Dock = DockStyle.Right, Width = 60 };
      Button reset = new Button { Text = TranslationProvider.Translate("Reset"), Dock = DockStyle.Right, Width = 60 };

      save.Click += (sender, e) => this.Save(_presets.Text);
      reset.Click += (sender, e) => this.ResetToDefault?.Invoke(this, EventArgs.Empty);
      _presets.SelectedIndexChanged += (sender, e) =>
      {
        if (!_filling && _presets.SelectedItem is Preset preset)
        {
          this.OnLoadPreset(preset);
        }
      };

      this.Controls.Add(_presets);
      this.Controls.Add(save);
      this.Controls.Add(reset);
    }

    public event EventHandler<LoadPresetEventArgs> LoadPreset;

    public event EventHandler RequestPresetManager;

    public event EventHandler ResetToDefault;

    public bool AutoSelect { get; set; }

    public PresetManager PresetManager { get; set; }

    /// <summary>The object that Save writes.</summary>
    public object Token { get; set; }

    /// <summary>Loads the preset of that name; false when there is none or it could not be loaded.</summary>
    public bool SelectPreset(string name)
    {
      if (this.PresetManager == null)
      {
        this.Fill();
      }

      Preset preset = _presets.Items.Cast<Preset>().FirstOrDefault(item => item.Name == name);

      return preset != null && this.OnLoadPreset(preset);
    }

    public void Save(string name)
    {
      if (!string.IsNullOrWhiteSpace(name))
      {
        this.PresetManager.Save(name, this.Token);
        this.Fill();
        _presets.Text = name;
      }
    }

    private void Fill()
    {
      if (this.PresetManager == null)
      {
        this.RequestPresetManager?.Invoke(this, EventArgs.Empty);
      }

      _filling = true;
      _presets.Items.Clear();
      _presets.Items.AddRange(this.PresetManager.GetPresets().ToArray());
      _filling = false;
    }

    private bool OnLoadPreset(Preset preset)
    {
      LoadPresetEventArgs e = new LoadPresetEventArgs { Preset = preset };

      this.LoadPreset?.Invoke(this, e);

      if (!e.Cancel)
      {
        _filling = true;
        _presets.SelectedItem = preset;
        _filling = false;
      }

      return !e.Cancel;
    }
  }
}

namespace Cyotek.Windows.Forms
{
  using System.ComponentModel;
  using System.Drawing.Printing;

  /// <summary>Printer, paper, orientation and margins of a document, and a Print button.</summary>
  public class PrintOptions : UserControl
  {
    private readonly ComboBox _printers = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };

    private readonly ComboBox _paperSizes = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200, DisplayMember = "PaperName" };

    private readonly ComboBox _orientation = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };

    private readonly IntegerUpDown[] _margins = Enumerable.Range(0, 4).Select(i => new IntegerUpDown { Maximum = 1000, Width = 48 }).ToArray();

    private PrintDocument _document;

    private bool _loading;

    public PrintOptions()
    {
      FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
      FlowLayoutPanel margins = new FlowLayoutPanel { AutoSize = true };
      Button print = new Button { Text = TranslationProvider.Translate("Print") };

      foreach (string printer in PrinterSettings.InstalledPrinters)
      {
        _printers.Items.Add(printer);
      }

      _orientation.Items.AddRange(new object[] { TranslationProvider.Translate("Portrait"), TranslationProvider.Translate("Landscape") });
      margins.Controls.AddRange(_margins);
      panel.Controls.AddRange(new Control[] { this.Caption("Printer"), _printers, this.Caption("Paper size"), _paperSizes, this.Caption("Orientation"), _orientation, this.Caption("Margins (left, right, top, bottom)"), margins, print });
      this.Controls.Add(panel);

      _printers.SelectedIndexChanged += (sender, e) => this.Change(() =>
      {
        _document.PrinterSettings.PrinterName = (string)_printers.SelectedItem;
        this.FillPaperSizes();
      }, () => this.PrinterChanged);
      _paperSizes.SelectedIndexChanged += (sender, e) => this.Change(() => _document.DefaultPageSettings.PaperSize = (PaperSize)_paperSizes.SelectedItem, () => this.PaperSizeChanged);
      _orientation.SelectedIndexChanged += (sender, e) => this.Change(() => _document.DefaultPageSettings.Landscape = _orientation.SelectedIndex == 1, () => this.OrientationChanged);

      foreach (IntegerUpDown margin in _margins)
      {
        margin.ValueChanged += (sender, e) => this.Change(() => _document.DefaultPageSettings.Margins = new Margins(_margins[0].Value, _margins[1].Value, _margins[2].Value, _margins[3].Value), () => this.PageMarginsChanged);
      }

      print.Click += (sender, e) =>
      {
        CancelEventArgs args = new CancelEventArgs();

        this.Print?.Invoke(this, args);

        if (!args.Cancel)
        {
          _document.Print();
        }
      };
    }

    public event EventHandler OrientationChanged;

    public event EventHandler PageMarginsChanged;

    public event EventHandler PaperSizeChanged;

    public event EventHandler PrinterChanged;

    public event EventHandler PrinterSettingsChanged;

    public event CancelEventHandler Print;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PrintDocument Document
    {
      get => _document;
      set
      {
        PageSettings page = value.DefaultPageSettings;

        _document = value;
        _loading = true;
        _printers.SelectedItem = value.PrinterSettings.PrinterName;
        _orientation.SelectedIndex = page.Landscape ? 1 : 0;
        _margins[0].Value = page.Margins.Left;
        _margins[1].Value = page.Margins.Right;
        _margins[2].Value = page.Margins.Top;
        _margins[3].Value = page.Margins.Bottom;
        _loading = false;
        this.FillPaperSizes();
      }
    }

    private Label Caption(string text) => new Label { Text = TranslationProvider.Translate(text), AutoSize = true };

    private void Change(Action apply, Func<EventHandler> handler)
    {
      if (!_loading && _document != null)
      {
        apply();
        handler()?.Invoke(this, EventArgs.Empty);
      }
    }

    private void FillPaperSizes()
    {
      string current = _document.DefaultPageSettings.PaperSize.PaperName;

      _loading = true;
      _paperSizes.Items.Clear();

      foreach (PaperSize size in _document.PrinterSettings.PaperSizes)
      {
        _paperSizes.Items.Add(size);
      }

      _paperSizes.SelectedItem = _paperSizes.Items.Cast<PaperSize>().FirstOrDefault(size => size.PaperName == current);
      _loading = false;
    }
  }
}
