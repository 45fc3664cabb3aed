namespace FastReport.Data
{
    /// <summary>
    /// A variable whose value the report engine gives (page number, date...).
    /// </summary>
    public class SystemVariable : Parameter
    {
        /// <summary>
        /// Initializes a variable with the given name and type.
        /// </summary>
        public SystemVariable(string name, System.Type dataType) : base(name)
        {
            DataType = dataType;
        }
    }
}
