/*
 * Adds style commands to the context menu of an advanced matrix in the report designer. The
 * constructor takes the first selected object as the matrix, then builds a style submenu with one
 * checkable entry for "no style" and one per style sheet entry. It also adds a reset command and
 * hides the break and grow-to-bottom options. Both handlers change the matrix style and then go
 * through UpdateMatrix.
 */
using System;
using System.Drawing;
using FastReport.AdvMatrix;
using FastReport.Design;
using FastReport.DevComponents.DotNetBar;
namespace AdvMatrixStyleMenus
{
    /// <summary>
    /// Represents an interaction class between a <see cref="T:FastReport.AdvMatrix.AdvMatrixObject" /> and the <see cref="T:FastReport.Design.Designer" />.
    /// </summary>
    /// <inheritdoc />
    internal class AdvMatrixStyleMenu : FastReport.BreakableComponentMenu
    {
        /// <summary>
        /// First selected designer object cast to AdvMatrixObject; the cast gives null if that
        /// object is not an advanced matrix.
        /// </summary>
        private AdvMatrixObject matrix;

        private FastReport.ContextMenuItem styleItem;

        private FastReport.ContextMenuItem resetStyleItem;

        /// <summary>
        /// Rebuilds the matrix template after a style change, except in the preview page designer,
        /// and in every case then calls Change.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateMatrix()
        {
            if (!Designer.IsPreviewPageDesigner)
            {
                matrix.BuildTemplate();
            }
            Change();
        }

        /// <summary>
        /// Fills the style submenu: for a sheet of 3 styles it adds 4 entries, the no-style entry
        /// followed by one per style in sheet order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PopulateStyles()
        {
            FastReport.ContextMenuItem contextMenuItem = CreateMenuItem(76, FastReport.Utils.Res.Get(Localization4.StringTable.GetString(81406)), OnStyleClick);
            // The tag holds the style value the entry stands for; this entry's tag is the empty
            // string, so it is checked while the matrix style is also empty.
            contextMenuItem.Tag = "";
            contextMenuItem.Checked = matrix.Style == "";
            contextMenuItem.CheckOnClick = true;
            styleItem.DropDownItems.Add(contextMenuItem);
            for (int i = 0; i < matrix.StyleSheet.Count; i++)
            {
                string text = matrix.StyleSheet[i].Name;
                // The resource key is a fixed prefix joined to the style name. The entry gets that
                // style's swatch image, and its tag holds the name for OnStyleClick.
                contextMenuItem = CreateMenuItem(FastReport.Utils.Res.Get(Localization4.StringTable.GetString(81470) + text), OnStyleClick);
                contextMenuItem.Image = (Image)matrix.StyleSheet.GetSwatchImage(i);
                contextMenuItem.Tag = text;
                contextMenuItem.Checked = matrix.Style == text;
                contextMenuItem.CheckOnClick = true;
                styleItem.DropDownItems.Add(contextMenuItem);
            }
        }

        /// <summary>
        /// Copies the clicked entry's tag into matrix.Style, so the entry tags set in
        /// PopulateStyles are the only values this assigns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnStyleClick(object sender, EventArgs e)
        {
            matrix.Style = (string)(sender as FastReport.ContextMenuItem).Tag;
            UpdateMatrix();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnResetStyleClick(object sender, EventArgs e)
        {
            matrix.ResetStyle();
            UpdateMatrix();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AdvMatrixStyleMenu(Designer designer)
            : base(designer)
        {
            // Assumes at least one selected object; index 0 is read without checking the count.
            matrix = Designer.SelectedObjects[0] as AdvMatrixObject;
            FastReport.Utils.MyRes myRes = new FastReport.Utils.MyRes(Localization4.StringTable.GetString(455176));
            styleItem = CreateMenuItem(87, myRes.Get(Localization4.StringTable.GetString(23766)), (EventHandler)null);
            styleItem.BeginGroup = true;
            PopulateStyles();
            resetStyleItem = CreateMenuItem(myRes.Get(Localization4.StringTable.GetString(455238)), OnResetStyleClick);
            // Style and reset are inserted just above the can-grow item, in that order.
            int index = Items.IndexOf(miCanGrow);
            Items.Insert(index, styleItem);
            Items.Insert(index + 1, resetStyleItem);
            // The group separator moves from can-grow to the style item, which now starts the
            // group.
            miCanGrow.BeginGroup = false;
            miCanBreak.Visible = false;
            miGrowToBottom.Visible = false;
        }
    }
}
