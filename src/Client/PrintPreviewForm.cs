/*
 * Drives a print preview dialog for a PrintDocument supplied through Document: a PrintOptions
 * panel edits printer settings, and a PrintPreviewControl renders the pages. Nothing is rendered
 * until the form is shown; OnShown fills the zoom list and calls UpdatePreview, which hooks
 * PrintPage and EndPrint to count pages while the preview renders and then resets the navigation
 * bar. Option changes and the refresh button re-render the preview. Zoom choices either set a
 * fixed factor or use negative sentinel values for page width, auto-fit and a custom dialog.
 * Printing for real swaps in a StandardPrintController and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Media;
using System.Windows.Forms;
using Cyotek.ColorPaletteEditor.Client.Properties;
using Cyotek.Drawing;
using Cyotek.Win32;
using Cyotek.Windows.Forms;
using Cyotek.Windows.Forms.Editors;

namespace Cyotek.ColorPaletteEditor.Client
{
  internal partial class PrintPreviewForm : CyotekForm
  {

    #region Constants

    /// <summary>
    /// Device-capability index passed to GetDeviceCaps to read the screen's horizontal logical DPI.
    /// </summary>
    private const int LOGPIXELSX = 88;

    private const int LOGPIXELSY = 90;

    /// <summary>
    /// Amount subtracted, together with the vertical scrollbar width, from the available width in
    /// AutoZoom.
    /// </summary>
    private const int MINIMUM_SPACING = 20;

    #endregion

    #region Instance Fields

    /// <summary>
    /// Key for the Printing handler in the form's Events list.
    /// </summary>
    private static readonly object _eventPrinting;

    /// <summary>
    /// Zoom choices shared by every instance; non-negative Percent values are real zoom levels, and
    /// -1, -2 and -3 are sentinels handled in ZoomOptions_SelectedIndexChanged.
    /// </summary>
    private static readonly ZoomOption[] _items;

    /// <summary>
    /// Stays false until OnShown completes, so OptionsOnChange ignores option events raised before
    /// the first preview.
    /// </summary>
    private bool _shown;

    /// <summary>
    /// Zero-based index of the page shown first; the text box displays it plus one.
    /// </summary>
    private int _currentPage;

    /// <summary>
    /// Zoom factor last applied, where 1.0 is 100%; it seeds the custom zoom dialog.
    /// </summary>
    private double _currentZoom;

    /// <summary>
    /// Incremented by Document_PrintPage during each preview render and reset by UpdatePreview.
    /// </summary>
    private int _pageCount;

    /// <summary>
    /// Physical size of the first page; Empty means it has not been measured since the last
    /// UpdatePreview.
    /// </summary>
    private System.Drawing.Size _paperSize;

    private PrintDocument _printDocument;

    /// <summary>
    /// Cached screen DPI; Empty means GetDpi has not yet queried the device.
    /// </summary>
    private System.Drawing.Point _resolution;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes <see langword="static" /> members of the <see cref="PrintPreviewForm" /> class.
    /// </summary>
    static PrintPreviewForm()
    {
      _eventPrinting = new object();

      _items = new[]
               {
                 new ZoomOption(25, TranslationProvider.Translate(@"I18N:ZoomLevel25")),
                 new ZoomOption(50, TranslationProvider.Translate(@"I18N:ZoomLevel50")),
                 new ZoomOption(75, TranslationProvider.Translate(@"I18N:ZoomLevel75")),
                 new ZoomOption(100, TranslationProvider.Translate(@"I18N:ZoomLevel100")),
                 new ZoomOption(150, TranslationProvider.Translate(@"I18N:ZoomLevel150")),
                 new ZoomOption(200, TranslationProvider.Translate(@"I18N:ZoomLevel200")),
                 new ZoomOption(-1, TranslationProvider.Translate(@"I18N:PageWidth")),
                 new ZoomOption(-2, TranslationProvider.Translate(@"I18N:AutoFitToWindow")),
                 new ZoomOption(-3, TranslationProvider.Translate(@"I18N:CustomZoom"))
               };
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PrintPreviewForm" /> class.
    /// </summary>
    public PrintPreviewForm()
    {
      this.InitializeComponent();
    }

    #endregion

    #region Events

    [Category(@"Action")]
    public event CancelEventHandler Printing
    {
      // Stored in the shared Events list rather than a field, so only subscribed forms hold a
      // delegate.
      add => this.Events.AddHandler(_eventPrinting, value);
      remove => this.Events.RemoveHandler(_eventPrinting, value);
    }

    #endregion

    #region Properties

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PrintDocument Document
    {
      get => _printDocument;
      set => _printDocument = value;
    }

    #endregion

    #region Overridden Methods

    /// <summary>
    /// <see cref="E:System.Windows.Forms.Form.Load" /> event.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      if (!this.DesignMode)
      {
        TranslationServices.T(this, @"I18N:PrintPreview");

        TranslationServices.T(this.pageLabel, @"I18N:Page");
        TranslationServices.T(this.zoomLabel, @"I18N:ZoomToolStripLabel", 's');
        TranslationServices.T(this.previousPageButton, @"I18N:PreviousPage", 'v');
        TranslationServices.T(this.nextPageButton, @"I18N:NextPage", 'n');
        TranslationServices.T(this.pageNumberLabel, @"I18N:PageNumber");

        // Keeps the translated format template so Document_EndPrint can fill in the page count
        // again after each render.
        this.pageNumberLabel.Tag = this.pageNumberLabel.Text;
      }
    }

    /// <summary>
    /// Raises the <see cref="Printing" /> event.
    /// </summary>
    /// <param name="e"></param>
    protected virtual void OnPrinting(CancelEventArgs e)
    {
      // Raised only by the refresh button; the options panel's Print path does not raise it.
      var eventHandler = (CancelEventHandler) this.Events[_eventPrinting];

      eventHandler?.Invoke(this, e);
    }

    /// <summary>
    /// <see cref="M:System.Windows.Forms.Control.OnShown(System.EventArgs)" />
    /// method.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      // Selecting the 100% entry inside PopulateZoomOptions triggers SelectedIndexChanged, so a
      // zoom is applied before the first render.
      this.PopulateZoomOptions();
      this.UpdatePreview();

      this._shown = true;
    }

    /// <summary>
    /// Processes a command key.
    /// </summary>
    /// <param name="keyData"></param>
    /// <returns>
    /// <see langword="true" /> if the character was processed by the control;
    /// otherwise, <see langword="false" />.
    /// </returns>
    protected override bool ProcessDialogKey(Keys keyData)
    {
      bool result;

      switch (keyData)
      {
        // Escape or Ctrl+W close the preview; any other key goes to the default dialog handling.
        case Keys.Escape:
        case Keys.Control | Keys.W:
          this.Close();
          result = true;
          break;
        default:
          result = base.ProcessDialogKey(keyData);
          break;
      }

      return result;
    }

    #endregion

    #region Methods

    private static System.Drawing.Point CalculatePercentageSize(System.Drawing.Point rectangle,
                                                                System.Drawing.Point source)
    {
      // Converts a pixel extent to hundredths of an inch, given dots per inch in source.
      return new(CalculatePercentage(rectangle.X, source.X), CalculatePercentage(rectangle.Y, source.Y));
    }

    private static int CalculatePercentage(int value, int source)
    {
      // For example, 850 pixels at 96 DPI gives 85000 / 96 = 885.4, truncated to 885.
      return (int) ((value * 100.0) / source);
    }

    private void GetPaperSize()
    {
      // the paper size isn't known until the document has been printed, so print it once
      // to a preview controller to find out

      if (this._paperSize.IsEmpty)
      {
        PrintController printController;
        PreviewPrintController previewController;

        // The existing controller is saved and put back afterwards so later printing is unaffected
        // by this measuring pass.
        printController = this._printDocument.PrintController;
        previewController = new PreviewPrintController();

        this._printDocument.PrintController = previewController;
        this._printDocument.Print();

        this._paperSize = previewController.GetPreviewPageInfo()[0].PhysicalSize;

        this._printDocument.PrintController = printController;
      }
    }

    private void Document_EndPrint(object sender, PrintEventArgs e)
    {
      // Detaching here pairs with the attach in UpdatePreview, so each render subscribes exactly
      // once.
      this._printDocument.PrintPage -= this.Document_PrintPage;
      this._printDocument.EndPrint -= this.Document_EndPrint;

      this.pageNumberLabel.Text = string.Format((string) this.pageNumberLabel.Tag, this._pageCount);
      // Every completed render returns the view to the first page.
      this._currentPage = 0;

      this.UpdateNavigationBar();
    }

    private void Document_PrintPage(object sender, PrintPageEventArgs e)
    {
      this._pageCount++;
    }

    private void GetDpi()
    {
      if (this._resolution.IsEmpty)
      {
        int dpix;
        int dpiy;

        // A screen Graphics supplies the HDC; ReleaseHdc in finally returns it even if a query
        // throws.
        using (var graphics = this.CreateGraphics())
        {
          var hdc = graphics.GetHdc();

          try
          {
            dpix = NativeMethods.GetDeviceCaps(hdc, LOGPIXELSX);
            dpiy = NativeMethods.GetDeviceCaps(hdc, LOGPIXELSY);
          }
          finally
          {
            graphics.ReleaseHdc(hdc);
          }
        }

        this._resolution = new(dpix, dpiy);
      }
    }

    private void NextPageButton_Click(object sender, EventArgs e)
    {
      // No bound check here; UpdateNavigationBar disables this button on the last page.
      this._currentPage++;
      this.UpdateNavigationBar();
    }

    private void Options_Print(object sender, CancelEventArgs e)
    {
      // Marks the panel's own print request as cancelled and prints through this form instead.
      e.Cancel = true;
      this.Print();
    }

    private void OptionsOnChange(object sender, EventArgs e)
    {
      if (this._shown)
      {
        this.UpdatePreview();
      }
    }

    private void RefreshButton_Click(object sender, EventArgs e)
    {
      var args = new CancelEventArgs();

      this.OnPrinting(args);

      if (!args.Cancel)
      {
        this.UpdatePreview();
      }
    }

    private void UpdatePreview()
    {
      // Without a document there is nothing to render, so the call does nothing.
      if (this._printDocument != null)
      {
        this._pageCount = 0;
        this._paperSize = System.Drawing.Size.Empty;

        this._printDocument.PrintPage += this.Document_PrintPage;
        this._printDocument.EndPrint += this.Document_EndPrint;

        // The first call hands the document to both controls, which starts rendering; later calls
        // only invalidate the preview to render again.
        if (this.printControl.Document != null)
        {
          this.printControl.InvalidatePreview();
        }
        else
        {
          this.printControl.Document = this._printDocument;
          this.printOptions.Document = this._printDocument;
        }
      }
    }

    private void Print()
    {
      try
      {
        var document = this._printDocument;

        // Usage is counted per paper name before printing starts.
        Session.IncrementCounter(Resources.USAGE_COUNT_TEMPLATE, document.DefaultPageSettings.PaperSize.PaperName);

        document.PrintController = new StandardPrintController(); // Mono's PrintPreviewControl leaves its preview controller on the document
        document.Print();
        // The form closes only after a successful print; any exception is reported and leaves it
        // open.
        this.Close();
      }
      catch (Exception ex)
      {
        MessageWindow.Show(ex);
      }
    }

    private void ZoomOptions_SelectedIndexChanged(object sender, EventArgs e)
    {
      var option = (ZoomOption) this.zoomOptions.SelectedItem;

      switch (option.Percent)
      {
        case -1:
          // Page width needs the measured paper size before AutoZoom can divide by it.
          this.GetPaperSize();
          this.AutoZoom();
          break;
        case -2:
          this.printControl.AutoZoom = true;
          break;
        case -3:
          this.CustomZoom();
          break;
        default:
          this.ApplyZoom(option.Percent / 100.0);
          break;
      }
    }

    private void AutoZoom()
    {
      this.GetDpi();

      // Converts the control's client area from pixels to hundredths of an inch, the unit of the
      // measured paper size.
      var size = new System.Drawing.Size(CalculatePercentageSize(new System.Drawing.Point(this.printControl.ClientSize), this._resolution));

      double zoom;

      // With an 885 width, a 17-pixel scrollbar and an 850 paper width: (885 - 37) / 850 = 0.998.
      zoom = (size.Width - (MINIMUM_SPACING + SystemInformation.VerticalScrollBarWidth)) / (double) this._paperSize.Width;

      this.ApplyZoom(zoom);
    }

    private void CustomZoom()
    {
      // The dialog opens at the current zoom; leaving it without OK keeps that zoom.
      using (ZoomDialog dialog = new(this._currentZoom))
      {
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          this.ApplyZoom(dialog.ZoomLevel);
        }
      }
    }

    private void ApplyZoom(double zoom)
    {
      this._currentZoom = zoom;
      this.printControl.Zoom = zoom;
    }

    private void PopulateZoomOptions()
    {
      var items = this.zoomOptions.Items;
      var font = this.Font;
      var width = 0;

      for (var i = 0; i < _items.Length; i++)
      {
        var option = _items[i];

        // The drop-down is sized to its widest entry plus two scrollbar widths.
        width = Math.Max(width, TextRenderer.MeasureText(option.Text, font).Width);

        // Entries are added on every call; OnShown is the only caller.
        items.Add(option);

        if (option.Percent == 100)
        {
          this.zoomOptions.SelectedIndex = i;
        }
      }

      this.zoomOptions.Width = width + SystemInformation.VerticalScrollBarWidth * 2;
    }

    private void PageNumberTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
      {
        // The typed number is one-based and is accepted only if it parses and Between accepts it
        // against 1 and the page count; otherwise a sound plays and the page stays unchanged.
        if (int.TryParse(this.pageNumberTextBox.Text, out var pageNumber) && pageNumber.Between(1, this._pageCount))
        {
          this._currentPage = pageNumber - 1;
          this.UpdateNavigationBar();
        }
        else
        {
          SystemSounds.Asterisk.Play();
        }

        e.Handled = true;
      }
    }

    private void PageNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Swallows the carriage return from Enter, which KeyDown has already handled.
      if (e.KeyChar == '\r')
      {
        e.Handled = true;
      }
    }

    private void PageNumberTextBox_Leave(object sender, EventArgs e)
    {
      // Rewrites the box with the current page, discarding any invalid text left in it.
      this.UpdateNavigationBar();
    }

    private void PreviousPageButton_Click(object sender, EventArgs e)
    {
      this._currentPage--;
      this.UpdateNavigationBar();
    }

    /// <summary>
    /// Keeps the buttons, the text box and the control's start page in step with _currentPage. With
    /// 3 pages and _currentPage 2, Previous is enabled, Next is disabled and the box shows 3.
    /// </summary>
    private void UpdateNavigationBar()
    {
      this.previousPageButton.Enabled = this._currentPage > 0;
      this.nextPageButton.Enabled = this._currentPage < this._pageCount - 1;
      this.pageNumberTextBox.Text = (this._currentPage + 1).ToString();
      this.printControl.StartPage = this._currentPage;
    }

    #endregion

    #region Nested Types

    /// <summary>
    /// One entry in the zoom drop-down; ToString supplies the text the combo box displays.
    /// </summary>
    private readonly struct ZoomOption
    {

      #region Instance Fields

      public readonly string Text;

      public readonly int Percent;

      #endregion

      #region Constructors

      public ZoomOption(int percent, string text)
      {
        this.Percent = percent;
        this.Text = text;
      }

      #endregion

      #region Overridden Methods

      /// <summary>
      /// Returns a <see cref="System.String" /> that represents this instance.
      /// </summary>
      /// <returns>
      /// A <see cref="System.String" /> that represents this instance.
      /// </returns>
      public override string ToString()
      {
        return this.Text;
      }

      #endregion

    }

    #endregion

  }
}
