using System;
using System.Collections.Generic;

namespace UndoRedo
{
    /// <summary>
    /// A stack of report states (the report's .frx text), newest on top.
    /// </summary>
    public class UndoStack : IDisposable
    {
        /// <summary>
        /// Only enforced when the stack is limited. The 101st push drops the oldest state, so a
        /// limited stack holds at most 100.
        /// </summary>
        private const int MaxCount = 100;
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();
        private readonly bool limited;

        /// <summary>
        /// Gets the number of states.
        /// </summary>
        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Pushes a state with the name of the action that led to it.
        /// </summary>
        public void Push(string action, string state)
        {
            items.Add(new KeyValuePair<string, string>(action, state));
            // The newest state is at the end of the list, so removing index 0 discards the oldest
            // one.
            if (limited && items.Count > MaxCount)
                items.RemoveAt(0);
        }

        /// <summary>
        /// Pops the newest state.
        /// </summary>
        public KeyValuePair<string, string> Pop()
        {
            // On an empty stack the indexer receives -1 and throws ArgumentOutOfRangeException.
            // Check Count before calling Pop or Peek.
            KeyValuePair<string, string> item = items[items.Count - 1];
            items.RemoveAt(items.Count - 1);
            return item;
        }

        /// <summary>
        /// Gets the newest state.
        /// </summary>
        public KeyValuePair<string, string> Peek()
        {
            return items[items.Count - 1];
        }

        /// <summary>
        /// Removes all states.
        /// </summary>
        public void Clear()
        {
            items.Clear();
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoStack"/> class; a limited stack keeps the last 100 states.
        /// </summary>
        public UndoStack(bool limited)
        {
            this.limited = limited;
        }
    }
}
