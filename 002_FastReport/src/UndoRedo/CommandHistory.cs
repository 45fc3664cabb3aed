using System;
using ReportDesignerUI;

namespace UndoRedo
{
    /// <summary>
    /// The undo/redo history of a report: a state of the report after each change.
    /// </summary>
    internal class CommandHistory : IDisposable
    {
        /// <summary>
        /// Each state is a full copy of the report saved as a string.
        /// </summary>
        private readonly ReportPagesPanel panel;
        private readonly UndoStack undo = new UndoStack(true);
        private readonly UndoStack redo = new UndoStack(true);

        /// <summary>
        /// Gets the number of states in the undo stack (the first is the state the report was loaded in).
        /// </summary>
        public int UndoCount()
        {
            return undo.Count;
        }

        /// <summary>
        /// Gets the number of undone states that can be redone.
        /// </summary>
        public int RedoCount()
        {
            return redo.Count;
        }

        /// <summary>
        /// Gets the name of the action the next undo takes back.
        /// </summary>
        public string UndoName()
        {
            // The bottom state is the loaded report and cannot be undone, so a name is shown only
            // above it.
            return undo.Count > 1 ? undo.Peek().Key : "";
        }

        /// <summary>
        /// Keeps the report's state after the named action; the redo states are dropped.
        /// </summary>
        public void AddUndo(string name, string data)
        {
            undo.Push(name, panel.Report.SaveToString());
            // A new change makes the undone states unreachable.
            redo.Clear();
        }

        /// <summary>
        /// Refreshes the designer's undo and redo buttons.
        /// </summary>
        public void UpdateButtons()
        {
            panel.Designer.UpdatePlugins(null);
        }

        /// <summary>
        /// Removes all states.
        /// </summary>
        public void Clear()
        {
            undo.Clear();
            redo.Clear();
        }

        /// <summary>
        /// Takes back the last count actions and restores the report's state before them.
        /// </summary>
        public void Undo(int count)
        {
            // At least one state always stays. A count larger than the history stops early, and a
            // count of 0 still reloads the current state.
            for (int i = 0; i < count && undo.Count > 1; i++)
            {
                var item = undo.Pop();
                redo.Push(item.Key, item.Value);
            }
            // The state now on top is the report before the undone actions.
            Restore(undo.Peek().Value);
        }

        /// <summary>
        /// Redoes the last count undone actions.
        /// </summary>
        public void Redo(int count)
        {
            for (int i = 0; i < count && redo.Count > 0; i++)
            {
                var item = redo.Pop();
                undo.Push(item.Key, item.Value);
            }
            Restore(undo.Peek().Value);
        }

        private void Restore(string state)
        {
            string fileName = panel.Report.FileName;
            // The selection is cleared before loading, so the designer holds no objects from the
            // replaced report.
            panel.Designer.SelectedObjects.Clear();
            panel.Report.LoadFromString(state);
            // The file name is put back after loading, so the report keeps its file.
            panel.Report.FileName = fileName;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandHistory"/> class.
        /// </summary>
        public CommandHistory(ReportPagesPanel panel)
        {
            this.panel = panel;
        }
    }
}
