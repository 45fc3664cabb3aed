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

    bool pause;

    UIStyle style;

    Report report;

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

    public void SetSearcher(PreviewSearcher a)
    {
      GetPreviewPanel().SetSearcher(a);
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

    public void SetCurrentPage(int a)
    {
      GetPreviewPanel().SetCurrentPage(a);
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

    public void SetSuspended(bool a)
    {
      pause = a;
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
        GetPreviewPanel().ColorSchemeStyle = UIStyleUtils.GetDotNetBarStyle(value);
        GetPreviewPanel().Office2007ColorTable = UIStyleUtils.GetOffice2007ColorScheme(value);
        GetPreviewPanel().BackColor = Preview.BackColor;
      }
    }

    public string GetInitialDirectory()
    {
      return initialDirectory;
    }

    public void SetInitialDirectory(string a)
    {
      initialDirectory = a;
    }

    private void ApplyHyperlink(Hyperlink a)
    {
      if (a != null)
      {
        hyperlinkValue = a.Value;
        if (a.Kind == HyperlinkKind.DetailPage)
        {
          detailPage = Report.FindObject(a.DetailPageName) as ReportPage;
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

    public void ScrollToObject(int a, PointF focusPoint)
    {
      GetPreviewPanel().ScrollToObject(a, focusPoint);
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
        dialog.FileName = Path.GetFileNameWithoutExtension(Path.GetFileName(Report.FileName)) + ".fpx";
        dialog.Filter = Res.Get("ReportExportFilters,FPXFilter");
        dialog.DefaultExt = "fpx";
        if (!string.IsNullOrEmpty(GetInitialDirectory()))
          dialog.InitialDirectory = GetInitialDirectory();
        if (dialog.ShowDialog() == DialogResult.OK)
          SaveToFile(dialog.FileName);
      }
    }

    public void SaveToFile(string a)
    {
      if (!Disabled)
        pages.Save(a);
    }

    public void SaveToStream(Stream a)
    {
      if (!Disabled)
        pages.Save(a);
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

    public void LoadFromFile(string a)
    {
      using (FileStream stream = new FileStream(a, FileMode.Open, FileAccess.Read))
        LoadFromStream(stream);
    }

    public void LoadFromStream(Stream a)
    {
      pages.Load(a);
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
      SetCurrentPage(1);
    }

    public void GoToPreviousPage()
    {
      int num = GetCurrentPage();
      SetCurrentPage(num - 1);
    }

    public void GoToNextPage()
    {
      int num = GetCurrentPage();
      SetCurrentPage(num + 1);
    }

    public void GoToLastPage()
    {
      SetCurrentPage(GetPageCount());
    }

    public void ZoomIn()
    {
      if (Disabled)
        return;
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
        FloatingPreviewForm form = new FloatingPreviewForm();
        form.Owner = preview.FindForm();
        form.AttachTab(this);
        form.FormClosed += FloatingWindow_FormClosed;
        form.Show();
      }
    }

    public bool FindFirst(string a, bool b, bool c)
    {
      if (Disabled)
        return false;
      SetSearcher(new PreviewSearcher(this));
      return GetSearcher().StartSearch(a, b, c);
    }

    public bool FindNext(string a, bool b, bool c)
    {
      if (Disabled)
        return false;
      if (GetSearcher() != null)
        return GetSearcher().ContinueSearch(a, b, c);
      return false;
    }

    public bool CanFindNext()
    {
      if (Disabled)
        return false;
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
        overlayBand.Width = page.WidthInPixels - (page.LeftMargin + page.RightMargin) * Units.Millimeters;
        overlayBand.Height = (page.HeightInPixels - (page.TopMargin + page.BottomMargin) * Units.Millimeters);
        foreach (Base item in page.AllObjects)
        {
          if (item is BandBase)
          {
            BandBase bandBase = item as BandBase;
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
        page.Clear();
        page.Overlay = overlayBand;
        overlayReport.Pages.Add(page);
        page.SetReport(overlayReport);
        page.SetRunning(false);
        float paperWidth = page.PaperWidth;
        if (page.UnlimitedWidth)
          page.PaperWidth = page.UnlimitedWidthValue / Units.Millimeters;
        if (overlayReport.DesignPreviewPage())
        {
          page = (overlayReport.Pages[0] as ReportPage);
          if (DesignerEnvironment.DesignerSettings.ShiftOverlay)
          {
            foreach (Base item2 in page.AllObjects)
            {
              if (item2 is OverlayBand)
              {
                OverlayBand overlayBand2 = item2 as OverlayBand;
                overlayBand2.Bounds = new RectangleF(overlayBand2.Bounds.X, overlayBand2.Bounds.Y - BandBase.GetHeaderHeight(), overlayBand2.Bounds.Width, overlayBand2.Bounds.Height);
                break;
              }
            }
          }
          if (page.UnlimitedWidth)
            page.PaperWidth = paperWidth;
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
      using (WatermarkEditorForm overlayForm = new WatermarkEditorForm())
      {
        overlayForm.Watermark = reportPage.Watermark;
        if (overlayForm.ShowDialog() == DialogResult.OK)
        {
          if (overlayForm.ApplyToAll)
          {
            ReportPage reportPage2 = reportPage.OriginalComponent.OriginalComponent as ReportPage;
            if (reportPage2 == null)
            {
              pages.ApplyWatermark(overlayForm.Watermark);
              RefreshPreview();
              return;
            }
            reportPage2.Watermark = overlayForm.Watermark.Clone();
            ReloadPreview();
          }
          else
          {
            reportPage.Watermark = overlayForm.Watermark;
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
        ReportPage reportPage3 = reportPage.OriginalComponent.OriginalComponent as ReportPage;
        if (reportPage3 == null)
          pageForm.SetApplyToAllEnabled(false);
        if (pageForm.ShowDialog() == DialogResult.OK)
        {
          RefreshPreview();
          if (pageForm.ApplyToAll)
          {
            reportPage3.Landscape = reportPage.Landscape;
            reportPage3.PaperWidth = reportPage.PaperWidth;
            reportPage3.PaperHeight = reportPage.PaperHeight;
            reportPage3.UnlimitedHeight = reportPage.UnlimitedHeight;
            reportPage3.UnlimitedWidth = reportPage.UnlimitedWidth;
            reportPage3.LeftMargin = reportPage.LeftMargin;
            reportPage3.TopMargin = reportPage.TopMargin;
            reportPage3.RightMargin = reportPage.RightMargin;
            reportPage3.BottomMargin = reportPage.BottomMargin;
            reportPage3.UpdateBandsWidth();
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
      if (this.report != null)
        pages = this.report.PreparedPages;
      else
        pages = new PreparedPages((Report)null);
      print_page = new PreviewPanel(this);
      AttachedControl = print_page;
      print_page.Dock = DockStyle.Fill;
      ApplyHyperlink(hyperlink);
      Text = pagesText;
      Zoom = 1f;
      Style = preview.UIStyle;
      ShowFirstPage();
    }
  }
}
