using System;
using System.Collections;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// A named set of styles.
    /// </summary>
    public class StyleCollection : CollectionBase, IFRSerializable
    {
        /// <summary>
        /// Gets or sets the name of the set.
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Gets a style by index.
        /// </summary>
        public Style this[int index]
        {
            get { return (Style)List[index]; }
        }

        /// <summary>
        /// Adds a style.
        /// </summary>
        public int Add(Style style)
        {
            return List.Add(style);
        }

        /// <summary>
        /// Returns the index of the style with the given name, or -1.
        /// </summary>
        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (String.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <inheritdoc/>
        public void Serialize(FRWriter writer)
        {
            writer.ItemName = "Styles";
            if (!String.IsNullOrEmpty(Name))
                writer.WriteStr("Name", Name);
            foreach (Style style in List)
                writer.Write(style);
        }

        /// <inheritdoc/>
        public void Deserialize(FRReader reader)
        {
            Clear();
            Name = reader.ReadStr("Name");
            while (reader.NextItem())
            {
                Style style = new Style();
                reader.Read(style);
                Add(style);
            }
        }
    }
}
