using Reporting.Editor.Completion;

namespace FastReport
{
    partial class Report
    {
        private CodeCompletionBase codeHelper;

        /// <summary>
        /// Gets the helper that writes and reads the report script.
        /// </summary>
        internal CodeCompletionBase GetCodeHelper()
        {
            if (codeHelper == null)
                codeHelper = new CSharpCodeHelper(this);
            return codeHelper;
        }
    }
}
