using System.ComponentModel;
namespace FastReport.Data
{
    /// <summary>
    /// A total: an aggregate of an expression over the rows of a data band, printed on a band.
    /// </summary>
    public partial class Total : Base
    {
        /// <summary>
        /// Gets or sets the kind of the total.
        /// </summary>
        public TotalType TotalType { get; set; }

        /// <summary>
        /// Gets or sets the expression aggregated.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.ExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Expression { get; set; } = "";

        /// <summary>
        /// Gets or sets the data band whose rows are aggregated.
        /// </summary>
        public DataBand Evaluator { get; set; }

        /// <summary>
        /// Gets or sets the band the total is printed on.
        /// </summary>
        public BandBase PrintOn { get; set; }

        /// <summary>
        /// Gets or sets whether the total is reset after it is printed.
        /// </summary>
        public bool ResetAfterPrint { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the total is reset when its band is printed again on a new page.
        /// </summary>
        public bool ResetOnReprint { get; set; }

        /// <summary>
        /// Gets or sets the condition a row must meet to be aggregated.
        /// </summary>
        public string EvaluateCondition { get; set; } = "";

        /// <summary>
        /// Gets or sets whether rows of invisible bands are aggregated.
        /// </summary>
        public bool IncludeInvisibleRows { get; set; }

        /// <summary>
        /// Initializes a total.
        /// </summary>
        public Total()
        {
            BaseName = "Total";
            Flags &= ~(Flags.CanMove | Flags.CanResize | Flags.CanGroup | Flags.CanDraw | Flags.CanWriteBounds);
        }
    }
}
