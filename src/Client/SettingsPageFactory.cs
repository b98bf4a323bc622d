/*
 * Builds the option pages for the settings dialog: a general page, an appearance page extended
 * with layout options, and pages for palettes, colors and undo. Each page reads its current values
 * from the application settings cast to IPaletteEditorSettings. Each setting's Name comes from
 * nameof on the matching settings property, so renaming that property renames the setting too.
 */
using Cyotek.ApplicationServices;
using Cyotek.Windows.Forms.IndirectUi;
using Cyotek.ApplicationServices.Windows.Forms.Settings;

namespace Cyotek.ColorPaletteEditor.Client
{
  internal static class SettingsPageFactory
  {
    #region Methods

    /// <summary>
    /// Pages are added in the order general, appearance, palettes, colors, undo, because the
    /// collection initializer calls Add for each element in turn.
    /// </summary>
    internal static UiSettingGroupPageCollection CreateSettingsPages()
    {
      UiSettingGroupPageCollection result;

      result = new UiSettingGroupPageCollection
      {
        SettingsPages.CreateGeneralPage(),
        GetAppearanceSettings(),
        GetPaletteSettings(),
        GetColorSettings(),
        GetUndoSettings()
      };

      return result;
    }

    private static UiSettingGroupPage GetAppearanceSettings()
    {
      // The explicit cast throws InvalidCastException if the current settings object does not
      // implement IPaletteEditorSettings; the other page builders make the same cast.
      IPaletteEditorSettings settings = (IPaletteEditorSettings)ServiceManager.Current.Settings;
      UiSettingGroupPage result;

      result = SettingsPages.CreateAppearancePage();

      UiSettingGroup group;

      group = new UiSettingGroup("Layout", TranslationProvider.Translate("Layout"));
      // Each setting's Value is seeded from the current settings, so the dialog opens showing what
      // is stored now.
      group.Settings.Add(new EnumUiSetting<GridMode>
      {
      Name = nameof(IPaletteEditorSettings.GridMode), Text = TranslationProvider.Translate("Grid view:", 'm'), Value = settings.GridMode
      });

      // Swatch width and height each accept 4 to 256, and columns accept 4 to 64; for example, a
      // width of 300 lies outside its range.
      group.Settings.Add(new IntegerUiSetting
      {
        Name = nameof(IPaletteEditorSettings.SwatchWidth),
        Text = TranslationProvider.Translate("Width:", 'w'),
        Value = settings.SwatchWidth,
        Minimum = 4,
        Maximum = 256
      });

      group.Settings.Add(new IntegerUiSetting
      {
        Name = nameof(IPaletteEditorSettings.SwatchHeight),
        Text = TranslationProvider.Translate("Height:", 'h'),
        Value = settings.SwatchHeight,
        Minimum = 4,
        Maximum = 256
      });

      group.Settings.Add(new IntegerUiSetting
      {
        Name = nameof(IPaletteEditorSettings.GridColumns),
        Text = TranslationProvider.Translate("Columns:", 'c'),
        Value = settings.GridColumns,
        Minimum = 4,
        Maximum = 64
      });

      // The tooltip format is multi-line text whose hint lists the placeholders it may contain and
      // says that a literal \n marks a line break.
      group.Settings.Add(new StringUiSetting
      {
        Name = nameof(IPaletteEditorSettings.ToolTipFormat),
        Text = TranslationProvider.Translate("Tooltip format:", 't'),
        Value = settings.ToolTipFormat,
        HintText = TranslationProvider.Translate("Available fields are {index}, {hex}, {rgb}, {rgba}, {hls}, {hsla}, {devicename} and {webname}\r\nUse \\n for line breaks"),
        HelpTopic = "GeneralTooltip",
        MultiLine = true
      });

      // Inserting at index 0 puts the layout group ahead of any groups the appearance page already
      // holds, whereas the other pages append with Add.
      result.Groups.Insert(0, group);


      return result;
    }

