/*
 * Shows one set of prepared report pages as a tab, with most work passed to the PreviewPanel it
 * creates and attaches. Page numbers are 1-based when going to and from the panel, and are turned
 * into 0-based PreparedPages indexes with GetCurrentPage() - 1. Most actions do nothing while the
 * panel reports Disabled. Search state is a PreviewSearcher kept on the panel: FindFirst replaces
 * it, and FindNext and CanFindNext reuse it. Page edits replace the current prepared page and
 * refresh the display, or change the report's original page and reload the preview.
 */
using System;
using FastReport;
using FastReport.Utils;
using FastReport.Preview;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using FastReport.DevComponents.DotNetBar;
using FastReport.Export.Email;
using PreviewSearch;
using PreviewPanels;
using FloatingPreview;
using WatermarkDialogs;
using PageSettingsDialogs;

namespace PreviewUI
{
  internal class PreviewTab : TabItem
  {
    PreviewPanel print_page;

    PreviewControl preview;

    PreparedPages pages;

    /// <summary>
    /// Only stored and returned through GetSuspended and SetSuspended; nothing else in this class
    /// reads it.
    /// </summary>
    bool pause;

    UIStyle style;

    Report report;

    /// <summary>
    /// Set only by ApplyHyperlink for a DetailPage hyperlink, and null otherwise or when the report
    /// has no page of that name.
    /// </summary>
    ReportPage detailPage;

    string hyperlinkValue;

    string initialDirectory;

    public Report Report => report;
    
    public ReportPage GetDetailPage()
    {
      return detailPage;
    }

    public string GetHyperlinkValue()
    {
      return hyperlinkValue;
    }

    public PreviewSearcher GetSearcher()
    {
      return GetPreviewPanel().GetSearcher();
    }

    public void SetSearcher(PreviewSearcher searcher)
    {
      GetPreviewPanel().SetSearcher(searcher);
    }

    private PreviewPanel GetPreviewPanel()
    {
      return print_page;
    }

    public PreviewControl Preview => preview;

    
    public PreparedPages GetPreparedPages()
    {
      return pages;
    }

    public int GetCurrentPage()
    {
      return GetPreviewPanel().GetCurrentPage();
    }

    public void SetCurrentPage(int pageNo)
    {
      GetPreviewPanel().SetCurrentPage(pageNo);
    }

    public int GetPageCount()
    {
      return GetPreviewPanel().GetPageCount();
    }

    public float Zoom
    {
      get
      {
        return GetPreviewPanel().Zoom;
      }
      set
      {
        GetPreviewPanel().Zoom = value;
      }
    }

    public bool Disabled => GetPreviewPanel().Disabled;

    public bool GetSuspended()
    {
      return pause;
    }

    public void SetSuspended(bool suspended)
    {
      pause = suspended;
    }

    public UIStyle Style
    {
      get
      {
        return style;
      }
      set
      {
        style = value;
        // The panel's colour scheme and table come from the style, while the back colour is copied
        // from the owning PreviewControl.
        GetPreviewPanel().ColorSchemeStyle = UIStyleUtils.GetDotNetBarStyle(value);
        GetPreviewPanel().Office2007ColorTable = UIStyleUtils.GetOffice2007ColorScheme(value);
        GetPreviewPanel().BackColor = Preview.BackColor;
      }
    }

    public string GetInitialDirectory()
    {
      return initialDirectory;
    }

    public void SetInitialDirectory(string directory)
    {
      initialDirectory = directory;
    }

    private void ApplyHyperlink(Hyperlink hyperlink)
    {
      if (hyperlink != null)
      {
        hyperlinkValue = hyperlink.Value;
        if (hyperlink.Kind == HyperlinkKind.DetailPage)
        {
          // FindObject looks the page up by name in the report; if the found object is not a
          // ReportPage, the cast gives null.
          detailPage = Report.FindObject(hyperlink.DetailPageName) as ReportPage;
        }
      }
    }

    private void FloatingWindow_FormClosed(object sender, FormClosedEventArgs e)
    {
      (sender as FloatingPreviewForm).Dispose();
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      if (disposing)
      {
        // The pages object is disposed here even when it came from the report passed to the
        // constructor.
        print_page.Dispose();
        pages.Dispose();
      }
    }

    public void SyncPreparedPages()
    {
      report.SetPreparedPages(pages);
    }

    public void RefreshPages()
    {
      GetPreviewPanel().RefreshPages();
    }

    public void ScrollToObject(int pageNo, PointF focusPoint)
    {
      GetPreviewPanel().ScrollToObject(pageNo, focusPoint);
    }

    public void ReloadPreview()
    {
      GetPreviewPanel().ReloadPreview();
    }

