/*
 * Splits a text into a list of tokens by scanning it left to right with one shared cursor.
 * Tokenize resets the cursor and then, at each non-whitespace spot, tries four readers in a fixed
 * order: the keyword list, the function list, a quoted or bare run of characters, and a single
 * delimiter character. Each reader that succeeds moves the cursor past what it consumed and
 * returns a token tagged with its start offset. Whitespace between tokens is skipped and never
 * becomes a token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lexing.Tokens;
using Localization4;

namespace Lexing
{
    internal class Lexer
    {
        string text;

        /// <summary>
        /// Index of the next unread character. All readers share it, and Tokenize resets it.
        /// </summary>
        int position;

        /// <summary>
        /// Only the first two characters are used: index 0 opens a quoted run and index 1 closes
        /// it. It must be non-empty whenever ReadDelimited runs, and must have a second character
        /// once an opening quote is met.
        /// </summary>
        string quotes;

        /// <summary>
        /// Matched before functions. A match yields an Operator token that keeps the input's own
        /// spelling.
        /// </summary>
        string[] keywords;

        /// <summary>
        /// A match yields a Keyword token whose text is the list entry, not the input slice.
        /// </summary>
        string[] functions;

        public Lexer(string text, string quotes)
        {
            this.text = text;
            this.quotes = quotes;
            // Some string table ids appear in both lists. Keywords are tried first, so such an
            // entry becomes an Operator token whenever the keyword boundary test accepts it.
            this.keywords = new string[] {
                StringTable.Get(11608),
                StringTable.Get(2172),
                StringTable.Get(7108),
                StringTable.Get(63192),
                StringTable.Get(35020),
                StringTable.Get(93562),
                StringTable.Get(47970),
                StringTable.Get(47928),
                StringTable.Get(93570),
                StringTable.Get(93578),
                StringTable.Get(94010),
                StringTable.Get(5432),
                StringTable.Get(5478),
                StringTable.Get(6636),
                StringTable.Get(94018),
                StringTable.Get(94028),
                StringTable.Get(93586),
                StringTable.Get(94036),
                StringTable.Get(5590),
                StringTable.Get(11358),
                StringTable.Get(93644)
            };
            this.functions = new string[] {
                StringTable.Get(93644),
                StringTable.Get(93816),
                StringTable.Get(93478),
                StringTable.Get(94050),
                StringTable.Get(94068),
                StringTable.Get(94080),
                StringTable.Get(93488),
                StringTable.Get(94112),
                StringTable.Get(34506),
                StringTable.Get(47866),
                StringTable.Get(93438),
                StringTable.Get(94124),
                StringTable.Get(6636),
                StringTable.Get(94140),
                StringTable.Get(94028),
                StringTable.Get(94156),
                StringTable.Get(94170),
                StringTable.Get(93586),
                StringTable.Get(94186),
                StringTable.Get(93598),
                StringTable.Get(39032),
                StringTable.Get(11358),
                StringTable.Get(93458),
                StringTable.Get(93654),
                StringTable.Get(94212),
                StringTable.Get(94224),
                StringTable.Get(94238),
                StringTable.Get(94260),
                StringTable.Get(94274),
                StringTable.Get(93526),
                StringTable.Get(94286),
                StringTable.Get(94298),
                StringTable.Get(94310),
                StringTable.Get(94332),
                StringTable.Get(93882),
                StringTable.Get(94356),
                StringTable.Get(94378),
                StringTable.Get(93976),
                StringTable.Get(93940),
                StringTable.Get(93906)
            };
        }

        public List<Token> Tokenize()
        {
            List<Token> tokens = new List<Token>();
            // Resetting the cursor lets the same instance tokenize its text again.
            this.position = 0;
            this.SkipWhitespace();
            while (this.position < this.text.Length)
            {
                // The order decides ambiguous input: a list entry wins over a bare run that starts
                // with the same letters.
                Token token = this.ReadKeyword();
                if (token == null)
                {
                    token = this.ReadFunction();
                }
                if (token == null)
                {
                    token = this.ReadDelimited();
                }
                if (token == null)
                {
                    token = this.ReadDelimiter();
                }
                if (token == null)
                {
                    // Reached only when no reader produced a token. The message carries the cursor
                    // position, the character there and the full text.
                    throw new FormatException(string.Concat(new string[] { StringTable.Get(93670), this.position.ToString(), StringTable.Get(94402), this.text[this.position].ToString(), Environment.NewLine, this.text }));
                }
                // Skipping whitespace after each token lets the loop condition see the next real
                // character or the end.
                this.SkipWhitespace();
                tokens.Add(token);
            }
            return tokens;
        }

        /// <summary>
        /// Consumes exactly one character from the delimiter set and returns it as a Symbol token
        /// at its own position.
        /// </summary>
        private Token ReadDelimiter()
        {
            if (this.position >= this.text.Length || !this.IsDelimiter(this.text[this.position]))
            {
                return null;
            }
            this.position++;
            return new Token(TokenKind.TokenKind.Symbol, this.text[this.position - 1].ToString(), this.position - 1);
        }

        private Token ReadKeyword()
        {
            for (int i = 0; i < this.keywords.Length; i++)
            {
                // Entries longer than the remaining text are skipped, which also keeps the inner
                // loop in bounds.
                if (this.position + this.keywords[i].Length > this.text.Length)
                {
                    continue;
                }
                bool matches = true;
                for (int j = 0; j < this.keywords[i].Length; j++)
                {
                    // Only the input character is lowercased, so matching ignores the input's case
                    // while the entry is compared as stored.
                    if (char.ToLower(this.text[this.position + j]) != this.keywords[i][j])
                    {
                        matches = false;
                        break;
                    }
                }
                if (!matches)
                {
                    continue;
                }
                // The match counts if it reaches the end of the text, or is followed by whitespace
                // or a delimiter, or its own last character is a delimiter. For example, a
                // 3-character entry at position 5 in an 8-character text reaches the end and is
                // accepted. The same entry followed by a letter is rejected unless its last
                // character is a delimiter.
                if (this.position + this.keywords[i].Length >= this.text.Length || char.IsWhiteSpace(this.text[this.position + this.keywords[i].Length]) || this.IsDelimiter(this.text[this.position + this.keywords[i].Length]) || this.IsDelimiter(this.text[this.position + this.keywords[i].Length - 1]) && !this.IsDelimiter(this.text[this.position + this.keywords[i].Length]))
                {
                    Token token = new Token(TokenKind.TokenKind.Operator, this.text.Substring(this.position, this.keywords[i].Length), this.position);
                    this.position = this.position + this.keywords[i].Length;
                    return token;
                }
            }
            return null;
        }

        private bool IsDelimiter(char c)
        {
            // Tests membership in a fixed character set taken from the string table.
            return StringTable.Get(94452).IndexOf(c) != -1;
        }

        public Token ReadDelimited()
        {
            StringBuilder stringBuilder = new StringBuilder();
            int start = this.position;
            // A run that starts with the opening quote is read up to the closing quote and keeps
            // any whitespace and delimiters inside it. The quotes themselves are left out of the
            // text, and an unclosed run takes the rest of the input.
            if (this.position < this.text.Length && this.text[this.position] == this.quotes[0])
            {
                this.position++;
                while (this.position < this.text.Length)
                {
                    if (this.text[this.position] == this.quotes[1])
                    {
                        // Steps past the closing quote so the next token does not start on it.
                        this.position++;
                        break;
                    }
                    else
                    {
                        stringBuilder.Append(this.text[this.position]);
                        this.position++;
                    }
                }
            }
            else
            {
                // A bare run stops at the first whitespace or delimiter, which is left for the
                // next reader.
                while (this.position < this.text.Length)
                {
                    if (char.IsWhiteSpace(this.text[this.position]) || this.IsDelimiter(this.text[this.position]))
                    {
                        break;
                    }
                    stringBuilder.Append(this.text[this.position]);
                    this.position++;
                }
            }
            if (stringBuilder.Length <= 0)
            {
                return null;
            }
            // The recorded position is where the run began, including the opening quote if there
            // was one.
            return new Token(TokenKind.TokenKind.Identifier, stringBuilder.ToString(), start);
        }

        private Token ReadFunction()
        {
            for (int i = 0; i < this.functions.Length; i++)
            {
                if (this.position + this.functions[i].Length > this.text.Length)
                {
                    continue;
                }
                bool matches = true;
                for (int j = 0; j < this.functions[i].Length; j++)
                {
                    if (char.ToLower(this.text[this.position + j]) != this.functions[i][j])
                    {
                        matches = false;
                        break;
                    }
                }
                if (!matches)
                {
                    continue;
                }
                // Unlike ReadKeyword, a match is accepted only at the end of the text or before
                // whitespace or a delimiter. A function entry followed directly by a letter is
                // therefore left for the bare-run reader.
                if (this.position + this.functions[i].Length >= this.text.Length || char.IsWhiteSpace(this.text[this.position + this.functions[i].Length]) || this.IsDelimiter(this.text[this.position + this.functions[i].Length]))
                {
                    // Storing the entry makes the token text independent of the input's
                    // capitalisation.
                    Token token = new Token(TokenKind.TokenKind.Keyword, this.functions[i], this.position);
                    this.position = this.position + this.functions[i].Length;
                    return token;
                }
            }
            return null;
        }

        private void SkipWhitespace()
        {
            // Stops at the end of the text, so position never passes text.Length.
            while (this.position < this.text.Length && char.IsWhiteSpace(this.text[this.position]))
            {
                this.position++;
            }
        }
    }
}
