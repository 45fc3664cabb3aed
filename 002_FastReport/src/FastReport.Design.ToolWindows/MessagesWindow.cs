/*
 * Keeps report errors and warnings in two separate lists and shows them as rows of a detail list
 * view, under a toolbar with refresh, validation and two filter toggle buttons. Adding messages
 * only stores them. FillMessages rebuilds the rows from whichever lists are toggled on and updates
 * the counters in the button captions. Double-clicking a row moves the designer to the source: a
 * caret position in the code for compilation messages, or the named report object for the others.
 */
using System;
using System.Collections.Generic;
using FastReport.Controls;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace FastReport.Design.ToolWindows
{
  /// <summary>
  /// The window for error and validation messages
  /// </summary>
  public class MessagesWindow : ToolWindowBase
  {
    #region Private Fields

    /// <summary>
    /// Messages build up here until ClearMessages is called; they are not displayed until
    /// FillMessages runs.
    /// </summary>
    List<MessageItem> messagesErrors;
    List<MessageItem> messagesWarning;

    ToolbarBase commandBar;
    ToolbarButton showErrorsButton;
    ToolbarButton showWarningsButton;
    ToolbarButton validationButton;
    ToolbarButton refreshButton;
    MessageListView messagesView;

    #endregion Private Fields

    #region Private Methods

    /// <summary>
    /// Line and Column are set only by the compilation overload of AddMessage; for other messages
    /// they stay at 0.
    /// </summary>
    private class MessageItem
    {
        private string objectName;

        public string Message { get; set; }

        public string GetObjectName()
        {
            return objectName;
        }

        public void SetObjectName(string value)
        {
            objectName = value;
        }

        public int Line { get; set; }
        public int Column { get; set; }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void FillList(List<MessageItem> Messages, bool a)
    {
      // Only the first 100 entries of each list become rows, which matches the ">99" shown in the
      // toolbar counters.
      for (int i = 0; i < Messages.Count && i < 100; i++)
      {
        MessageItem item = Messages[i];
        // Messages without an object name get two subitems holding line and column, and
        // MessagesView_DoubleClick uses that subitem count to tell them apart from object
        // messages.
        if (string.IsNullOrEmpty(item.GetObjectName()))
        {
          ListViewItem obj = new ListViewItem();
          obj.Text = ". " + item.Message;
          obj.ImageIndex = 80;
          ListViewItem.ListViewSubItem subitem = new ListViewItem.ListViewSubItem();
          // A value of -1 leaves the cell blank, but the raw number is still kept in Tag, because
          // the double-click handler reads Tag, not Text.
          if (item.Line != -1)
            subitem.Text = item.Line.ToString();
          subitem.Tag = item.Line;
          obj.SubItems.Add(subitem);
          subitem = new ListViewItem.ListViewSubItem();
          if (item.Column != -1)
            subitem.Text = item.Column.ToString();
          subitem.Tag = item.Column;
          obj.SubItems.Add(subitem);
          (messagesView as ListView).Items.Add(obj);
        }
        else
        {
          ListViewItem obj = new ListViewItem();
          // The flag picks the row image: true uses the errors button's image index, false uses
          // the warnings button's.
          obj.ImageIndex = a ? 80 : 211;
          obj.Text = ". " + item.Message;
          // The object name goes into Tag so the double-click handler can look up the object.
          obj.Tag = item.GetObjectName();
          (messagesView as ListView).Items.Add(obj);
        }
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void FillMessages()
    {
      (messagesView as ListView).Items.Clear();
      // Error rows are added before warning rows, and each toggle filters its own list; for
      // example, with warnings unchecked and 3 stored errors, the view shows 3 rows.
      if (showErrorsButton.Checked)
        FillList(messagesErrors, true);
      if (showWarningsButton.Checked)
        FillList(messagesWarning, false);
      SetToolbarTextAfterClick();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetToolbarTextAfterClick()
    {
      MyRes res = new MyRes("MessagesErrors");
      // Counts above 99 show as ">99", so 150 becomes ">99" and 42 stays "42"; the counts cover
      // every stored message, not only the ones shown.
      this.showErrorsButton.Text = String.Format(res.Get("ToolbarErrors"), messagesErrors.Count > 99 ? ">99" : messagesErrors.Count.ToString());
      this.showWarningsButton.Text = String.Format(res.Get("ToolbarWarnings"), messagesWarning.Count > 99 ? ">99" : messagesWarning.Count.ToString());
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ValidationButton_Click(object sender, EventArgs e)
    {
      // The validation command runs only while it is enabled in the designer.
      if (Designer.cmdReportValidation.Enabled)
        Designer.cmdReportValidation.Invoke(this, new EventArgs());
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ShowErrorsButton_Click(object sender, EventArgs e)
    {
      FillMessages();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ShowWarningsButton_Click(object sender, EventArgs e)
    {
      FillMessages();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnRefresh(object sender, EventArgs e)
    {
      FillMessages();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MessagesView_DoubleClick(object sender, EventArgs e)
    {
      ListViewItem obj = (messagesView as ListView).SelectedItems[0];
      // Rows with subitems are compilation messages: the handler switches to the first tab and
      // places the caret at the line and column read from the subitem Tags.
      if (obj.SubItems.Count > 1)
      {
        Designer.GetActiveReportTab().SelectFirstTab();
        Designer.ActiveReport.GetCodeHelper().SetCaretPosition((int)obj.SubItems[1].Tag, (int)obj.SubItems[2].Tag);
      }
      else
      {
        // Other rows carry an object name in Tag; if the object is found, its page is activated,
        // the selection is replaced by that one object, and SelectionChanged notifies the
        // designer.
        Base c = Designer.ActiveReport.FindObject((string)obj.Tag);
        if (c != null)
        {
          Designer.GetActiveReportTab().ActivatePage(c.Page);
          Designer.SelectedObjects.Clear();
          Designer.SelectedObjects.Add(c);
          Designer.SelectionChanged(null);
        }
      }
    }

    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// Clear all messages
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearMessages()
    {
      // Both lists are emptied and the view is rebuilt, so the rows and both counters drop to
      // zero.
      messagesErrors.Clear();
      messagesWarning.Clear();
      this.FillMessages();
    }
    /// <summary>
    /// Add message to the list
    /// </summary>
    /// <param name="description">Message text</param>
    /// <param name="objName">Name of object</param>
    /// <param name="isError">Error flag; a warning if false</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddMessage(string description, string objName, bool isError = true)
    {
      // Adding does not refresh the view; the message appears only after Show, Refresh, a filter
      // toggle or another FillMessages call.
      MessageItem message = new MessageItem() { Message = description };
      message.SetObjectName(objName);
      if (isError)
        messagesErrors.Add(message);
      else
        messagesWarning.Add(message);
    }
    /// <summary>
    /// Add compilation message to the list
    /// </summary>
    /// <param name="description">Message text</param>
    /// <param name="line">Line of error</param>
    /// <param name="column">Column of error</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddMessage(string description, int line, int column)
    {
      // Compilation messages always go to the errors list and have no object name, so FillList
      // shows them with line and column cells.
      MessageItem message = new MessageItem() { Message = description, Line = line, Column = column };
      messagesErrors.Add(message);
    }

    /// <summary>
    /// Displays the <see cref="MessagesWindow"/> window.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    new public void Show()
    {
      // The list is rebuilt before showing so it includes any messages added since the last fill.
      FillMessages();
      base.Show();
    }
    /// <summary>
    /// Update user interface style
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void UpdateUIStyle()
    {
      base.UpdateUIStyle();
      commandBar.UpdateUIStyle();
      messagesView.SetUIStyle(Designer.UIStyle);
    }
    /// <summary>
    /// Update DPI for app resolution current value.
    /// Need for restore positions, workspace, imagelist, toolsize.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void UpdateDpiDependencies()
    {
      base.UpdateDpiDependencies();

      // The window image and the list's image list are reloaded here because they depend on the
      // current DPI.
      this.Image = UIUtils.GetImage(Designer, 70);
      (messagesView as ListView).SmallImageList = UIUtils.GetImages(Designer);
      (commandBar as Control).Font = UIUtils.LogicalToDevice(Designer, DrawUtils.DefaultFont, false);
      (commandBar as Control).Height = UIUtils.LogicalToDevice(Designer, 26);//26 dp-96
      commandBar.UpdateDpiDependencies();
    }
    /// <summary>
    /// Localized texts in the menu and toolbar.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Localize()
    {
      MyRes res = new MyRes("MessagesErrors");
      this.Text = res.Get("");
      SetToolbarTextAfterClick();
      refreshButton.Text = res.Get("Misc,Refresh,Name");
      validationButton.Text = res.Get("Menu,Report,CheckErrors,Name");
      // Columns are recreated in the order Text, Line, Column; the double-click handler reads
      // subitems 1 and 2 by position, so this order must match FillList.
      messagesView.Columns.Clear();
      messagesView.Columns.Add(res.Get("Text"));
      messagesView.Columns.Add(res.Get("Line"));
      messagesView.Columns.Add(res.Get("Column"));
      // Only the text column gets a fixed width.
      messagesView.Columns[0].Width = 600;
    }

    #endregion Public Methods

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="MessagesWindow"/> class with specified
    /// designer.
    /// </summary>
    /// <param name="designer">Parent designer.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public MessagesWindow(Designer designer) : base(designer)
    {
      Name = "MessagesWindow";
      // The lists must exist before Localize runs, because it calls SetToolbarTextAfterClick,
      // which reads their counts.
      messagesErrors = new List<MessageItem>();
      messagesWarning = new List<MessageItem>();
      
      commandBar = new ToolbarBase(designer);
      commandBar.Dock = DockStyle.Top;
      commandBar.Fixed = true;

      refreshButton = AddButton(212, true, OnRefresh);
      validationButton = AddButton(232, true, ValidationButton_Click);
      validationButton.BeginGroup = true;
      showErrorsButton = AddButton(80, true, ShowErrorsButton_Click);
      showErrorsButton.CheckOnClick = true;
      // Both filters start checked, so every message is shown until the user toggles one off.
      showErrorsButton.Checked = true;
      showWarningsButton = AddButton(211, true, ShowWarningsButton_Click);
      showWarningsButton.BeginGroup = true;
      showWarningsButton.CheckOnClick = true;
      showWarningsButton.Checked = true;

      // Buttons are placed on the toolbar in this order, which differs from the order in which
      // they were created.
      commandBar.AddItems(new IToolbarItem[] { showErrorsButton, showWarningsButton, validationButton, refreshButton });

      messagesView = new MessageListView();
      (messagesView as Control).Dock = DockStyle.Fill;
      messagesView.BorderStyle = BorderStyle.None;
      (messagesView as ListView).FullRowSelect = true;
      (messagesView as ListView).View = View.Details;
      (messagesView as ListView).HideSelection = false;
      (messagesView as ListView).DoubleClick += MessagesView_DoubleClick;

      Controls.AddRange(new Control[] { messagesView, commandBar });

      // Localize needs the buttons and view created above; UpdateDpiDependencies then sets the
      // images and toolbar sizing.
      Localize();
      UpdateDpiDependencies();
    }

    #endregion Constructors
  }
}
