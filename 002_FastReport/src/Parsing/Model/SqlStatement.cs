/*
 * Holds one SQL text, its parse state and the results a parse collects. Parse lexes the text with
 * the set Dialect, resets the token position and all six result lists, then lets SelectRule check
 * and consume the tokens. Rules move through the tokens with CurrentToken, Advance and the
 * Position setter, and add what they find to the lists the getters return. The nested
 * ColumnReference, TableReference and JoinClause types are the entries of those lists. A syntax
 * error ends the parse with an exception that carries the position, the token text and the full
 * SQL.
 */
using Parsing.Rules;
using Lexing;
using Lexing.Tokens;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Parsing.Model
{
  internal class SqlStatement
  {
    /// <summary>
    /// Dialect is handed to the Lexer on each Parse, so it must be set before Parse to take effect.
    /// </summary>
    public string Dialect;
    private string sql;
    private List<ColumnReference> fields;
    private List<TableReference> tables;
    private List<JoinClause> joins;
    private List<ColumnReference> groups;
    private List<ColumnReference> orderFields;
    private List<ColumnReference> filters;
    /// <summary>
    /// Index into tokens of the current token; rules may move it back through the Position setter
    /// to undo a lookahead.
    /// </summary>
    private int position;
    /// <summary>
    /// Only Parse sets this, so CurrentToken, Advance and the rules need Parse to have run first.
    /// </summary>
    private List<Token> tokens;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SqlStatement(string sql)
    {
      this.sql = sql;
    }

    public string SQL
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.sql;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Token CurrentToken()
    {
      // Past the last token, a new EndOfInput token with empty text is returned at the SQL length,
      // so loops can stop on it and error messages point at the end; e.g. with 3 tokens and
      // position 3 or more, every call gives EndOfInput at sql.Length.
      if (this.position < this.tokens.Count)
        return this.tokens[this.position];
      return new Token(TokenKind.TokenKind.EndOfInput, "", this.sql.Length);
    }

    /// <summary>
    /// Like the other list getters, this returns the live list: null before the first Parse, and a
    /// new list after each Parse.
    /// </summary>
    public List<ColumnReference> Fields
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.fields;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<JoinClause> GetJoins()
    {
      return this.joins;
    }

    public List<ColumnReference> Groups
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.groups;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<ColumnReference> GetOrderFields()
    {
      return this.orderFields;
    }

    public List<TableReference> Tables
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.tables;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<ColumnReference> GetFilters()
    {
      return this.filters;
    }

    /// <summary>
    /// There is no bound check, so past the end this keeps returning the EndOfInput token from
    /// CurrentToken while position keeps rising.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Token Advance()
    {
      ++this.position;
      return this.CurrentToken();
    }

    public int Position
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.position;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.position = value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ParseResult Parse()
    {
      // Fresh lists on every call, so parsing the same statement twice keeps no results from the
      // earlier run.
      this.fields = new List<ColumnReference>();
      this.tables = new List<TableReference>();
      this.joins = new List<JoinClause>();
      this.groups = new List<ColumnReference>();
      this.orderFields = new List<ColumnReference>();
      this.filters = new List<ColumnReference>();
      Lexer lexer = new Lexer(this.sql, this.Dialect);
      this.tokens = lexer.Tokenize();
      this.position = 0;
      // Only SelectRule is tried at the top level; if it cannot handle the first token, the parse
      // fails with a syntax error at that token.
      SelectRule rule = new SelectRule();
      if (rule.CanHandle(this))
        rule.Handle(this);
      else
        this.ThrowSyntaxError(this.CurrentToken(), Localization4.StringTable.J1xn0ktl0sW(93654));
      // ParseResult is built from this statement, so it sees the lists the rules filled.
      return new ParseResult(this);
    }

    /// <summary>
    /// Never returns: it always throws FormatException with a message that joins string-table text
    /// with the token's position and text, the given message, and the full SQL on a new line.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ThrowSyntaxError(Token token, string message)
    {
      throw new System.FormatException(Localization4.StringTable.J1xn0ktl0sW(93670) + token.Position.ToString() + Localization4.StringTable.J1xn0ktl0sW(93730) + token.Text + Localization4.StringTable.J1xn0ktl0sW(93772) + message + Localization4.StringTable.J1xn0ktl0sW(6184) + System.Environment.NewLine + this.sql);
    }

    /// <summary>
    /// Entry type of the field, group, order and filter lists and of both sides of a JoinClause;
    /// every string starts empty, and each setter except Filter's turns null into empty.
    /// </summary>
    public class ColumnReference
    {
      private string name;
      private string alias;
      private string func;
      private string table;
      private string filter;
      private ColumnKind columnKind;

      public string Name
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
          return this.name;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
          if (value == null)
            value = string.Empty;
          this.name = value;
        }
      }

      public string Alias
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
          return this.alias;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
          if (value == null)
            value = string.Empty;
          this.alias = value;
        }
      }

      public string Func
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
          return this.func;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
          if (value == null)
            value = string.Empty;
          this.func = value;
        }
      }

      public string Table
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
          return this.table;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
          if (value == null)
            value = string.Empty;
          this.table = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ColumnKind GetColumnKind()
      {
        return this.columnKind;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetColumnKind(ColumnKind kind)
      {
        this.columnKind = kind;
      }

      /// <summary>
      /// Unlike the other properties, this setter stores null as given; TableRule fills it with the
      /// text of a filter condition.
      /// </summary>
      public string Filter
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
          return this.filter;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
          this.filter = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString()
      {
        // Joins Table and Name with the same string-table separator that
        // TableRule.ParseQualifiedName expects between table and field.
        return this.Table + Localization4.StringTable.J1xn0ktl0sW(6184) + this.Name;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ColumnReference()
      {
        this.name = string.Empty;
        this.alias = string.Empty;
        this.func = string.Empty;
        this.table = string.Empty;
        this.filter = string.Empty;
      }
    }

    /// <summary>
    /// Entry of the Tables list; both names start empty and a null value is stored as empty.
    /// </summary>
    public class TableReference
    {
      private string name;
      private string alias;

      public string Name
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
          return this.name;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
          if (value == null)
            value = string.Empty;
          this.name = value;
        }
      }

      public string Alias
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
          return this.alias;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
          if (value == null)
            value = string.Empty;
          this.alias = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public TableReference()
      {
        this.name = string.Empty;
        this.alias = string.Empty;
      }
    }

    /// <summary>
    /// One condition between two columns; Left and Right stay null and the enum fields keep their
    /// default values until set, and TableRule sets the direction to Ascending on every join it
    /// builds.
    /// </summary>
    public class JoinClause
    {
      private ClauseEnums.ConditionKind conditionKind;
      private ClauseEnums.SortDirection direction;
      private ColumnReference left;
      private ColumnReference right;
      private string table;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ClauseEnums.ConditionKind GetConditionKind()
      {
        return this.conditionKind;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetConditionKind(ClauseEnums.ConditionKind kind)
      {
        this.conditionKind = kind;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ClauseEnums.SortDirection GetDirection()
      {
        return this.direction;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetDirection(ClauseEnums.SortDirection direction)
      {
        this.direction = direction;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ColumnReference GetLeft()
      {
        return this.left;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetLeft(ColumnReference column)
      {
        this.left = column;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ColumnReference GetRight()
      {
        return this.right;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetRight(ColumnReference column)
      {
        this.right = column;
      }

      public string Table
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
          return this.table;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
          if (value == null)
            value = string.Empty;
          this.table = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public JoinClause()
      {
        this.table = string.Empty;
      }
    }
  }
}
