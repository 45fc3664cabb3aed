using System;

namespace FastReport.Data
{
    /// <summary>
    /// The system variables of a report.
    /// </summary>
    public class SystemVariables : ParameterCollection
    {
        /// <summary>
        /// Initializes the standard variables.
        /// </summary>
        public SystemVariables(Base owner) : base(owner)
        {
            Add(new SystemVariable("Date", typeof(DateTime)));
            Add(new SystemVariable("Page", typeof(int)));
            Add(new SystemVariable("TotalPages", typeof(int)));
            Add(new SystemVariable("PageN", typeof(string)));
            Add(new SystemVariable("PageNofM", typeof(string)));
            Add(new SystemVariable("Row#", typeof(int)));
            Add(new SystemVariable("AbsRow#", typeof(int)));
            Add(new SystemVariable("Page#", typeof(int)));
            Add(new SystemVariable("TotalPages#", typeof(int)));
            Add(new SystemVariable("CopyName#", typeof(string)));
            Add(new SystemVariable("IsFirstPage", typeof(bool)));
            Add(new SystemVariable("IsLastPage", typeof(bool)));
        }
    }
}
