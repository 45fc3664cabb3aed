using System;
using System.Collections.Generic;
using System.Text;
using FastReport.Utils;
using System.Drawing.Design;
using AggregateModel;
using AdvMatrixFormulas;
using Localization4;

namespace FastReport.AdvMatrix
{
	/// <summary>
	/// Represents a header item of the <see cref="AdvMatrixObject"/>.
	/// </summary>
	public class HeaderDescriptor : IFRSerializable
	{
		#region Fields
		/// <summary>
		/// The constructor sets every string field to "" rather than null. The Has* checks and the
		/// Serialize diff both compare against those defaults.
		/// </summary>
		private string FName;
		private List<HeaderDescriptor> childs;
		HeaderDescriptor parent;
		private string FExpression;
		private string FDisplayText;
		private string FFilter;
		private SortOrder FSort;
		private string FSortToggledBy;
		private string FSortByTotal;
		private bool FInteractiveSort;
		private string FInteractiveSortBy;
		private bool FVisible;
		private string FVisibleExpression;
		private string FVisibleToggledBy;
		private bool FPageBreak;
		private bool FMergeSingleItem;
		private bool FStepped;
		private TopNInfo FTopN;
		private int FColSpan;
		private int FRowSpan;
		private AdvMatrixObject matrix;
        private bool FIsColumn;

        private FastReport.Table.TableColumn FTableColumn;
        private FastReport.Table.TableRow FTableRow;
        private FastReport.Table.TableCell FTableCell;
        private AggregateItem FRowSortSource;
        private AggregateItem FColumnSortSource;
        #endregion

        #region Properties

        #region Main
        /// <summary>
		/// Gets or sets a name of this item.
		/// </summary>
		public string Name
		{
			get { return FName; }
			set { FName = value; }
		}

		/// <summary>
		/// Gets a parent item.
		/// </summary>
		public HeaderDescriptor Parent
		{
			get { return parent; }
            private set { parent = value; }
		}

		/// <summary>
		/// Gets child items.
		/// </summary>
		public List<HeaderDescriptor> Items
		{
			get { return childs; }
		}

		/// <summary>
		/// Gets or sets a header expression.
		/// </summary>
		public string Expression
		{
			get { return FExpression; }
			set { FExpression = value; }
		}

		/// <summary>
		/// Gets or sets a text to display in this header cell.
		/// </summary>
		public string DisplayText
		{
			get { return FDisplayText; }
			set { FDisplayText = value; }
		}

		/// <summary>
		/// Gets or sets a data filter for this item.
		/// </summary>
		public string Filter
		{
			get { return FFilter; }
			set { FFilter = value; }
		}
		#endregion