    public void AddToTabControl(FastReport.DevComponents.DotNetBar.TabControl tabControl)
    {
      tabControl.Controls.Add(GetPreviewPanel());
      tabControl.Tabs.Add(this);
    }

    public void FocusPreview()
    {
      GetPreviewPanel().Focus();
    }

    public void RefreshPreview()
    {
      GetPreviewPanel().Refresh();
    }

    public void RenderPreview()
    {
      GetPreviewPanel().RenderPreview();
    }

    public bool IsCurrentPageValid()
    {
      if (Disabled)
        return false;
      return pages.IsValidPage(GetCurrentPage());
    }

    public void ShowSaveDialog()
    {
      if (Disabled)
        return;

      using (SaveFileDialog dialog = new SaveFileDialog())
      {
        // Keeps only the base name and gives it the prepared-pages extension, so a report file
        // named Sales.frx suggests Sales.fpx.
        dialog.FileName = Path.GetFileNameWithoutExtension(Path.GetFileName(Report.FileName)) + ".fpx";
        dialog.Filter = Res.Get("ReportExportFilters,FPXFilter");
        dialog.DefaultExt = "fpx";
        if (!string.IsNullOrEmpty(GetInitialDirectory()))
          dialog.InitialDirectory = GetInitialDirectory();
        if (dialog.ShowDialog() == DialogResult.OK)
          SaveToFile(dialog.FileName);
      }
    }

    public void SaveToFile(string fileName)
    {
      if (!Disabled)
        pages.Save(fileName);
    }

    public void SaveToStream(Stream stream)
    {
      if (!Disabled)
        pages.Save(stream);
    }

    public void ShowOpenDialog()
    {
      using (OpenFileDialog dialog = new OpenFileDialog())
      {
        dialog.Filter = Res.Get("ReportExportFilters,FPXFilter");
        
        if (dialog.ShowDialog() == DialogResult.OK)
          LoadFromFile(dialog.FileName);
      }
    }

    public void LoadFromFile(string fileName)
    {
      // The file is opened read-only and closed once LoadFromStream returns.
      using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
        LoadFromStream(stream);
    }

    public void LoadFromStream(Stream stream)
    {
      // The pages are loaded first, then the panel refreshes its page list before the first page
      // is shown.
      pages.Load(stream);
      RefreshPages();
      ShowFirstPage();
    }

    public void SendByEmail()
    {
      EmailExport emailExport = new EmailExport(Report);
      emailExport.Account = Config.EmailSettings;
      emailExport.Address = Report.EmailSettings.GetAddress();
      emailExport.CC = Report.EmailSettings.GetCC();
      emailExport.Subject = Report.EmailSettings.Subject;
      emailExport.MessageBody = Report.EmailSettings.Message;
      if (emailExport.ShowDialog() == DialogResult.OK)
      {
        // Settings are saved only after the dialog is confirmed. The time measured from startTime
        // covers only the sending, and it is reported in milliseconds.
        Config.SaveSettings();
        DateTime startTime = DateTime.Now;
        try
        {
          emailExport.SendEmail(new Report[1]
          {
            Report
          });
          if (Config.ReportSettings.ShowPerformance)
            Preview.WritePerformance(string.Format(Res.Get("Messages,ExportFinished"), new object[] { (DateTime.Now - startTime).TotalMilliseconds }));
        }
        catch (Exception ex)
        {
          FRMessageBox.Error(ex.Message);
          if (Config.ReportSettings.ShowPerformance)
            Preview.WritePerformance(string.Format(Res.Get("\r\n\r\nExport failed: {0}"), new object[] { ex.Message }));
        }
      }
    }

    public void ShowFirstPage()
    {
      // No range check is made in these page-step methods, so GoToPreviousPage on page 1 asks the
      // panel for page 0.
      SetCurrentPage(1);
    }

    public void GoToPreviousPage()
    {
      SetCurrentPage(GetCurrentPage() - 1);
    }

    public void GoToNextPage()
    {
      SetCurrentPage(GetCurrentPage() + 1);
    }

    public void GoToLastPage()
    {
      SetCurrentPage(GetPageCount());
    }

    public void ZoomIn()
    {
      if (Disabled)
        return;
      // Each step changes the zoom by 0.25, so 1.0 becomes 1.25; no limit is applied here.
      Zoom += 0.25f;
    }

    public void ZoomOut()
    {
      if (Disabled)
        return;
      Zoom -= 0.25f;
    }

    public void PrintPages()
    {
      if (!Disabled)
        GetPreviewPanel().PrintPages();
    }

    public void ShowTools()
    {
      if (!Disabled)
        GetPreviewPanel().ShowTools();
    }

