/*
 * Parses a select-style statement by reading fields into statement.Fields until the keyword in
 * entry 47866, then requiring a FromRule clause. After that it sends the remaining tokens to
 * WhereRule, OrderRule or TableRule until end of input. Each field is either a function applied to
 * one qualified column or a qualified column alone, with an optional alias. The current token
 * lives in the statement, where Advance moves it and CurrentToken reads it, and this is how
 * control passes from this loop to the other rules.
 */
using System;
using Lexing.Tokens;
using Parsing.Core;
using Parsing.Model;

namespace Parsing.Rules
{
	class SelectRule : RuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool CanHandle(SqlStatement statement)
		{
			// Compares normalized text only; the token type is not checked here.
			return statement.CurrentToken().NormalizedText() == Localization4.StringTable.Get(93654);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Handle(SqlStatement statement)
		{
			// Steps past the keyword matched by CanHandle.
			Token token = statement.Advance();
			while (token.Type != TokenKind.TokenKind.EndOfInput)
			{
				// The only keyword allowed in the field list is entry 47866, which ends the list;
				// any other keyword reports that entry as expected.
				if (token.Type == TokenKind.TokenKind.Keyword)
				{
					if (token.NormalizedText() == Localization4.StringTable.Get(47866))
						break;
					statement.ThrowSyntaxError(token, Localization4.StringTable.Get(47866));
				}

				string func = null;
				string tableName = null;
				string fieldName = null;
				string aliasName = null;

				if (token.Type != TokenKind.TokenKind.Identifier)
					statement.ThrowSyntaxError(token, Localization4.StringTable.Get(2154));
			
				func = token.Text;

				token = statement.Advance();
				// Entry 6414 after the first identifier selects the function form: the identifier
				// is the function name, and the argument must be identifier, entry 6184 symbol,
				// identifier, then entry 6420.
				if (token.Type == TokenKind.TokenKind.Symbol && token.Text == Localization4.StringTable.Get(6414))
				{
					token = statement.Advance();
					if (token.Type != TokenKind.TokenKind.Identifier)
						statement.ThrowSyntaxError(token, Localization4.StringTable.Get(2154));
					tableName = token.Text;

					token = statement.Advance();
					if (token.Type != TokenKind.TokenKind.Symbol || token.Text != Localization4.StringTable.Get(6184))
						statement.ThrowSyntaxError(token, Localization4.StringTable.Get(6184));

					token = statement.Advance();
					if (token.Type != TokenKind.TokenKind.Identifier)
						statement.ThrowSyntaxError(token, Localization4.StringTable.Get(2154));
					fieldName = token.Text;

					token = statement.Advance();
					if (token.Type != TokenKind.TokenKind.Symbol || token.Text != Localization4.StringTable.Get(6420))
						statement.ThrowSyntaxError(token, Localization4.StringTable.Get(6420));
				}
				else if (token.Type == TokenKind.TokenKind.Symbol && token.Text == Localization4.StringTable.Get(6184))
				{
					// Entry 6184 after the first identifier means a qualified column, so the first
					// identifier becomes the table and Func stays null.
					tableName = func;
					func = null;

					token = statement.Advance();
					if (token.Type != TokenKind.TokenKind.Identifier)
						statement.ThrowSyntaxError(token, Localization4.StringTable.Get(2154));
					fieldName = token.Text;
				}
				else
					statement.ThrowSyntaxError(token, Localization4.StringTable.Get(93800));

				// Moves past the column name or closing symbol; an alias is recognised only when a
				// Keyword's raw Text equals entry 93816.
				token = statement.Advance();
				if (token.Type == TokenKind.TokenKind.Keyword && token.Text == Localization4.StringTable.Get(93816))
				{
					token = statement.Advance();
					if (token.Type != TokenKind.TokenKind.Identifier)
						statement.ThrowSyntaxError(token, Localization4.StringTable.Get(2154));
					aliasName = token.Text;
					token = statement.Advance();
				}

				SqlStatement.ColumnReference fld = new SqlStatement.ColumnReference();
				fld.Alias = aliasName;
				fld.Name = fieldName;
				fld.Func = func;
				fld.Table = tableName;

				statement.Fields.Add(fld);

				// A separator symbol (entry 4464) is consumed if present; if there is none, the
				// next pass starts on whatever token follows.
				if (token.Type == TokenKind.TokenKind.Symbol && token.Text == Localization4.StringTable.Get(4464))
					token = statement.Advance();
			}

			// If end of input comes right after the fields, parsing ends with no from clause;
			// otherwise the field loop stopped on the entry 47866 keyword.
			if (statement.CurrentToken().Type != TokenKind.TokenKind.EndOfInput)
			{
				FromRule fromRule = new FromRule();

				// FromRule.CanHandle compares raw Text rather than normalized text, so the keyword
				// must match in that form as well.
				if (fromRule.CanHandle(statement))
					fromRule.Handle(statement);
				else
					statement.ThrowSyntaxError(statement.CurrentToken(), Localization4.StringTable.Get(47866));

				WhereRule whereRule = new WhereRule();
				OrderRule orderRule = new OrderRule();
				TableRule tableRule = new TableRule();

				// Each remaining clause is offered to the where, order and table rules in that
				// order; the first whose CanHandle matches handles it, and a token that none
				// accept reports entry 93824.
				while (statement.CurrentToken().Type != TokenKind.TokenKind.EndOfInput)
				{
					if (whereRule.CanHandle(statement))
						whereRule.Handle(statement);
					else if (orderRule.CanHandle(statement))
						orderRule.Handle(statement);
					else if (tableRule.CanHandle(statement))
						tableRule.Handle(statement);
					else
						statement.ThrowSyntaxError(statement.CurrentToken(), Localization4.StringTable.Get(93824));
				}

			}
		}
	}
}
