/*
 * A dialog that edits a working copy of a PrintSettings object and hands it back through Settings.
 * Each color, size and font handler writes its control's value straight into that copy. Loading a
 * preset or resetting replaces the copy, and ApplySettings then pushes its values into the
 * controls. OnShown does the first fill: it picks the last-used preset or falls back to defaults.
 * OK checks the three fonts, saves the copy as the last-used preset and closes with OK, so the
 * caller reads Settings only after that.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cyotek.ApplicationServices;
using Cyotek.ApplicationServices.ResourceManager;
using Cyotek.Drawing;
using Cyotek.Windows.Forms;

namespace Cyotek.ColorPaletteEditor.Client
{
  public class PrintOptionsDialog : Dialog
  {
    #region Fields

    /// <summary>
    /// Title of the settings given to the constructor, written back after every preset load or
    /// reset so those never replace it; null when the parameterless constructor is used.
    /// </summary>
    private readonly string _originalTitle;

    /// <summary>
    /// The working copy: handlers mutate it, while preset loads and resets swap in a new instance,
    /// so callers must read Settings after the dialog closes rather than hold an earlier reference.
    /// </summary>
    private PrintSettings _settings;

    private IContainer components;

    private PresetCommandBar _presetCommandBar;

    private ColorButton _borderColorButton;

    private ColorButton _innerBorderColorButton;

    private ColorButton _textColorButton;

    private GroupBox _fontsGroupBox;

    private Label _borderColorLabel;

    private TextBox _bodyTextBox;

    private Label _bodyLabel;

    private Button _bodyBrowseButton;

    private Label _textColorLabel;

    private TextBox _headerTextBox;

    private Label _headerLabel;

    private Button _headerBrowseButton;

    private TextBox _titleTextBox;

    private Label _titleLabel;

    private Button _titleBrowseButton;

    private GroupBox _transformationGroupBox;

    private IntegerUpDown _paddingUpDown;

    private Label _paddingLabel;

    private IntegerUpDown _swatchHeightUpDown;

    private Label _swatchHeightLabel;

    private Button _okButton;

    private Button _cancelButton;

    private Cyotek.Windows.Forms.ErrorProvider _errorProvider;

    #endregion

    #region Constructors

    /// <summary>
    /// Leaves _settings null; it is first assigned when OnShown loads a preset or defaults.
    /// </summary>
    public PrintOptionsDialog()
    {
      this.InitializeComponent();
    }

    public PrintOptionsDialog(PrintSettings settings)
      : this()
    {
      this._originalTitle = settings.Title;
      // Edits go to the clone, not to the object passed in.
      this._settings = settings.Clone();
    }

    #endregion

    /// <summary>
    /// Hidden from the designer's property grid.
    /// </summary>
    [Browsable(false)]
    public PrintSettings Settings
    {
      get
      {
        return this._settings;
      }
    }

    #region Overrides

    /// <inheritdoc />
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // Replaces the designer texts with translated ones, looked up by key.
      TranslationServices.T(this._okButton, "OK");
      TranslationServices.T(this._cancelButton, "Cancel");

      TranslationServices.T(this._fontsGroupBox, "Fonts");

      TranslationServices.T(this._titleLabel, "Title", 't');
      TranslationServices.T(this._titleBrowseButton, "Browse", 'r');
      TranslationServices.T(this._headerLabel, "Header", 'e');
      TranslationServices.T(this._headerBrowseButton, "Browse", 'o');
      TranslationServices.T(this._bodyBrowseButton, "Browse", 'w');
      TranslationServices.T(this._bodyLabel, "Body", 'f');
      TranslationServices.T(this._textColorLabel, "TextColor", 'c');
      TranslationServices.T(this._borderColorLabel, "BorderColor", 'b');

      TranslationServices.T(this._transformationGroupBox, "Transformation");

      TranslationServices.T(this._swatchHeightLabel, "SwatchHeight", 'i');
      TranslationServices.T(this._paddingLabel, "Padding", 'd');
    }

    /// <inheritdoc />
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      // The command bar's AutoSelect is off, so this is where the first preset gets picked; a
      // false result means no usable last preset.
      if (!this._presetCommandBar.SelectPreset(PresetManager.LastUsedName))
      {
        // failed to load from last used (or no last used), go to following defaults
        this.ResetToDefault();
      }
    }

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    #endregion

    #region Event Handlers

    private void BorderColorButton_ColorChanged(object sender, EventArgs e)
    {
      this._settings.BorderColor = this._borderColorButton.Color;
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
      // Sets the result explicitly as well, matching the button's designer DialogResult.
      this.DialogResult = DialogResult.Cancel;

      this.Close();
    }

    /// <summary>
    /// Flags a null font on its control through the error provider and clears any earlier error
    /// once a font is present; returns whether the font is usable.
    /// </summary>
    private bool CheckFont(Font font, Control control)
    {
      const string name = "InvalidFont";

      bool result;

      if (font != null)
      {
        result = true;

        this._errorProvider.ClearError(control);
      }
      else
      {
        result = false;

        this._errorProvider.SetError(control, TranslationProvider.Translate(name));
      }

      return result;
    }

    /// <summary>
    /// The getter seeds the font dialog; only an OK result updates both the read-only text box and
    /// the setting, so cancelling leaves both untouched.
    /// </summary>
    private void ChangeFont(Func<Font> getter, Action<Font> setter, Control control)
    {
      using (var dialog = new Cyotek.Windows.Forms.FontDialog())
      {
        Font selected;

        dialog.Font = getter();

        if (dialog.ShowDialog() == DialogResult.OK)
        {
          selected = dialog.Font;

          control.Text = selected.ToFriendlyName();

          setter(selected);
        }
      }
    }

    private void FontBodyBrowseButton_Click(object sender, EventArgs e)
    {
      this.ChangeFont(() => this._settings.BodyFont, value => this._settings.BodyFont = value, this._bodyTextBox);
    }

    private void FontHeaderBrowseButton_Click(object sender, EventArgs e)
    {
      this.ChangeFont(() => this._settings.HeaderFont, value => this._settings.HeaderFont = value, this._headerTextBox);
    }

    private void InnerBorderColorButton_ColorChanged(object sender, EventArgs e)
    {
      this._settings.InnerBorderColor = this._innerBorderColorButton.Color;
    }

    private void LoadSettings()
    {
      this._borderColorButton.Color = this._settings.BorderColor;
      this._swatchHeightUpDown.Value = this._settings.SwatchHeight;
      this._textColorButton.Color = this._settings.TextColor;
      this._innerBorderColorButton.Color = this._settings.InnerBorderColor;
      this._bodyTextBox.Text = this._settings.BodyFont.ToFriendlyName();
      this._headerTextBox.Text = this._settings.HeaderFont.ToFriendlyName();
      this._titleTextBox.Text = this._settings.TitleFont.ToFriendlyName();
      this._paddingUpDown.Value = this._settings.Padding;
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
      bool cancel;

      // CheckSettings shows an error beside the first missing font.
      cancel = !this.CheckSettings();

      if (!cancel)
      {
        PresetManager.SaveLast(SwatchPrinter.PresetCategory, this._settings);
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
      else
      {
        // OK is also the AcceptButton; None keeps the dialog open so the error can be corrected.
        this.DialogResult = DialogResult.None;
      }
    }

    private void PaddingUpDown_ValueChanged(object sender, EventArgs e)
    {
      this._settings.Padding = this._paddingUpDown.Value;
    }

    private void PresetCommandBar_LoadPreset(object sender, LoadPresetEventArgs e)
    {
      try
      {
        string fileName;

        // Assumes failure up front so a missing file or a thrown exception both report the load as
        // cancelled; only a completed load and apply clears it.
        e.Cancel = true;

        fileName = e.Preset.FileName;
        if (File.Exists(fileName))
        {
          // The loaded object replaces the working copy outright; ApplySettings then refreshes the
          // token, the controls and the title.
          this._settings = PresetManager.LoadPreset<PrintSettings>(fileName);
          this.ApplySettings();
          e.Cancel = false;
        }
        else
        {
          MessageWindow.Show(TranslationProvider.TranslateFormat("FileNoLongerExists", fileName), TranslationProvider.Translate("FileNotFound"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      catch (Exception ex)
      {
        // Any failure while reading or applying the preset ends up here instead of propagating out
        // of the event.
        ServiceManager.Current.Application.ShowExceptionDialog(ex, TranslationProvider.Translate("FileNotFound"), TranslationProvider.Translate("ErrorBrokenPreset"));
      }
    }

    private void PresetCommandBar_RequestPresetManager(object sender, EventArgs e)
    {
      // Supplies the command bar with a manager scoped to the printer's preset category and the
      // PrintSettings type.
      this._presetCommandBar.PresetManager = new PresetManager(SwatchPrinter.PresetCategory, typeof(PrintSettings));
    }

    private void PresetCommandBar_ResetToDefault(object sender, EventArgs e)
    {
      this.ResetToDefault();
    }

    private void ResetToDefault()
    {
      this._settings = new PrintSettings();
      this.ApplySettings();
    }

    private void ResetGeneratedTokens()
    {
      // The command bar holds a reference to the current settings object, so this must run
      // whenever _settings is replaced.
      this._presetCommandBar.Token = this._settings;
    }

    private void SwatchHeightUpDown_ValueChanged(object sender, EventArgs e)
    {
      this._settings.SwatchHeight = this._swatchHeightUpDown.Value;
    }

    private void TextColorButton_ColorChanged(object sender, EventArgs e)
    {
      this._settings.TextColor = this._textColorButton.Color;
    }

    private void TitleFontBrowseButton_Click(object sender, EventArgs e)
    {
      this.ChangeFont(() => this._settings.TitleFont, value => this._settings.TitleFont = value, this._titleTextBox);
    }

    /// <summary>
    /// Order matters: the token must point at the new object before the controls are filled, and
    /// the title is restored last because a preset or default instance carries its own.
    /// </summary>
    private void ApplySettings()
    {
      this.ResetGeneratedTokens();
      this.LoadSettings();
      this._settings.Title = this._originalTitle;
    }

    private bool CheckSettings()
    {
      bool result;

      // Short-circuits at the first null font: if TitleFont is null, header and body are not
      // checked, so any error icons they showed earlier stay as they were.
      result = this.CheckFont(this._settings.TitleFont, this._titleTextBox) && this.CheckFont(this._settings.HeaderFont, this._headerTextBox) && this.CheckFont(this._settings.BodyFont, this._bodyTextBox);

      return result;
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Both up-downs are capped at 256. Because the cancel button is the form's CancelButton,
    /// Escape also closes the dialog with Cancel.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this._presetCommandBar = new PresetCommandBar();
      this._borderColorButton = new ColorButton();
      this._innerBorderColorButton = new ColorButton();
      this._textColorButton = new ColorButton();
      this._fontsGroupBox = new GroupBox();
      this._headerTextBox = new TextBox();
      this._headerLabel = new Label();
      this._headerBrowseButton = new Button();
      this._titleTextBox = new TextBox();
      this._titleLabel = new Label();
      this._titleBrowseButton = new Button();
      this._borderColorLabel = new Label();
      this._bodyTextBox = new TextBox();
      this._bodyLabel = new Label();
      this._bodyBrowseButton = new Button();
      this._textColorLabel = new Label();
      this._transformationGroupBox = new GroupBox();
      this._paddingUpDown = new IntegerUpDown();
      this._paddingLabel = new Label();
      this._swatchHeightUpDown = new IntegerUpDown();
      this._swatchHeightLabel = new Label();
      this._okButton = new Button();
      this._cancelButton = new Button();
      this._errorProvider = new Cyotek.Windows.Forms.ErrorProvider(this.components);
      this._fontsGroupBox.SuspendLayout();
      this._transformationGroupBox.SuspendLayout();
      ((ISupportInitialize)this._paddingUpDown).BeginInit();
      ((ISupportInitialize)this._swatchHeightUpDown).BeginInit();
      this.SuspendLayout();
      // 
      // _presetCommandBar
      // 
      this._presetCommandBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this._presetCommandBar.AutoSelect = false;
      this._presetCommandBar.Location = new Point(12, 12);
      this._presetCommandBar.Name = "presetCommandBar";
      this._presetCommandBar.Size = new Size(340, 25);
      this._presetCommandBar.TabIndex = 4;
      this._presetCommandBar.LoadPreset += new EventHandler<LoadPresetEventArgs>(this.PresetCommandBar_LoadPreset);
      this._presetCommandBar.RequestPresetManager += new EventHandler(this.PresetCommandBar_RequestPresetManager);
      this._presetCommandBar.ResetToDefault += new EventHandler(this.PresetCommandBar_ResetToDefault);
      // 
      // _borderColorButton
      // 
      this._borderColorButton.Location = new Point(92, 134);
      this._borderColorButton.Name = "borderColorButton";
      this._borderColorButton.Size = new Size(98, 23);
      this._borderColorButton.TabIndex = 12;
      this._borderColorButton.UseVisualStyleBackColor = true;
      this._borderColorButton.ColorChanged += new EventHandler(this.BorderColorButton_ColorChanged);
      // 
      // _innerBorderColorButton
      // 
      this._innerBorderColorButton.Location = new Point(92, 163);
      this._innerBorderColorButton.Name = "innerBorderColorButton";
      this._innerBorderColorButton.Size = new Size(98, 23);
      this._innerBorderColorButton.TabIndex = 13;
      this._innerBorderColorButton.UseVisualStyleBackColor = true;
      this._innerBorderColorButton.ColorChanged += new EventHandler(this.InnerBorderColorButton_ColorChanged);
      // 
      // _textColorButton
      // 
      this._textColorButton.Location = new Point(92, 105);
      this._textColorButton.Name = "textColorButton";
      this._textColorButton.Size = new Size(98, 23);
      this._textColorButton.TabIndex = 10;
      this._textColorButton.UseVisualStyleBackColor = true;
      this._textColorButton.ColorChanged += new EventHandler(this.TextColorButton_ColorChanged);
      // 
      // _fontsGroupBox
      // 
      this._fontsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this._fontsGroupBox.Controls.Add(this._headerTextBox);
      this._fontsGroupBox.Controls.Add(this._headerLabel);
      this._fontsGroupBox.Controls.Add(this._headerBrowseButton);
      this._fontsGroupBox.Controls.Add(this._titleTextBox);
      this._fontsGroupBox.Controls.Add(this._titleLabel);
      this._fontsGroupBox.Controls.Add(this._titleBrowseButton);
      this._fontsGroupBox.Controls.Add(this._borderColorLabel);
      this._fontsGroupBox.Controls.Add(this._innerBorderColorButton);
      this._fontsGroupBox.Controls.Add(this._textColorButton);
      this._fontsGroupBox.Controls.Add(this._borderColorButton);
      this._fontsGroupBox.Controls.Add(this._bodyTextBox);
      this._fontsGroupBox.Controls.Add(this._bodyLabel);
      this._fontsGroupBox.Controls.Add(this._bodyBrowseButton);
      this._fontsGroupBox.Controls.Add(this._textColorLabel);
      this._fontsGroupBox.Location = new Point(12, 43);
      this._fontsGroupBox.Name = "fontsGroupBox";
      this._fontsGroupBox.Size = new Size(340, 199);
      this._fontsGroupBox.TabIndex = 0;
      this._fontsGroupBox.TabStop = false;
      this._fontsGroupBox.Text = "Fonts";
      // 
      // _headerTextBox
      // 
      this._headerTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this._headerTextBox.Location = new Point(92, 50);
      this._headerTextBox.Name = "headerTextBox";
      this._headerTextBox.ReadOnly = true;
      this._headerTextBox.Size = new Size(161, 20);
      this._headerTextBox.TabIndex = 4;
      // 
      // _headerLabel
      // 
      this._headerLabel.AutoSize = true;
      this._headerLabel.Location = new Point(11, 53);
      this._headerLabel.Name = "headerLabel";
      this._headerLabel.Size = new Size(69, 13);
      this._headerLabel.TabIndex = 3;
      this._headerLabel.Text = "Header:";
      // 
      // _headerBrowseButton
      // 
      this._headerBrowseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this._headerBrowseButton.Location = new Point(259, 48);
      this._headerBrowseButton.Name = "headerBrowseButton";
      this._headerBrowseButton.Size = new Size(75, 23);
      this._headerBrowseButton.TabIndex = 5;
      this._headerBrowseButton.Text = "Browse...";
      this._headerBrowseButton.UseVisualStyleBackColor = true;
      this._headerBrowseButton.Click += new EventHandler(this.FontHeaderBrowseButton_Click);
      // 
      // _titleTextBox
      // 
      this._titleTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this._titleTextBox.Location = new Point(92, 21);
      this._titleTextBox.Name = "titleTextBox";
      this._titleTextBox.ReadOnly = true;
      this._titleTextBox.Size = new Size(161, 20);
      this._titleTextBox.TabIndex = 1;
      // 
      // _titleLabel
      // 
      this._titleLabel.AutoSize = true;
      this._titleLabel.Location = new Point(11, 24);
      this._titleLabel.Name = "titleLabel";
      this._titleLabel.Size = new Size(54, 13);
      this._titleLabel.TabIndex = 0;
      this._titleLabel.Text = "Title:";
      // 
      // _titleBrowseButton
      // 
      this._titleBrowseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this._titleBrowseButton.Location = new Point(259, 19);
      this._titleBrowseButton.Name = "titleBrowseButton";
      this._titleBrowseButton.Size = new Size(75, 23);
      this._titleBrowseButton.TabIndex = 2;
      this._titleBrowseButton.Text = "Browse...";
      this._titleBrowseButton.UseVisualStyleBackColor = true;
      this._titleBrowseButton.Click += new EventHandler(this.TitleFontBrowseButton_Click);
      // 
      // _borderColorLabel
      // 
      this._borderColorLabel.AutoSize = true;
      this._borderColorLabel.Location = new Point(11, 139);
      this._borderColorLabel.Name = "borderColorLabel";
      this._borderColorLabel.Size = new Size(41, 13);
      this._borderColorLabel.TabIndex = 11;
      this._borderColorLabel.Text = "Border:";
      // 
      // _bodyTextBox
      // 
      this._bodyTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this._bodyTextBox.Location = new Point(92, 79);
      this._bodyTextBox.Name = "bodyTextBox";
      this._bodyTextBox.ReadOnly = true;
      this._bodyTextBox.Size = new Size(161, 20);
      this._bodyTextBox.TabIndex = 7;
      // 
      // _bodyLabel
      // 
      this._bodyLabel.AutoSize = true;
      this._bodyLabel.Location = new Point(11, 82);
      this._bodyLabel.Name = "bodyLabel";
      this._bodyLabel.Size = new Size(31, 13);
      this._bodyLabel.TabIndex = 6;
      this._bodyLabel.Text = "Body:";
      // 
      // _bodyBrowseButton
      // 
      this._bodyBrowseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this._bodyBrowseButton.Location = new Point(259, 77);
      this._bodyBrowseButton.Name = "bodyBrowseButton";
      this._bodyBrowseButton.Size = new Size(75, 23);
      this._bodyBrowseButton.TabIndex = 8;
      this._bodyBrowseButton.Text = "Browse...";
      this._bodyBrowseButton.UseVisualStyleBackColor = true;
      this._bodyBrowseButton.Click += new EventHandler(this.FontBodyBrowseButton_Click);
      // 
      // _textColorLabel
      // 
      this._textColorLabel.AutoSize = true;
      this._textColorLabel.Location = new Point(11, 110);
      this._textColorLabel.Name = "textColorLabel";
      this._textColorLabel.Size = new Size(34, 13);
      this._textColorLabel.TabIndex = 9;
      this._textColorLabel.Text = "Text:";
      // 
      // _transformationGroupBox
      // 
      this._transformationGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this._transformationGroupBox.Controls.Add(this._paddingUpDown);
      this._transformationGroupBox.Controls.Add(this._paddingLabel);
      this._transformationGroupBox.Controls.Add(this._swatchHeightUpDown);
      this._transformationGroupBox.Controls.Add(this._swatchHeightLabel);
      this._transformationGroupBox.Location = new Point(12, 248);
      this._transformationGroupBox.Name = "transformationGroupBox";
      this._transformationGroupBox.Size = new Size(340, 76);
      this._transformationGroupBox.TabIndex = 1;
      this._transformationGroupBox.TabStop = false;
      this._transformationGroupBox.Text = "Transformation";
      // 
      // _paddingUpDown
      // 
      this._paddingUpDown.Location = new Point(97, 45);
      this._paddingUpDown.Maximum = 256;
      this._paddingUpDown.Name = "paddingUpDown";
      this._paddingUpDown.Size = new Size(60, 20);
      this._paddingUpDown.TabIndex = 3;
      this._paddingUpDown.ValueChanged += new EventHandler(this.PaddingUpDown_ValueChanged);
      // 
      // _paddingLabel
      // 
      this._paddingLabel.AutoSize = true;
      this._paddingLabel.Location = new Point(11, 47);
      this._paddingLabel.Name = "paddingLabel";
      this._paddingLabel.Size = new Size(49, 13);
      this._paddingLabel.TabIndex = 2;
      this._paddingLabel.Text = "Padding:";
      // 
      // _swatchHeightUpDown
      // 
      this._swatchHeightUpDown.Location = new Point(97, 19);
      this._swatchHeightUpDown.Maximum = 256;
      this._swatchHeightUpDown.Name = "swatchHeightUpDown";
      this._swatchHeightUpDown.Size = new Size(60, 20);
      this._swatchHeightUpDown.TabIndex = 1;
      this._swatchHeightUpDown.ValueChanged += new EventHandler(this.SwatchHeightUpDown_ValueChanged);
      // 
      // _swatchHeightLabel
      // 
      this._swatchHeightLabel.AutoSize = true;
      this._swatchHeightLabel.Location = new Point(11, 21);
      this._swatchHeightLabel.Name = "swatchHeightLabel";
      this._swatchHeightLabel.Size = new Size(80, 13);
      this._swatchHeightLabel.TabIndex = 0;
      this._swatchHeightLabel.Text = "Swatch height:";
      // 
      // _okButton
      // 
      this._okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this._okButton.Location = new Point(196, 339);
      this._okButton.Name = "okButton";
      this._okButton.Size = new Size(75, 23);
      this._okButton.TabIndex = 2;
      this._okButton.Text = "OK";
      this._okButton.UseVisualStyleBackColor = true;
      this._okButton.Click += new EventHandler(this.OkButton_Click);
      // 
      // _cancelButton
      // 
      this._cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this._cancelButton.DialogResult = DialogResult.Cancel;
      this._cancelButton.Location = new Point(277, 339);
      this._cancelButton.Name = "cancelButton";
      this._cancelButton.Size = new Size(75, 23);
      this._cancelButton.TabIndex = 3;
      this._cancelButton.Text = "Cancel";
      this._cancelButton.UseVisualStyleBackColor = true;
      this._cancelButton.Click += new EventHandler(this.CancelButton_Click);
      // 
      // PrintOptionsDialog
      // 
      this.AcceptButton = this._okButton;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.CancelButton = this._cancelButton;
      this.ClientSize = new Size(364, 374);
      this.Controls.Add(this._cancelButton);
      this.Controls.Add(this._okButton);
      this.Controls.Add(this._transformationGroupBox);
      this.Controls.Add(this._fontsGroupBox);
      this.Controls.Add(this._presetCommandBar);
      this.HelpButton = true;
      this.HelpTopic = "printoptions";
      this.Name = "PrintOptionsDialog";
      this.Text = "Print Options";
      this._fontsGroupBox.ResumeLayout(false);
      this._fontsGroupBox.PerformLayout();
      this._transformationGroupBox.ResumeLayout(false);
      this._transformationGroupBox.PerformLayout();
      ((ISupportInitialize)this._paddingUpDown).EndInit();
      ((ISupportInitialize)this._swatchHeightUpDown).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
