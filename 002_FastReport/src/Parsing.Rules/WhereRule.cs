using Lexing.Tokens;
using Parsing.Core;
using Parsing.Model;

namespace Parsing.Rules
{
    /// <summary>
    /// Reads the GROUP BY clause's columns into the statement's groups.
    /// </summary>
    internal class WhereRule : RuleBase
    {
        /// <summary>
        /// Returns true when the current token is the GROUP BY keyword.
        /// </summary>
        public override bool CanHandle(SqlStatement statement)
        {
            return statement.CurrentToken().Type == TokenKind.TokenKind.Keyword && statement.CurrentToken().NormalizedText() == Localization4.StringTable.Get(93438);
        }

        /// <summary>
        /// Reads the comma-separated table.field columns after GROUP BY.
        /// </summary>
        public override void Handle(SqlStatement statement)
        {
            FromRule fromRule = new FromRule();
            Token token = statement.CurrentToken();
            do
            {
                statement.Groups.Add(fromRule.ParseColumn(statement, ref token));
                token = statement.Advance();
            }
            while (token.Type == TokenKind.TokenKind.Symbol && token.Text == Localization4.StringTable.Get(4464));
        }
    }
}
