
namespace NumberConversion
{
    /// <summary>
    /// A currency: the forms of its senior unit and of its junior (hundredth) unit.
    /// </summary>
    internal class CultureEntry
    {
        public DeclensionForms Senior;
        /// <summary>
        /// Holds its own gender and forms, independent of Senior.
        /// </summary>
        public DeclensionForms Junior;

        public CultureEntry(DeclensionForms senior, DeclensionForms junior)
        {
            Senior = senior;
            Junior = junior;
        }
    }
}
