
namespace Parsing.Model
{
    /// <summary>
    /// The result of parsing a SQL statement: the statement with its model built.
    /// </summary>
    internal class ParseResult
    {
        /// <summary>
        /// Gets the parsed statement.
        /// </summary>
        public SqlStatement Statement { get; }

        /// <summary>
        /// Creates the result of the given parsed statement.
        /// </summary>
        public ParseResult(SqlStatement statement)
        {
            // The statement is stored as given; a null is not rejected here.
            Statement = statement;
        }
    }
}
