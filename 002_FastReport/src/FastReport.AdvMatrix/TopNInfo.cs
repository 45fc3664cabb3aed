using FastReport.Utils;

namespace FastReport.AdvMatrix
{
    /// <summary>
    /// The Top N settings of a header: how many values to show, and the total, "others" and
    /// "others total" headers added after them.
    /// </summary>
    public class TopNInfo
    {
        /// <summary>
        /// One of the headers added by the Top N.
        /// </summary>
        public class ItemInfo
        {
            private TopNInfo info;

            /// <summary>
            /// Gets or sets the name of the header descriptor that shows this item.
            /// </summary>
            public string Name { get; set; } = "";

            /// <summary>
            /// Gets or sets a value indicating that the item is visible.
            /// </summary>
            public bool Visible { get; set; }

            /// <summary>
            /// Gets or sets the item's text.
            /// </summary>
            public string Text { get; set; }

            /// <summary>
            /// Gets the header descriptor named <see cref="Name"/>, or null.
            /// </summary>
            public HeaderDescriptor Descriptor
            {
                get
                {
                    if (string.IsNullOrEmpty(Name))
                        return null;
                    foreach (HeaderDescriptor d in info.owner.GetRootHeader().AllItems())
                    {
                        if (d.Name == Name)
                            return d;
                    }
                    return null;
                }
            }

            internal void Serialize(FRWriter writer, string prefix, ItemInfo c)
            {
                if (Name != c.Name)
                    writer.WriteStr(prefix + ".Name", Name);
                if (Visible != c.Visible)
                    writer.WriteBool(prefix + ".Visible", Visible);
                if (Text != c.Text)
                    writer.WriteStr(prefix + ".Text", Text);
            }

            internal ItemInfo(TopNInfo info, bool visible, string text)
            {
                this.info = info;
                Visible = visible;
                Text = text;
            }
        }

        private HeaderDescriptor owner;

        /// <summary>
        /// Gets or sets the number of values to show; 0 shows all.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Gets the total of the shown values.
        /// </summary>
        public ItemInfo Total { get; private set; }

        /// <summary>
        /// Gets the values beyond the first <see cref="Count"/>.
        /// </summary>
        public ItemInfo Others { get; private set; }

        /// <summary>
        /// Gets the total of the other values.
        /// </summary>
        public ItemInfo OthersTotal { get; private set; }

        internal void Serialize(FRWriter writer, string prefix, TopNInfo c)
        {
            if (Count != c.Count)
                writer.WriteInt(prefix + ".Count", Count);
            Total.Serialize(writer, prefix + ".Total", c.Total);
            Others.Serialize(writer, prefix + ".Others", c.Others);
            OthersTotal.Serialize(writer, prefix + ".OthersTotal", c.OthersTotal);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TopNInfo"/> class.
        /// </summary>
        public TopNInfo(HeaderDescriptor owner)
        {
            this.owner = owner;
            Total = new ItemInfo(this, false, "Total");
            Others = new ItemInfo(this, false, "");
            OthersTotal = new ItemInfo(this, true, "Others");
        }
    }
}
