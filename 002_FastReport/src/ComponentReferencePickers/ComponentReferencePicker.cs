using System;
using System.Windows.Forms;
using FastReport;
using FastReport.Utils;

namespace ComponentReferencePickers
{
    /// <summary>
    /// A drop-down list of the report objects of one type, to pick one (or none).
    /// </summary>
    internal class ComponentReferencePicker : ListBox
    {
        /// <summary>
        /// Lists "None" and the objects of the type found in the root (the root itself too), except the one given.
        /// </summary>
        public void FillComponents(Base root, Type type, object exclude)
        {
            Items.Clear();
            Items.Add(Res.Get("Misc,None"));
            if (root == null)
                return;
            FastReport.ObjectCollection list = root.AllObjects;
            list.Insert(0, root);
            foreach (Base obj in list)
                if (type.IsInstanceOfType(obj) && obj != exclude)
                    Items.Add(obj);
        }

        /// <summary>
        /// Returns the picked object, or null for "None".
        /// </summary>
        public Base GetSelectedComponent()
        {
            return SelectedItem as Base;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentReferencePicker"/> class.
        /// </summary>
        public ComponentReferencePicker()
        {
            BorderStyle = BorderStyle.None;
            FormattingEnabled = true;
            Format += (s, e) => { if (e.ListItem is Base) e.Value = (e.ListItem as Base).Name; };
        }
    }
}