    private static UiSettingGroupPage GetColorSettings()
    {
      IPaletteEditorSettings settings = (IPaletteEditorSettings)ServiceManager.Current.Settings;
      UiSettingGroupPage result;

      result = new UiSettingGroupPage("Colors", TranslationProvider.Translate("Colors"), "Color.ico");

      UiSettingGroup group;

      group = new UiSettingGroup("Colors", TranslationProvider.Translate("Colors"));
      group.Settings.Add(new BooleanUiSetting
      {
        Name = nameof(IPaletteEditorSettings.EnableAlphaEditing),
        Text = TranslationProvider.Translate("Enable alpha editing", 'a'),
        Value = settings.EnableAlphaEditing
      });

      // The lightness and saturation increments each accept 1 to 25.
      group.Settings.Add(new IntegerUiSetting
      {
        Name = nameof(IPaletteEditorSettings.LightnessIncrement),
        Text = TranslationProvider.Translate("Lightness increment:", 'l'),
        Value = settings.LightnessIncrement,
        Minimum = 1,
        Maximum = 25
      });

      group.Settings.Add(new IntegerUiSetting
      {
        Name = nameof(IPaletteEditorSettings.SaturationIncrement),
        Text = TranslationProvider.Translate("Saturation increment:", 's'),
        Value = settings.SaturationIncrement,
        Minimum = 1,
        Maximum = 25
      });

      result.Groups.Add(group);

      return result;
    }

    private static UiSettingGroupPage GetPaletteSettings()
    {
      IPaletteEditorSettings settings = (IPaletteEditorSettings)ServiceManager.Current.Settings;
      UiSettingGroupPage result;

      result = new UiSettingGroupPage("Palettes", TranslationProvider.Translate("Palettes"), "Palette.ico");

      UiSettingGroup group;

      group = new UiSettingGroup("Behaviour", TranslationProvider.Translate("Palette behaviour"));
      // The palette page gets two groups in turn: a behaviour group holding the auto-copy flag,
      // then a copy-format group.
      group.Settings.Add(new BooleanUiSetting
      {
        Name = nameof(IPaletteEditorSettings.AutomaticCopy),
        Text = TranslationProvider.Translate("Copy selection to clipboard automatically", 'u'),
        Value = settings.AutomaticCopy
      });

      result.Groups.Add(group);

      group = new UiSettingGroup("CopyFormats", TranslationProvider.Translate("Color copy"));
      // Copy formats are edited as a list of strings with one format per line, for example Hex on
      // one line and Rgb on the next.
      group.Settings.Add(new StringListUiSetting
      {
        Name = nameof(IPaletteEditorSettings.CopyColorFormats),
        Text = TranslationProvider.Translate("Formats:", 'f'),
        Value = settings.CopyColorFormats,
        HintText = TranslationProvider.Translate("Available formats are Hex, Rgb, Rgba, Hsl, Hsla and Name.\r\nOne format per line"),
        HelpTopic = "AdvancedCopyFormat"
      });
      result.Groups.Add(group);

      return result;
    }

    private static UiSettingGroupPage GetUndoSettings()
    {
      IPaletteEditorSettings settings = (IPaletteEditorSettings)ServiceManager.Current.Settings;
      UiSettingGroupPage result;

      result = new UiSettingGroupPage("Undo", TranslationProvider.Translate("Undo"), "Undo.ico");

      UiSettingGroup group;

      group = new UiSettingGroup("Undo", TranslationProvider.Translate("Undo and redo"));
      group.Settings.Add(new BooleanUiSetting
      {
        Name = nameof(IPaletteEditorSettings.UndoEnabled),
        Text = TranslationProvider.Translate("Enable undo and redo"),
        Value = settings.UndoEnabled
      });

      // The undo step limit accepts 10 to 1000.
      group.Settings.Add(new IntegerUiSetting
      {
        Name = nameof(IPaletteEditorSettings.UndoStepsLimit),
        Text = TranslationProvider.Translate("Number of steps to allow:", 's'),
        Value = settings.UndoStepsLimit,
        Minimum = 10,
        Maximum = 1000
      });

      result.Groups.Add(group);

      return result;
    }

    #endregion
  }
}
