/*
 * Edits a tile item's table layout at design time and animates its row and item heights toward an
 * optimized size. It can shift, test, clear or reset the elements and spans that occupy the item's
 * rows and columns. Each of these operations handles elements and spans together, so both stay
 * placed on the same grid. OptimizeHeight snapshots the current row lengths and item height, then
 * hands that snapshot and the target from GetOptimizedTableSettings to a nested animation. The
 * animation interpolates between the two frame by frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.TableLayout;
using DevExpress.Utils.Drawing.Animation;

namespace DevExpress.Utils.Design {
    public class TileItemTableLayoutEditorControl : TableEditorControlBase {
        /// <summary>
        /// Yields null when TableOwner is not a TileItem, and every member below dereferences it
        /// unchecked.
        /// </summary>
        private TileItem Item { get { return TableOwner as TileItem; } }

        protected override void MakeElementsColumnOffset(int startColumn, int offset) {
            // Moves everything at or after startColumn; with startColumn 2 and offset 1, columns 2
            // and 3 become 3 and 4 while column 1 stays. ToList snapshots the matches before the
            // indices change.
            Item.Elements.Where(x => x.ColumnIndex >= startColumn).ToList().ForEach(x => { x.ColumnIndex += offset; });
            Item.OptionsTableLayout.Spans.Where(x => x.ColumnIndex >= startColumn).ToList().ForEach(x => { x.ColumnIndex += offset; });
        }

        protected override void MakeElementsRowOffset(int startRow, int offset) {
            Item.Elements.Where(x => x.RowIndex >= startRow).ToList().ForEach(x => { x.RowIndex += offset; });
            Item.OptionsTableLayout.Spans.Where(x => x.RowIndex >= startRow).ToList().ForEach(x => { x.RowIndex += offset; });
        }

        protected override bool CheckColumnsAreEmpty(IEnumerable<int> columns) {
            // Distinct drops repeated indexes, and ToList avoids re-enumerating the caller's
            // sequence. The loop returns false at the first column holding any element or span,
            // and an empty input returns true.
            columns = columns.Distinct().ToList();
            foreach(int column in columns) {
                if(Item.Elements.Where(x => x.ColumnIndex == column).Count() > 0) return false;
                if(Item.OptionsTableLayout.Spans.Where(x => x.ColumnIndex == column).Count() > 0) return false;
            }
            return true;
        }

        protected override bool CheckRowsAreEmpty(IEnumerable<int> rows) {
            rows = rows.Distinct().ToList();
            foreach(int row in rows) {
                if(Item.Elements.Where(x => x.RowIndex == row).Count() > 0) return false;
                if(Item.OptionsTableLayout.Spans.Where(x => x.RowIndex == row).Count() > 0) return false;
            }
            return true;
        }

        protected override void ClearColumns(IEnumerable<int> columns) {
            // Matches are gathered into separate lists first so neither collection is modified
            // while it is being enumerated.
            columns = columns.Distinct().ToList();
            List<TileItemElement> elementsToRemove = new List<TileItemElement>();
            List<TableSpan> spansToRemove = new List<TableSpan>();
            foreach(TileItemElement element in Item.Elements)
                if(columns.Contains(element.ColumnIndex)) elementsToRemove.Add(element);
            foreach(TableSpan span in Item.OptionsTableLayout.Spans)
                if(columns.Contains(span.ColumnIndex)) spansToRemove.Add(span);
            RemoveElements(elementsToRemove);
            RemoveSpans(spansToRemove);
        }

        protected override void ClearRows(IEnumerable<int> rows) {
            rows = rows.Distinct().ToList();
            List<TileItemElement> elementsToRemove = new List<TileItemElement>();
            List<TableSpan> spansToRemove = new List<TableSpan>();
            foreach(TileItemElement element in Item.Elements)
                if(rows.Contains(element.RowIndex)) elementsToRemove.Add(element);
            foreach(TableSpan span in Item.OptionsTableLayout.Spans)
                if(rows.Contains(span.RowIndex)) spansToRemove.Add(span);
            RemoveElements(elementsToRemove);
            RemoveSpans(spansToRemove);
        }

        private void RemoveElements(List<TileItemElement> elementsToRemove) {
            // BeginUpdate and EndUpdate bracket the removals so they form one batched update of
            // the collection.
            Item.Elements.BeginUpdate();
            foreach(TileItemElement element in elementsToRemove) {
                Item.Elements.Remove(element);
            }
            Item.Elements.EndUpdate();
        }

        private void RemoveSpans(List<TableSpan> spansToRemove) {
            Item.OptionsTableLayout.Spans.BeginUpdate();
            foreach(TableSpan span in spansToRemove) {
                Item.OptionsTableLayout.Spans.Remove(span);
            }
            Item.OptionsTableLayout.Spans.EndUpdate();
        }

        protected override void ResetTable() {
            // Clears content and structure, leaving a table with no elements, row or column
            // definitions, or spans.
            Item.Elements.Clear();
            Item.OptionsTableLayout.Rows.Clear();
            Item.OptionsTableLayout.Columns.Clear();
            Item.OptionsTableLayout.Spans.Clear();
        }

        protected override void OptimizeHeight() {
            // Null means no optimized layout is available, and nothing is animated.
            TileItemOptimizedTableSettings settings = Item.ItemInfo.GetOptimizedTableSettings();
            if(settings == null) return;
            TileItemOptimizedTableSettings curSettings = new TileItemOptimizedTableSettings();
            curSettings.ItemHeight = Item.ItemInfo.Bounds.Height;
            foreach(TableRowDefinition row in Item.OptionsTableLayout.Rows) {
                // Each row's Length object is the key, so the animation later writes interpolated
                // heights straight back into these definitions through Key.Value.
                curSettings.RowHeightValues.Add(row.Length, row.Length.Value);
            }
            var viewInfo = Item.ItemInfo.ControlInfo;
            // Animates over 500 milliseconds from the current snapshot to the optimized settings.
            var animInfo = new TileBestHeightAnimationInfo(viewInfo, 500, curSettings, settings);
            XtraAnimator.Current.AddAnimation(animInfo);
        }

        private class TileBestHeightAnimationInfo : BaseAnimationInfo {
            /// <summary>
            /// The base receives milliseconds * 10000 / 100 and 100 frames. With 500 that is
            /// 5,000,000 (ticks of 100 ns) divided by 100, giving 50000.
            /// </summary>
            public TileBestHeightAnimationInfo(TileControlViewInfo viewInfo, int milliseconds, TileItemOptimizedTableSettings start, TileItemOptimizedTableSettings end) :
                base(viewInfo.Owner.AnimationHost, viewInfo, milliseconds * 10000 / 100, 100) {
                Start = start;
                End = end;
                ViewInfo = viewInfo;
                foreach(var rh in Start.RowHeightValues) {
                    SplineAnimationHelper helper = new SplineAnimationHelper();
                    // Looks up the same length key in End, so the target settings must contain
                    // every row present in the start snapshot.
                    helper.Init(rh.Value, End.RowHeightValues[rh.Key], 1);
                    RowHeightSplineHelpers.Add(rh.Key, helper);
                }
                ItemHeightSplineHelper = new SplineAnimationHelper();
                // The last argument passed to Init for each spline is 1, matching the 0-to-1
                // position computed in FrameStep.
                ItemHeightSplineHelper.Init(Start.ItemHeight, End.ItemHeight, 1);
            }
            public  TileControlViewInfo ViewInfo { get; private set; }
            public  TileItemOptimizedTableSettings Start { get; private set; }
            public  TileItemOptimizedTableSettings End { get; private set; }
            private  Dictionary<TableDefinitionLength, SplineAnimationHelper> RowHeightSplineHelpers = new Dictionary<TableDefinitionLength, SplineAnimationHelper>();
            protected  SplineAnimationHelper ItemHeightSplineHelper { get; private set; }

            public  override void FrameStep() {
                // Progress from 0 toward 1; frame 25 of 100 gives 0.25.
                float position = (float)CurrentFrame / (float)FrameCount;
                // The final frame applies End itself, so the heights finish exactly on the target
                // values.
                if(IsFinalFrame) {
                    SetPosition(End);
                    return;
                }
                TileItemOptimizedTableSettings curSettings = new TileItemOptimizedTableSettings();
                // The cast truncates the spline value to whole pixels.
                curSettings.ItemHeight = (int)ItemHeightSplineHelper.CalcSpline(position);
                foreach(var rh in RowHeightSplineHelpers) {
                    curSettings.RowHeightValues.Add(rh.Key, rh.Value.CalcSpline(position));
                }
                SetPosition(curSettings);
            }
            protected virtual void SetPosition(TileItemOptimizedTableSettings settings) {
                foreach(var value in settings.RowHeightValues) {
                    // Writes into the live row definitions, changing the layout immediately.
                    value.Key.Value = value.Value;
                }
                // The item height is written to ItemSize, and OnPropertiesChanged makes the
                // control react to the new row and item sizes.
                ViewInfo.Owner.Properties.ItemSize = settings.ItemHeight;
                ViewInfo.Owner.OnPropertiesChanged();
            }
        }
    }
}