    public void ShowFloatingWindow()
    {
      if (!Disabled)
      {
        // The form is owned by the window that holds the preview control and is given this tab
        // through AttachTab.
        FloatingPreviewForm form = new FloatingPreviewForm();
        form.Owner = preview.FindForm();
        form.AttachTab(this);
        form.FormClosed += FloatingWindow_FormClosed;
        form.Show();
      }
    }

    public bool FindFirst(string text, bool matchCase, bool wholeWords)
    {
      if (Disabled)
        return false;
      // Any earlier searcher is replaced, so the search starts again from the page now on screen.
      SetSearcher(new PreviewSearcher(this));
      return GetSearcher().StartSearch(text, matchCase, wholeWords);
    }

    public bool FindNext(string text, bool matchCase, bool wholeWords)
    {
      if (Disabled)
        return false;
      if (GetSearcher() != null)
        return GetSearcher().ContinueSearch(text, matchCase, wholeWords);
      return false;
    }

    public bool CanFindNext()
    {
      if (Disabled)
        return false;
      // Calls SearchNext, so besides telling whether another match exists, it moves to and shows
      // that match.
      if (GetSearcher() != null)
        return GetSearcher().SearchNext();
      return false;
    }

    public void DesignPage()
    {
      if (Disabled)
        return;
      using (Report overlayReport = new Report())
      {
        ReportPage page = pages.GetPage(GetCurrentPage() - 1);
        OverlayBand overlayBand = new OverlayBand();
        overlayBand.Name = "Overlay";
        // The overlay covers the printable area: page size in pixels minus the margins, which are
        // in millimetres and converted with Units.Millimeters.
        overlayBand.Width = page.WidthInPixels - (page.LeftMargin + page.RightMargin) * Units.Millimeters;
        overlayBand.Height = (page.HeightInPixels - (page.TopMargin + page.BottomMargin) * Units.Millimeters);
        foreach (Base item in page.AllObjects)
        {
          if (item is BandBase)
          {
            BandBase bandBase = item as BandBase;
            // Bands are not moved into the overlay themselves; a band with a border or fill is
            // copied as a TextObject so it still looks the same.
            if (bandBase.HasBorder || bandBase.HasFill)
            {
              TextObject textObject = new TextObject();
              textObject.Bounds = bandBase.Bounds;
              textObject.Border = bandBase.Border.Clone();
              textObject.Fill = bandBase.Fill.Clone();
              overlayBand.Objects.Add(textObject);
            }
            for (int i = 0; i < bandBase.Objects.Count; i++)
            {
              ReportComponentBase reportComponentBase = bandBase.Objects[i];
              if (!(reportComponentBase is BandBase))
              {
                // Each object is pinned top-left, undocked and given its absolute position,
                // because it stops belonging to its band. The i-- keeps the index on the same
                // slot, since the loop relies on the object leaving bandBase.Objects when it is
                // added to the overlay.
                reportComponentBase.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
                reportComponentBase.Dock = DockStyle.None;
                reportComponentBase.Left = reportComponentBase.AbsLeft;
                reportComponentBase.Top = reportComponentBase.AbsTop;
                overlayBand.Objects.Add(reportComponentBase);
                i--;
              }
            }
          }
        }
        // The page is emptied and given the overlay as its only content, then moved into the
        // temporary report and marked as not running before it is opened in the designer.
        page.Clear();
        page.Overlay = overlayBand;
        overlayReport.Pages.Add(page);
        page.SetReport(overlayReport);
        page.SetRunning(false);
        float paperWidth = page.PaperWidth;
        // For unlimited width, the paper width is set for the designer from UnlimitedWidthValue,
        // converted to millimetres; the saved value is put back after editing.
        if (page.UnlimitedWidth)
          page.PaperWidth = page.UnlimitedWidthValue / Units.Millimeters;
        // Changes are applied only when DesignPreviewPage returns true. The page is read again
        // from the temporary report because the designer works on that report.
        if (overlayReport.DesignPreviewPage())
        {
          page = (overlayReport.Pages[0] as ReportPage);
          if (DesignerEnvironment.DesignerSettings.ShiftOverlay)
          {
            foreach (Base item in page.AllObjects)
            {
              if (item is OverlayBand)
              {
                OverlayBand editedOverlay = item as OverlayBand;
                // With ShiftOverlay set, only the first overlay found is moved up by the band
                // header height.
                editedOverlay.Bounds = new RectangleF(editedOverlay.Bounds.X, editedOverlay.Bounds.Y - BandBase.GetHeaderHeight(), editedOverlay.Bounds.Width, editedOverlay.Bounds.Height);
                break;
              }
            }
          }
          if (page.UnlimitedWidth)
            page.PaperWidth = paperWidth;
          // The edited page replaces the prepared page at the 0-based index of the current page.
          pages.ModifyPage(GetCurrentPage() - 1, page);
          RefreshPreview();
        }
      }
    }

