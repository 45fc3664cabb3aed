using System.ComponentModel;
using FastReport.Data;

namespace FastReport
{
    /// <summary>
    /// A band printed before each group of rows that share the value of the condition.
    /// </summary>
    public class GroupHeaderBand : BandBase
    {
        private GroupHeaderBand nestedGroup;
        private DataBand data;
        private GroupFooterBand groupFooter;
        private DataHeaderBand header;
        private DataFooterBand footer;

        /// <summary>
        /// Gets or sets the group condition.
        /// </summary>
        public string Condition { get; set; } = "";

        /// <summary>
        /// Gets or sets the order of the groups.
        /// </summary>
        public SortOrder SortOrder { get; set; } = SortOrder.Ascending;

        /// <summary>
        /// Gets or sets whether the group is kept on one page.
        /// </summary>
        public bool KeepTogether { get; set; }

        /// <summary>
        /// Gets or sets whether the page numbering starts again with each group.
        /// </summary>
        public bool ResetPageNumber { get; set; }

        /// <summary>
        /// Gets or sets the nested group.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GroupHeaderBand NestedGroup
        {
            get { return nestedGroup; }
            set { Set(ref nestedGroup, value); }
        }

        /// <summary>
        /// Gets or sets the data band of the group.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataBand Data
        {
            get { return data; }
            set { Set(ref data, value); }
        }

        /// <summary>
        /// Gets or sets the group footer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GroupFooterBand GroupFooter
        {
            get { return groupFooter; }
            set { Set(ref groupFooter, value); }
        }

        /// <summary>
        /// Gets or sets the header printed before the groups.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataHeaderBand Header
        {
            get { return header; }
            set { Set(ref header, value); }
        }

        /// <summary>
        /// Gets or sets the footer printed after the groups.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataFooterBand Footer
        {
            get { return footer; }
            set { Set(ref footer, value); }
        }

        private void Set<T>(ref T band, T value) where T : BandBase
        {
            if (band != null)
                band.SetParent(null);
            band = value;
            if (value != null)
                value.SetParent(this);
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            list.Add(header);
            base.GetChildObjects(list);
            list.Add(nestedGroup);
            list.Add(data);
            list.Add(groupFooter);
            list.Add(footer);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return base.CanContain(child) || child is DataHeaderBand || child is DataFooterBand ||
                child is DataBand || child is GroupHeaderBand || child is GroupFooterBand;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child is DataHeaderBand)
                Header = (DataHeaderBand)child;
            else if (child is DataFooterBand)
                Footer = (DataFooterBand)child;
            else if (child is GroupHeaderBand)
                NestedGroup = (GroupHeaderBand)child;
            else if (child is DataBand)
                Data = (DataBand)child;
            else if (child is GroupFooterBand)
                GroupFooter = (GroupFooterBand)child;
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
            else if (child == nestedGroup)
                NestedGroup = null;
            else if (child == data)
                Data = null;
            else if (child == groupFooter)
                GroupFooter = null;
            else
                base.RemoveChild(child);
        }

        /// <summary>
        /// Initializes the band.
        /// </summary>
        public GroupHeaderBand()
        {
            BaseName = "GroupHeader";
        }
    }
}
