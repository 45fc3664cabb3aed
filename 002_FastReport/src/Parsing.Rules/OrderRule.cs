using Parsing.Model;
using Lexing.Tokens;
using Parsing.Core;

namespace Parsing.Rules
{
    /// <summary>
    /// Reads the ORDER BY clause's columns, with their sort order, into the statement's order fields.
    /// </summary>
    internal class OrderRule : RuleBase
    {
        /// <summary>
        /// Returns true when the current token is the ORDER BY keyword.
        /// </summary>
        public override bool CanHandle(SqlStatement statement)
        {
            return statement.CurrentToken().Type == TokenKind.TokenKind.Keyword && statement.CurrentToken().NormalizedText() == Localization4.StringTable.Get(93458);
        }

        /// <summary>
        /// Reads the comma-separated table.field columns after ORDER BY, each followed by an optional ASC or DESC.
        /// </summary>
        public override void Handle(SqlStatement statement)
        {
            // A FromRule is created only to reuse its ParseColumn.
            FromRule fromRule = new FromRule();
            Token token = statement.CurrentToken();
            do
            {
                // ParseColumn advances first. On the first pass that skips the clause keyword; on
                // later passes it skips the separator.
                SqlStatement.ColumnReference column = fromRule.ParseColumn(statement, ref token);
                token = statement.Advance();
                // The first keyword is consumed but leaves the default sort order. The second sets
                // Descending. Any other token is left for the loop test.
                if (token.Type == TokenKind.TokenKind.Keyword && token.NormalizedText() == Localization4.StringTable.Get(93478))
                {
                    token = statement.Advance();
                }
                else if (token.Type == TokenKind.TokenKind.Keyword && token.NormalizedText() == Localization4.StringTable.Get(93488))
                {
                    column.SetColumnKind(ColumnKind.Descending);
                    token = statement.Advance();
                }
                statement.GetOrderFields().Add(column);
            }
            while (token.Type == TokenKind.TokenKind.Symbol && token.Text == Localization4.StringTable.Get(4464));
        }
    }
}