		#region Sort
		/// <summary>
		/// Gets or sets a sort order.
		/// </summary>
		public SortOrder Sort
		{
			get { return FSort; }
			set { FSort = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating which cell can be used to sort this column/row.
		/// </summary>
		public string SortToggledBy
		{
			get { return FSortToggledBy; }
			set { FSortToggledBy = value; }
		}

		/// <summary>
		/// Gets or sets a formula to sort column headers by row totals and vice versa.
		/// </summary>
		public string SortByTotal
		{
			get { return FSortByTotal; }
			set { FSortByTotal = value; }
		}
		#endregion

		#region Interactive sort
		/// <summary>
		/// Gets or sets a value indicating that the header should be sorted interactively.
		/// </summary>
		public bool InteractiveSort
		{
			get { return FInteractiveSort; }
			set { FInteractiveSort = value; }
		}

		/// <summary>
		/// Gets or sets a formula to sort by data in this header item.
		/// </summary>
		public string InteractiveSortBy
		{
			get { return FInteractiveSortBy; }
			set { FInteractiveSortBy = value; }
		}
		#endregion

		#region Visibility
		/// <summary>
		/// Gets or sets a value indicating that this header item is visible.
		/// </summary>
		public bool Visible
		{
			get { return FVisible; }
			set { FVisible = value; }
		}

		/// <summary>
		/// Gets or sets a visibility expression.
		/// </summary>
		public string VisibleExpression
		{
			get { return FVisibleExpression; }
			set { FVisibleExpression = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating which cell can be used to collapse/expand this header item.
		/// </summary>
		public string VisibleToggledBy
		{
			get { return FVisibleToggledBy; }
			set { FVisibleToggledBy = value; }
		}
		#endregion

		#region Layout
		/// <summary>
		/// Gets or sets value indicating whether a page break will occurs after this header item.
		/// </summary>
		public bool PageBreak
		{
			get { return FPageBreak; }
			set { FPageBreak = value; }
		}

		/// <summary>
		/// Gets or sets value indicating a single item should be merged with parent
		/// in the report.
		/// </summary>
		public bool MergeSingleItem
		{
			get { return FMergeSingleItem; }
			set { FMergeSingleItem = value; }
		}

		/// <summary>
		/// Gets or sets the value indicating that the header and cell areas should be merged in the report.
		/// </summary>
		public bool Stepped
		{
			get { return FStepped; }
			set { FStepped = value; }
		}

		/// <summary>
		/// Gets the Top N information for this item.
		/// </summary>
		public TopNInfo TopN
		{
			get { return FTopN; }
			private set { FTopN = value; }
		}
		#endregion

		#region Span
		/// <summary>
		/// Gets or sets a value indicating the number of columns that are spanned by the header item.
		/// </summary>
		public int ColSpan
		{
			get { return FColSpan; }
			set { FColSpan = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating the number of rows that are spanned by the header item.
		/// </summary>
		public int RowSpan
		{
			get { return FRowSpan; }
			set { FRowSpan = value; }
		}
        #endregion

        #region Internal
		internal AdvMatrixObject Matrix
		{
			get { return matrix; }
			set { matrix = value; }
        }

        internal bool IsColumn
        {
            get { return FIsColumn; }
            set { FIsColumn = value; }
        }
        #endregion
        #endregion

        #region Internal methods
        internal FastReport.Table.TableColumn GetTableColumn()
        {
            return FTableColumn;
        }

        internal void SetTableColumn(FastReport.Table.TableColumn value)
        {
            FTableColumn = value;
        }

        internal FastReport.Table.TableRow GetTableRow()
        {
            return FTableRow;
        }

        internal void SetTableRow(FastReport.Table.TableRow value)
        {
            FTableRow = value;
        }

        internal FastReport.Table.TableCell GetTableCell()
        {
            return FTableCell;
        }

        internal void SetTableCell(FastReport.Table.TableCell value)
        {
            FTableCell = value;
        }

        internal AggregateItem GetRowSortSource()
        {
            return FRowSortSource;
        }

        internal void SetRowSortSource(AggregateItem value)
        {
            FRowSortSource = value;
        }

        internal AggregateItem GetColumnSortSource()
        {
            return FColumnSortSource;
        }

        internal void SetColumnSortSource(AggregateItem value)
        {
            FColumnSortSource = value;
        }

        internal bool HasExpression()
        {
            return !String.IsNullOrEmpty(Expression);
        }

        internal bool HasName()
        {
            return !String.IsNullOrEmpty(Name);
        }

        internal HeaderDescriptor GetRootHeader()
        {
            HeaderDescriptor desc = this;
            while (desc.Parent != null)
                desc = desc.Parent;
            return desc;
        }

        /// <summary>
        /// A stepped item occupies one slot. Otherwise the span is the number of leaves below: two
        /// children with two leaves each give 4.
        /// </summary>
        internal int GetLeafSpan()
        {
            if (Stepped)
                return 1;

            var items = GetLeafItems();
            return items.Count > 0 ? items.Count : 1;
        }

        /// <summary>
        /// Walks the tree depth-first, parent before children. The list does not include this item
        /// itself.
        /// </summary>
        internal List<HeaderDescriptor> AllItems()
        {
            List<HeaderDescriptor> list = new List<HeaderDescriptor>();
            GetChilds(this, list);
            return list;
        }

        internal List<HeaderDescriptor> GetLeafItems()
        {
            List<HeaderDescriptor> list = new List<HeaderDescriptor>();
            GetLeafChilds(this, list);
            return list;
        }

        void GetChilds(HeaderDescriptor item, List<HeaderDescriptor> list)
        {
            foreach(HeaderDescriptor child in item.Items)
            {
                list.Add(child);
                GetChilds(child, list);
            }
        }

        /// <summary>
        /// A stepped item is listed and its children are still visited. That means a stepped parent
        /// and its descendants all appear in the result.
        /// </summary>
        void GetLeafChilds(HeaderDescriptor item, List<HeaderDescriptor> list)
        {
            if (item.Items.Count == 0 || item.Stepped)
                list.Add(item);

            foreach (HeaderDescriptor child in item.Items)
            {
                GetLeafChilds(child, list);
            }
        }

        /// <summary>
        /// This sets only the back-reference. It does not remove the item from a previous parent's
        /// Items.
        /// </summary>
        internal void SetParent(HeaderDescriptor value)
        {
            parent = value;
        }

        internal void InitSortByTotalFunc()
        {
            MatrixFormulaProcessor ae = new MatrixFormulaProcessor(Matrix);

            if (!String.IsNullOrEmpty(SortByTotal))
                SetRowSortSource(ae.TranslateExpression(SortByTotal));

            // The interactive sort source is built only while InteractiveSort is on. A formula in
            // InteractiveSortBy is ignored otherwise.
            if (InteractiveSort)
            {
                if (!String.IsNullOrEmpty(InteractiveSortBy))
                    SetColumnSortSource(Matrix.Data.GetDataProcessor().GetExpressions().AddUnique(ae.TranslateExpression(InteractiveSortBy)));
            }
        }

        internal object EvaluateExpression()
        {
            // An empty expression yields null without calling the report's calculator.
            if (String.IsNullOrEmpty(Expression))
                return null;
            return Matrix.Report.Calc(Expression);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Adds a new child item.
        /// </summary>
        public HeaderDescriptor Add()
		{
            // The child's parent is set here. A descriptor already held by another item is not
            // detached from that item, so it should not be passed in.
            return Add(new HeaderDescriptor());
        }

        /// <summary>
        /// Adds a new child item.
        /// </summary>
        public HeaderDescriptor Add(HeaderDescriptor descr)
        {
            Items.Add(descr);
            descr.SetParent(this);
            return descr;
        }
        #endregion

        #region Serialization
        /// <inheritdoc/>
        public void Serialize(FRWriter writer)
        {
            writer.ItemName = StringTable.GetString(450320);
            // Only properties that differ from writer.DiffObject are written. DiffObject must
            // therefore be a HeaderDescriptor, because c is used without a null check.
            HeaderDescriptor c = writer.DiffObject as HeaderDescriptor;

            if (Name != c.Name)
                writer.WriteStr(StringTable.GetString(21056), Name);
            if (Expression != c.Expression)
                writer.WriteStr(StringTable.GetString(21426), Expression);
            if (DisplayText != c.DisplayText)
                writer.WriteStr(StringTable.GetString(450344), DisplayText);
            if (Filter != c.Filter)
                writer.WriteStr(StringTable.GetString(22632), Filter);
            if (Sort != c.Sort)
                writer.WriteValue(StringTable.GetString(22538), Sort);
            if (SortToggledBy != c.SortToggledBy)
                writer.WriteStr(StringTable.GetString(450370), SortToggledBy);
            if (SortByTotal != c.SortByTotal)
                writer.WriteStr(StringTable.GetString(450400), SortByTotal);
            if (InteractiveSort != c.InteractiveSort)
                writer.WriteBool(StringTable.GetString(450426), InteractiveSort);
            if (InteractiveSortBy != c.InteractiveSortBy)
                writer.WriteStr(StringTable.GetString(450460), InteractiveSortBy);
            if (Visible != c.Visible)
                writer.WriteBool(StringTable.GetString(21876), Visible);
            if (VisibleExpression != c.VisibleExpression)
                writer.WriteStr(StringTable.GetString(21894), VisibleExpression);
            if (VisibleToggledBy != c.VisibleToggledBy)
                writer.WriteStr(StringTable.GetString(450498), VisibleToggledBy);
            // TopN is always handed to its own serializer, which is given the baseline's TopN to
            // diff against.
            TopN.Serialize(writer, StringTable.GetString(75486), c.TopN);
            if (Stepped != c.Stepped)
                writer.WriteBool(StringTable.GetString(450534), Stepped);
            if (PageBreak != c.PageBreak)
                writer.WriteBool(StringTable.GetString(27376), PageBreak);
            if (MergeSingleItem != c.MergeSingleItem)
                writer.WriteBool(StringTable.GetString(450552), MergeSingleItem);
            if (ColSpan != c.ColSpan)
                writer.WriteInt(StringTable.GetString(50914), ColSpan);
            if (RowSpan != c.RowSpan)
                writer.WriteInt(StringTable.GetString(50932), RowSpan);

            // Children are written after this item's properties, as nested items, in list order.
            foreach (HeaderDescriptor item in Items)
            {
                writer.Write(item);
            }
        }

        /// <inheritdoc/>
        public void Deserialize(FRReader reader)
        {
            reader.ReadProperties(this);
            
            // Existing children are dropped before reading. Each nested item is read into a child
            // created with Add, so its parent link is set.
            Items.Clear();
            while (reader.NextItem())
            {
                reader.Read(Add());
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderDescriptor"/> class.
        /// </summary>
        public HeaderDescriptor()
		{
            Name = "";
			childs = new List<HeaderDescriptor>();
            Expression = "";
            DisplayText = "";
			Filter = "";
			// These defaults are the diff baseline for serialization. Changing one changes which
			// values are written to, or omitted from, existing report files.
			Sort = SortOrder.Ascending;
			SortToggledBy = "";
			SortByTotal = "";
			InteractiveSort = true;
			InteractiveSortBy = "";
			Visible = true;
			VisibleExpression = "";
			VisibleToggledBy = "";
            // TopN is created with a reference back to this descriptor and is never replaced,
            // because its setter is private.
            TopN = new TopNInfo(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderDescriptor"/> class
        /// with specified expression.
        /// </summary>
        /// <param name="expression">Expression to initialize the <b>Expression</b> property.</param>
        public HeaderDescriptor(string expression)
            : this()
        {
            Expression = expression;
        }
        #endregion
    }
}
