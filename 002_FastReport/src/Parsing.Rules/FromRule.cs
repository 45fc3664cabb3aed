/*
 * Parses the source list that follows a from-style keyword into a SqlStatement, recording each
 * table in statement.Tables and each typed join in statement.GetJoins(). Handle walks the list and
 * passes each source to ParseSource. ParseSource either recurses into a bracketed source or calls
 * ParseTable, then may parse one join tail of the form joined table, keyword, column, operator,
 * column. All the methods share the current token through a ref parameter and leave it on the
 * first token they have not consumed, moving forward only through statement.Advance. The list ends
 * at the first keyword that no join tail claims, or at end of input.
 */
using System;
using Lexing.Tokens;
using Parsing.Core;
using Parsing.Model;

namespace Parsing.Rules
{
    class FromRule : RuleBase
    {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool CanHandle(SqlStatement statement)
        {
            // Matches only a Keyword token whose raw Text equals string-table entry 47866; unlike
            // the keyword checks in ParseSource, it does not use NormalizedText.
            return statement.CurrentToken().Type == TokenKind.TokenKind.Keyword && statement.CurrentToken().Text == Localization4.StringTable.Get(47866);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Handle(SqlStatement statement)
        {
            // Advance steps past the keyword that CanHandle matched; the loop then parses one
            // source per pass until a keyword or end of input is current.
            Token token = statement.Advance();
            while (token.Type != TokenKind.TokenKind.EndOfInput)
            {
                // A keyword still current here is one ParseSource did not take as a join tail, so
                // it is left current for the caller as the start of the next clause.
                if (token.Type == TokenKind.TokenKind.Keyword)
                    return;

                ParseSource(statement, ref token);

                // Consumes one separator symbol (entry 4464) between sources; ParseSource also
                // skips any run of these, so repeated separators are accepted.
                if (token.Type == TokenKind.TokenKind.Symbol && token.Text == Localization4.StringTable.Get(4464))
                    token = statement.Advance();
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ParseSource(SqlStatement statement, ref Token token)
        {
            // Skips any number of leading separator symbols, so a source preceded by one or more
            // of them is parsed the same way.
            while (token.Type == TokenKind.TokenKind.Symbol && token.Text == Localization4.StringTable.Get(4464))
                token = statement.Advance();


            // Entry 6414 opens a nested source: the recursive call parses it, including any join
            // tail, and a closing entry 6420 symbol is consumed if present; if it is absent, no
            // error is reported here.
            if (token.Type == TokenKind.TokenKind.Symbol && token.Text == Localization4.StringTable.Get(6414))
            {
                token = statement.Advance();
                ParseSource(statement, ref token);

                if (token.Type == TokenKind.TokenKind.Symbol && token.Text == Localization4.StringTable.Get(6420))
                    token = statement.Advance();
            }
            else
                ParseTable(statement, ref token);


            // After the base source, a keyword may start a join tail; its normalized text picks
            // one of four directions, and ParseTable reads the joined table and also adds it to
            // statement.Tables.
            if (token.Type == TokenKind.TokenKind.Keyword)
            {
                string tableName = null;
                ClauseEnums.SortDirection relationType = ClauseEnums.SortDirection.None;
                string relationTableName = token.NormalizedText();
                if (relationTableName == Localization4.StringTable.Get(93882))
                {
                    token = statement.Advance();
                    tableName = ParseTable(statement, ref token);
                    relationType = ClauseEnums.SortDirection.Master;
                }
                else if (relationTableName == Localization4.StringTable.Get(93906))
                {
                    token = statement.Advance();
                    tableName = ParseTable(statement, ref token);
                    relationType = ClauseEnums.SortDirection.OneToOne;
                }
                else if (relationTableName == Localization4.StringTable.Get(93940))
                {
                    token = statement.Advance();
                    tableName = ParseTable(statement, ref token);
                    relationType = ClauseEnums.SortDirection.Slave;
                }
                else if (relationTableName == Localization4.StringTable.Get(93976))
                {
                    token = statement.Advance();
                    tableName = ParseTable(statement, ref token);
                    relationType = ClauseEnums.SortDirection.SlaveOneToOne;
                }
                // tableName stays null when the keyword matched none of the four entries, so
                // nothing is consumed and the keyword stays current; Handle then returns on it.
                if (tableName != null)
                {
                    // The joined table must be followed by the keyword in entry 39032; that
                    // keyword stays current so that ParseColumn's leading Advance steps over it.
                    if (token.Type != TokenKind.TokenKind.Keyword || token.NormalizedText() != Localization4.StringTable.Get(39032))
                        statement.ThrowSyntaxError(token, Localization4.StringTable.Get(39032));

                    // ParseColumn leaves the token on the column name, so the next Advance lands
                    // on the comparison operator.
                    SqlStatement.ColumnReference key = ParseColumn(statement, ref token);
                    token = statement.Advance();
                    string relation = token.NormalizedText();
                    ClauseEnums.ConditionKind relationKind;
                    // The operator text is hashed to choose a case, and each case then re-checks
                    // the exact string because different texts can share a hash; an unknown hash
                    // or a failed re-check reports entry 93618 as expected and returns without
                    // adding a join.
                    switch (StringHasher.ComputeStringHash(relation))
                    {
                        case 199741238:
                            if (!(relation == Localization4.StringTable.Get(93586)))
                            {
                                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(93618));
                                return;
                            }
                            relationKind = ClauseEnums.ConditionKind.Like;
                            break;
                        case 284975636:
                            if (!(relation == Localization4.StringTable.Get(93570)))
                            {
                                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(93618));
                                return;
                            }
                            relationKind = ClauseEnums.ConditionKind.GreaterThanOrEqual;
                            break;
                        case 940354920:
                            if (!(relation == Localization4.StringTable.Get(5432)))
                            {
                                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(93618));
                                return;
                            }
                            relationKind = ClauseEnums.ConditionKind.Equal;
                            break;
                        case 957132539:
                            if (!(relation == Localization4.StringTable.Get(47928)))
                            {
                                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(93618));
                                return;
                            }
                            relationKind = ClauseEnums.ConditionKind.LessThan;
                            break;
                        case 990687777:
                            if (!(relation == Localization4.StringTable.Get(47970)))
                            {
                                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(93618));
                                return;
                            }
                            relationKind = ClauseEnums.ConditionKind.GreaterThan;
                            break;
                        case 2482446367u:
                            if (!(relation == Localization4.StringTable.Get(93562)))
                            {
                                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(93618));
                                return;
                            }
                            relationKind = ClauseEnums.ConditionKind.NotEqual;
                            break;
                        case 2499223986u:
                            if (!(relation == Localization4.StringTable.Get(93578)))
                            {
                                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(93618));
                                return;
                            }
                            relationKind = ClauseEnums.ConditionKind.LessThanOrEqual;
                            break;
                        case 3160436245u:
                            if (!(relation == Localization4.StringTable.Get(93598)))
                            {
                                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(93618));
                                return;
                            }
                            relationKind = ClauseEnums.ConditionKind.NotLike;
                            break;
                        default:
                            statement.ThrowSyntaxError(token, Localization4.StringTable.Get(93618));
                            return;
                    }
                    // ParseColumn's leading Advance steps over the operator token before reading
                    // the right-hand table, symbol and column.
                    SqlStatement.ColumnReference key2 = ParseColumn(statement, ref token);
                    // Moves past the right-hand column name so the caller sees the token after the
                    // join tail.
                    token = statement.Advance();
                    // One join per tail: the left and right columns, operator kind, direction and
                    // joined table name are stored together and appended to the statement's join
                    // list.
                    SqlStatement.JoinClause relationItem = new SqlStatement.JoinClause();
                    relationItem.SetLeft(key);
                    relationItem.SetRight(key2);
                    relationItem.SetConditionKind(relationKind);
                    relationItem.SetDirection(relationType);
                    relationItem.Table = tableName;
                    statement.GetJoins().Add(relationItem);
                }
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ParseTable(SqlStatement statement, ref Token token)
        {
            string tableName = null;
            string alias = null;

            // Requires an identifier here, with entry 2154 passed as the expected item.
            if (token.Type != TokenKind.TokenKind.Identifier)
                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(2154));

            tableName = token.Text;
            token = statement.Advance();

            // An identifier directly after the name becomes its alias; for example, identifiers T1
            // then A then a keyword give Name T1 and Alias A, and leave the keyword current.
            if (token.Type == TokenKind.TokenKind.Identifier)
            {
                alias = token.Text;
                token = statement.Advance();
            }
            SqlStatement.TableReference tbl = new SqlStatement.TableReference();
            tbl.Name = tableName;
            tbl.Alias = alias;
            // Base, nested and joined tables all go into statement.Tables in the order they are
            // read.
            statement.Tables.Add(tbl);

            // Returns only the name, not the alias; ParseSource stores this name as the join's
            // Table.
            return tableName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlStatement.ColumnReference ParseColumn(SqlStatement statement, ref Token token)
        {
            string table = null;
            string column = null;
            // Advances before reading, so callers leave the token on whatever comes before the
            // column (the keyword or the operator); the expected shape is table, entry 6184
            // symbol, column.
            token = statement.Advance();

            if (token.Type != TokenKind.TokenKind.Identifier)
                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(2154));

            table = token.Text;
            token = statement.Advance();

            if (token.Type != TokenKind.TokenKind.Symbol || token.Text != Localization4.StringTable.Get(6184))
                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(6184));

            token = statement.Advance();

            if (token.Type != TokenKind.TokenKind.Identifier)
                statement.ThrowSyntaxError(token, Localization4.StringTable.Get(2154));

            // The token is left on the column name and not advanced, so each caller advances it.
            column = token.Text;

            return new SqlStatement.ColumnReference
            {
                Table = table,
                Name = column
            };
        }
    }
}
