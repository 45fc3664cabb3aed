using System.ComponentModel;
using FastReport.Data;

namespace FastReport
{
    /// <summary>
    /// A band printed once for each row of its data source.
    /// </summary>
    public class DataBand : BandBase
    {
        private DataHeaderBand header;
        private DataFooterBand footer;

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        [Editor(typeof(DataSourceEditors.DataSourceEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DataSourceBase DataSource { get; set; }

        /// <summary>
        /// Gets or sets the relation to the master band's data source.
        /// </summary>
        public Relation Relation { get; set; }

        /// <summary>
        /// Gets or sets the filter expression of the rows.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.ExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Filter { get; set; } = "";

        /// <summary>
        /// Gets or sets the number of rows printed when there is no data source (one by default).
        /// </summary>
        public int RowCount { get; set; } = 1;

        /// <summary>
        /// Gets or sets the maximum number of rows printed (0 = all).
        /// </summary>
        public int MaxRows { get; set; }

        /// <summary>
        /// Gets or sets whether the band is printed if its detail bands have no rows.
        /// </summary>
        public bool PrintIfDetailEmpty { get; set; }

        /// <summary>
        /// Gets or sets whether the band is printed if its data source has no rows.
        /// </summary>
        public bool PrintIfDatasourceEmpty { get; set; }

        /// <summary>
        /// Gets or sets whether all rows are kept on one page.
        /// </summary>
        public bool KeepTogether { get; set; }

        /// <summary>
        /// Gets or sets whether each row is kept on one page with its detail rows.
        /// </summary>
        public bool KeepDetail { get; set; }

        /// <summary>
        /// Gets or sets the column that identifies a row of a hierarchy.
        /// </summary>
        public string IdColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets the column that holds the id of a row's parent in a hierarchy.
        /// </summary>
        public string ParentIdColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets the indent of each hierarchy level, in pixels.
        /// </summary>
        public float Indent { get; set; } = 37.8f;

        /// <summary>
        /// Gets the columns the rows are printed in.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataBandColumns Columns { get; private set; } = new DataBandColumns();

        /// <summary>
        /// Gets the detail data bands and groups.
        /// </summary>
        [Browsable(false)]
        public BandCollection Bands { get; private set; }

        /// <summary>
        /// Gets or sets the header band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataHeaderBand Header
        {
            get { return header; }
            set
            {
                if (header != null)
                    header.SetParent(null);
                header = value;
                if (value != null)
                    value.SetParent(this);
            }
        }

        /// <summary>
        /// Gets or sets the footer band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataFooterBand Footer
        {
            get { return footer; }
            set
            {
                if (footer != null)
                    footer.SetParent(null);
                footer = value;
                if (value != null)
                    value.SetParent(this);
            }
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            list.Add(header);
            base.GetChildObjects(list);
            foreach (BandBase band in Bands)
                list.Add(band);
            list.Add(footer);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return base.CanContain(child) || child is DataHeaderBand || child is DataFooterBand ||
                child is DataBand || child is GroupHeaderBand;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child is DataHeaderBand)
                Header = (DataHeaderBand)child;
            else if (child is DataFooterBand)
                Footer = (DataFooterBand)child;
            else if (child is DataBand || child is GroupHeaderBand)
                Bands.Add(child);
            else
                base.AddChild(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            if (child == header)
                Header = null;
            else if (child == footer)
                Footer = null;
            else if (Bands.Contains(child))
                Bands.Remove(child);
            else
                base.RemoveChild(child);
        }

        /// <summary>
        /// Initializes the band.
        /// </summary>
        public DataBand()
        {
            BaseName = "Data";
            Bands = new BandCollection(this);
        }
    }
}
