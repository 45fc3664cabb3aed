using System;
using System.Linq;
using Parsing.Model;
using Xunit;

namespace Enterprise.Tests
{
    public class SqlParserTests
    {
        /// <summary>
        /// Returns the statement only when Parse hands back the same object, so a syntax error
        /// reaches the test as the FormatException thrown here.
        /// </summary>
        static SqlStatement Parse(string sql)
        {
            SqlStatement statement = new SqlStatement(sql) { Dialect = "\"\"" };
            Assert.Same(statement, statement.Parse().Statement);
            return statement;
        }

        [Fact]
        public void ParsesSelectIntoItsModel()
        {
            SqlStatement s = Parse("SELECT o.id AS num, c.name AS customer, sum(o.total) AS amount " +
                "FROM orders o INNER JOIN customers c ON o.customer_id = c.id " +
                "WHERE o.status = 'open' AND c.name LIKE 'A%' GROUP BY o.id, c.name ORDER BY c.name DESC");

            Assert.Equal(new[] { "o.id num", "c.name customer", "sum o.total amount" },
                s.Fields.Select(f => (f.Func + " " + f + " " + f.Alias).Trim()));
            Assert.Equal(new[] { "orders o", "customers c" }, s.Tables.Select(t => t.Name + " " + t.Alias));
            SqlStatement.JoinClause join = Assert.Single(s.GetJoins());
            Assert.Equal("customers o.customer_id c.id", join.Table + " " + join.GetLeft() + " " + join.GetRight());
            Assert.Equal(ClauseEnums.ConditionKind.Equal, join.GetConditionKind());
            Assert.Equal(ClauseEnums.SortDirection.Master, join.GetDirection());
            Assert.Equal(new[] { "o.status = 'open'", "c.name LIKE 'A%'" }, s.GetFilters().Select(f => (f + " " + f.Filter).Trim()));
            Assert.Equal(new[] { "o.id", "c.name" }, s.Groups.Select(g => g.ToString()));
            SqlStatement.ColumnReference order = Assert.Single(s.GetOrderFields());
            Assert.Equal("c.name", order.ToString());
            Assert.Equal(ColumnKind.Descending, order.GetColumnKind());
        }

        [Fact]
        public void WhereValueWithAndKeepsTheAnd()
        {
            // The AND between two comparisons of the same column must stay inside one filter,
            // whereas the AND in the first test splits the WHERE into two filters.
            SqlStatement s = Parse("select o.id from orders o where o.total > 10 and 50 > o.total");
            Assert.Equal(new[] { "o.total > 10 and 50 > o.total" }, s.GetFilters().Select(f => (f + " " + f.Filter).Trim()));
        }

        [Theory]
        [InlineData("=", "Equal")]
        [InlineData("<>", "NotEqual")]
        [InlineData(">", "GreaterThan")]
        [InlineData(">=", "GreaterThanOrEqual")]
        [InlineData("<", "LessThan")]
        [InlineData("<=", "LessThanOrEqual")]
        [InlineData("like", "Like")]
        [InlineData("not like", "NotLike")]
        public void EachOperatorGivesItsKindInJoinAndWhere(string op, string kindName)
        {
            // The WHERE condition compares two columns, so GetJoins yields it as a second entry
            // with the same condition kind as the ON clause.
            SqlStatement s = Parse("select a.x from a inner join b on a.id " + op + " b.id where a.y " + op + " b.y");
            Assert.Equal(new[] { kindName, kindName }, s.GetJoins().Select(j => j.GetConditionKind().ToString()));
        }

        /// <summary>
        /// Positions are 0-based offsets, and the token is reported in lower case. An unclosed
        /// quote runs to the end of the 24-character text, so the error is at 24 with an empty
        /// token.
        /// </summary>
        [Theory]
        [InlineData("SELECT o.id FROM orders o HAVING o.id", 26, "having", "where, group by or order by")]
        [InlineData("SELECT o.id WHERE o.id = 1", 12, "where", "from")]
        [InlineData("SELECT \"o.id FROM orders", 24, "", ". or (")]
        public void SyntaxErrorReportsPositionAndToken(string sql, int position, string token, string expected)
        {
            FormatException e = Assert.Throws<FormatException>(() => Parse(sql));
            Assert.StartsWith("Syntax error at position " + position + ", unexpected token " + token + ", expecting " + expected + ".", e.Message);
        }
    }
}
