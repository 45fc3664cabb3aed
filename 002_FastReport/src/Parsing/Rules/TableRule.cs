/*
 * Reads a condition clause that opens with one keyword into join and filter entries on the
 * statement. Handle walks through conditions joined by one connector operator. Each condition is a
 * qualified column and a comparison operator, followed either by another qualified column, which
 * gives a JoinClause, or by any other expression, whose text is rebuilt into the left column's
 * Filter. ParseQualifiedName reads table, separator and field, and rewinds the statement on
 * failure, which lets Handle use it as a lookahead. The clause ends at a keyword, at end of input,
 * or at a condition not followed by the connector.
 */
using Parsing.Core;
using Parsing.Model;
using Lexing.Tokens;
using System.Runtime.CompilerServices;

namespace Parsing.Rules
{
  internal class TableRule : RuleBase
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool CanHandle(SqlStatement statement)
    {
      // Matches only when the current token is a keyword whose normalized text equals one
      // string-table entry; Handle then starts from the token after it.
      return statement.CurrentToken().Type == TokenKind.TokenKind.Keyword && statement.CurrentToken().NormalizedText() == Localization4.StringTable.J1xn0ktl0sW(93526);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Handle(SqlStatement statement)
    {
      // Each pass reads one condition; the Advance in the loop step skips the connector operator
      // that the check at the end of the loop found.
      for (Token token = statement.Advance(); token.Type != TokenKind.TokenKind.EndOfInput; token = statement.Advance())
      {
        // A keyword right after the clause keyword or a connector ends the clause without a
        // condition.
        if (token.Type == TokenKind.TokenKind.Keyword)
          break;
        SqlStatement.ColumnReference left = this.ParseQualifiedName(statement, ref token);
        // A left side that is not a qualified name ends the clause with no error, leaving the
        // statement on that token.
        if (left == null)
          return;
        if (token.Type != TokenKind.TokenKind.Operator)
          statement.ThrowSyntaxError(token, Localization4.StringTable.J1xn0ktl0sW(93540));
        // The normalized operator text picks the condition kind; any other operator is a syntax
        // error.
        ClauseEnums.ConditionKind kind;
        string operatorText = token.Text;
        string normalized = token.NormalizedText();
        if (normalized == Localization4.StringTable.J1xn0ktl0sW(5432))
          kind = ClauseEnums.ConditionKind.Equal;
        else if (normalized == Localization4.StringTable.J1xn0ktl0sW(93562))
          kind = ClauseEnums.ConditionKind.NotEqual;
        else if (normalized == Localization4.StringTable.J1xn0ktl0sW(93570))
          kind = ClauseEnums.ConditionKind.GreaterThanOrEqual;
        else if (normalized == Localization4.StringTable.J1xn0ktl0sW(47970))
          kind = ClauseEnums.ConditionKind.GreaterThan;
        else if (normalized == Localization4.StringTable.J1xn0ktl0sW(93578))
          kind = ClauseEnums.ConditionKind.LessThanOrEqual;
        else if (normalized == Localization4.StringTable.J1xn0ktl0sW(47928))
          kind = ClauseEnums.ConditionKind.LessThan;
        else if (normalized == Localization4.StringTable.J1xn0ktl0sW(93586))
          kind = ClauseEnums.ConditionKind.Like;
        else if (normalized == Localization4.StringTable.J1xn0ktl0sW(93598))
          kind = ClauseEnums.ConditionKind.NotLike;
        else
        {
          statement.ThrowSyntaxError(token, Localization4.StringTable.J1xn0ktl0sW(93618));
          // ThrowSyntaxError always throws, so this return is never reached; it only makes kind
          // definitely assigned.
          return;
        }
        token = statement.Advance();
        SqlStatement.ColumnReference right = this.ParseQualifiedName(statement, ref token);
        // A qualified column on the right makes a join; otherwise the right side is kept as filter
        // text.
        if (right != null)
        {
          SqlStatement.JoinClause join = new SqlStatement.JoinClause();
          join.SetDirection(ClauseEnums.SortDirection.Ascending);
          join.SetConditionKind(kind);
          join.SetLeft(left);
          join.SetRight(right);
          statement.GetJoins().Add(join);
        }
        else
        {
          System.Text.StringBuilder filter = new System.Text.StringBuilder();
          // The filter text starts with the operator as written, not normalized, followed by a
          // string-table separator.
          filter.Append(operatorText).Append(Localization4.StringTable.J1xn0ktl0sW(5690));
          // Nesting depth from two string-table symbols; connectors and keywords end the filter
          // only at depth zero, so those inside a nested group stay part of the text.
          int depth = 0;
          while (token.Type != TokenKind.TokenKind.EndOfInput)
          {
            filter.Append(token.Text);
            Token previous = token;
            if (token.Type == TokenKind.TokenKind.Symbol)
            {
              if (token.Text == Localization4.StringTable.J1xn0ktl0sW(6414))
                ++depth;
              else if (token.Text == Localization4.StringTable.J1xn0ktl0sW(6420))
                --depth;
            }
            token = statement.Advance();
            // Restores the source spacing: e.g. a previous token at 10 with length 3 and a next
            // one at 15 give 2 spaces; at end of input the next position is the SQL length, so
            // trailing spaces are kept too.
            int gap = token.Position - previous.Position - previous.Text.Length;
            filter.Append(' ', gap);
            // A connector ends the filter only if a qualified name follows it, meaning the next
            // condition starts with a column; otherwise the connector and what follows belong to
            // this filter.
            if (depth == 0 && token.Type == TokenKind.TokenKind.Operator && token.NormalizedText() == Localization4.StringTable.J1xn0ktl0sW(93644))
            {
              int saved = statement.Position;
              token = statement.Advance();
              if (this.ParseQualifiedName(statement, ref token) == null)
              {
                // Rewinds to the connector, so the next pass appends it to the filter text.
                statement.Position = saved;
                token = statement.CurrentToken();
                continue;
              }
              // Rewinds to the connector, so the check after the filter sees it and the outer loop
              // moves on to the next condition.
              statement.Position = saved;
              token = statement.CurrentToken();
              break;
            }
            if (depth == 0 && token.Type == TokenKind.TokenKind.Keyword)
              break;
          }
          left.Filter = filter.ToString();
          // The left column doubles as the filter entry; its Filter holds the operator and the
          // right side.
          statement.GetFilters().Add(left);
        }
        // Only a connector continues the clause; any other token, a keyword included, is left
        // current for the caller.
        if (token.Type != TokenKind.TokenKind.Operator || token.NormalizedText() != Localization4.StringTable.J1xn0ktl0sW(93644))
          break;
      }
    }

    /// <summary>
    /// Reads identifier, separator symbol and identifier starting at token, which must be the
    /// statement's current token. On success it returns Table and Name and leaves token on the next
    /// one; e.g. [a][sep][b][op] gives a and b with token on op. On any mismatch it restores the
    /// entry position and token and returns null, so a failed try consumes nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SqlStatement.ColumnReference ParseQualifiedName(SqlStatement statement, ref Token token)
    {
      int position = statement.Position;
      string tableName = (string) null;
      string fieldName = (string) null;
      if (token.Type != TokenKind.TokenKind.Identifier)
      {
        statement.Position = position;
        token = statement.CurrentToken();
        return (SqlStatement.ColumnReference) null;
      }
      tableName = token.Text;
      token = statement.Advance();
      if (token.Type != TokenKind.TokenKind.Symbol || !(token.Text == Localization4.StringTable.J1xn0ktl0sW(6184)))
      {
        statement.Position = position;
        token = statement.CurrentToken();
        return (SqlStatement.ColumnReference) null;
      }
      token = statement.Advance();
      if (token.Type != TokenKind.TokenKind.Identifier)
      {
        statement.Position = position;
        token = statement.CurrentToken();
        return (SqlStatement.ColumnReference) null;
      }
      fieldName = token.Text;
      token = statement.Advance();
      return new SqlStatement.ColumnReference()
      {
        Table = tableName,
        Name = fieldName
      };
    }
  }
}
