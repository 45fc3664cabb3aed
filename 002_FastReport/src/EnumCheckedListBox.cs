/*
 * Shows an enum's members as checkable items and turns the checked names back into an enum value.
 * LoadEnumType fills the list from a sample value and sizes the control to fit. GetCheckedValue
 * joins and parses the checked names. OnItemCheck, driven by the allowMultiSelect flag, can keep
 * the list to one checked item. LoadEnumType must run before GetCheckedValue, because it sets
 * enumType.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EnumCheckedList
{
    internal class EnumCheckedListBox : CheckedListBox
    {
        /// <summary>
        /// Enum type set by LoadEnumType and used by GetCheckedValue to parse or build a value.
        /// </summary>
        private Type enumType;
        /// <summary>
        /// When false, checking an item first clears every other check; the constructor starts it
        /// as true.
        /// </summary>
        private bool allowMultiSelect;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public Enum GetCheckedValue()
        {
            // Builds one string of the checked names, each followed by the same separator, for
            // Enum.Parse, which combines several listed names with bitwise OR.
            string s = "";
            foreach (object index in this.CheckedItems)
            {
                s += index.ToString() + Localization4.StringTable.J1xn0ktl0sW(2976);
            }

            if (s != "")
            {
                // Drops the last two characters, trimming the text after the final name before
                // parsing.
                s = s.Remove(s.Length - 2);
                return (Enum)Enum.Parse(enumType, s);
            }

            // With nothing checked the result is the enum's zero value.
            return (Enum)Enum.ToObject(enumType, 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void LoadEnumType(Enum value)
        {
            enumType = value.GetType();
            string[] names = Enum.GetNames(enumType);
            Array values = Enum.GetValues(enumType);
            // The starting value as an int; its bits decide which items begin checked.
            int n = (int)Enum.ToObject(enumType, value);
            float maxwidth = 0;

            for (int i = 0; i < names.Length; i++)
            {
                int val = (int)values.GetValue(i);
                // Zero gets no item, and neither does any value whose two low bits are both set,
                // such as 3 or 7; values like 1, 2, 4 or 8 each get one.
                if (val != 0 && (val & 3) != 3)
                {
                    this.Items.Add(names[i]);
                    // An item starts checked if it shares any bit with the value: with n = 5, the
                    // item for 4 is checked and the item for 2 is not.
                    SetItemChecked(this.Items.Count - 1, (n & val) != 0);
                    float w = FastReport.Utils.DrawUtils.MeasureString(names[i]).Width;
                    if (w > maxwidth)
                        maxwidth = w;
                }
            }

            // Width fits the widest measured name plus 20 logical units of margin scaled to the
            // device; height fits every item plus 4.
            Width = (int)maxwidth + FastReport.Utils.UIUtils.LogicalToDevice(this, 20);
            Height = Items.Count * ItemHeight + FastReport.Utils.UIUtils.LogicalToDevice(this, 4);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal bool GetSingleSelect()
        {
            return this.allowMultiSelect;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal void SetSingleSelect(bool value)
        {
            this.allowMultiSelect = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnItemCheck(ItemCheckEventArgs e)
        {
            base.OnItemCheck(e);
            // ItemCheck is raised before the new state is applied, so CheckedIndices still holds
            // only the earlier checks; clearing them leaves the newly checked item alone.
            if (!this.allowMultiSelect && e.NewValue == CheckState.Checked)
            {
                foreach (int i in this.CheckedIndices)
                {
                    SetItemChecked(i, false);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EnumCheckedListBox() : base()
        {
            this.BorderStyle = BorderStyle.None;
            // One click toggles a check mark instead of first selecting the item.
            CheckOnClick = true;
            allowMultiSelect = true;
        }
    }
}