    public void CopyPage()
    {
      if (!Disabled)
      {
        pages.CopyPage(GetCurrentPage() - 1);
        RefreshPages();
      }
    }

    public void DeletePage()
    {
      // The last remaining page is never removed.
      if (!(Disabled || pages.Count <= 1))
      {
        pages.RemovePage(GetCurrentPage() - 1);
        RefreshPages();
      }
    }

    public void EditWatermark()
    {
      if (Disabled)
        return;
      ReportPage reportPage = pages.GetPage(GetCurrentPage() - 1);
      using (WatermarkEditorForm watermarkForm = new WatermarkEditorForm())
      {
        watermarkForm.Watermark = reportPage.Watermark;
        if (watermarkForm.ShowDialog() == DialogResult.OK)
        {
          if (watermarkForm.ApplyToAll)
          {
            // The page two OriginalComponent steps back is the report page the prepared page was
            // built from. When there is none, the watermark goes straight onto all prepared pages.
            ReportPage originalPage = reportPage.OriginalComponent.OriginalComponent as ReportPage;
            if (originalPage == null)
            {
              pages.ApplyWatermark(watermarkForm.Watermark);
              RefreshPreview();
              return;
            }
            // A clone is stored on the original page, so later edits to the form's watermark do
            // not change it; the preview is then reloaded instead of changing prepared pages.
            originalPage.Watermark = watermarkForm.Watermark.Clone();
            ReloadPreview();
          }
          else
          {
            // Only this prepared page gets the watermark, which is written back with ModifyPage.
            reportPage.Watermark = watermarkForm.Watermark;
            pages.ModifyPage(GetCurrentPage() - 1, reportPage);
            RefreshPreview();
          }
        }
      }
    }

    public void EditPageSettings()
    {
      if (Disabled)
        return;
      using (PageSettingsForm pageForm = new PageSettingsForm())
      {
        ReportPage reportPage = pages.GetPage(GetCurrentPage() - 1);
        pageForm.Page = reportPage;
        ReportPage originalPage = reportPage.OriginalComponent.OriginalComponent as ReportPage;
        // Turning off Apply to All when there is no original page is what keeps originalPage from
        // being null in the ApplyToAll branch below.
        if (originalPage == null)
          pageForm.SetApplyToAllEnabled(false);
        if (pageForm.ShowDialog() == DialogResult.OK)
        {
          // The preview is refreshed once after the dialog closes, whichever branch follows.
          RefreshPreview();
          if (pageForm.ApplyToAll)
          {
            // Paper size, orientation, unlimited flags and margins are copied to the original
            // page. UpdateBandsWidth then fits its bands to the new width, and ReloadPreview shows
            // the result.
            originalPage.Landscape = reportPage.Landscape;
            originalPage.PaperWidth = reportPage.PaperWidth;
            originalPage.PaperHeight = reportPage.PaperHeight;
            originalPage.UnlimitedHeight = reportPage.UnlimitedHeight;
            originalPage.UnlimitedWidth = reportPage.UnlimitedWidth;
            originalPage.LeftMargin = reportPage.LeftMargin;
            originalPage.TopMargin = reportPage.TopMargin;
            originalPage.RightMargin = reportPage.RightMargin;
            originalPage.BottomMargin = reportPage.BottomMargin;
            originalPage.UpdateBandsWidth();
            ReloadPreview();
          }
          else
          {
            pages.ModifyPage(GetCurrentPage() - 1, reportPage);
            RefreshPages();
          }
        }
      }
    }

    public PreviewTab(PreviewControl preview, Report report, string pagesText, Hyperlink hyperlink)
    {
      this.preview = preview;
      this.report = report;
      // Without a report, the tab works on a new empty PreparedPages.
      if (this.report != null)
        pages = this.report.PreparedPages;
      else
        pages = new PreparedPages(null);
      // The panel is created only after pages is set, because it is built from this tab. Zoom,
      // Style and ShowFirstPage all go through the panel, so they must come after it exists.
      print_page = new PreviewPanel(this);
      AttachedControl = print_page;
      print_page.Dock = DockStyle.Fill;
      ApplyHyperlink(hyperlink);
      Text = pagesText;
      Zoom = 1f;
      // Style reads Preview.BackColor, so preview must already be assigned.
      Style = preview.UIStyle;
      ShowFirstPage();
    }
  }
}
