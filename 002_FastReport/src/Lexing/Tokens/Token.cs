/*
 * Holds one lexed piece of text with its kind and start offset. Tokens compare equal by kind and
 * lowercased text, ignoring position and original capitalisation.
 */
using System;
using System.Collections.Generic;

namespace Lexing.Tokens
{
    internal class Token
    {
        /// <summary>
        /// Cache of the lowercased text, filled on first use.
        /// </summary>
        string normalizedText;

        public int Position { get; }

        public string Text { get; }

        public TokenKind.TokenKind Type { get; }

        public Token(TokenKind.TokenKind type, string text, int position)
        {
            this.Type = type;
            this.Text = text;
            this.Position = position;
        }

        public override bool Equals(object obj)
        {
            Token other = obj as Token;
            if (other == null || this.NormalizedText() != other.NormalizedText() || this.Type != other.Type)
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Hashes the same two values Equals compares, so equal tokens get equal hashes.
            return ((unchecked(-969693818 * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.NormalizedText())) * -1521134295 + this.Type.GetHashCode());
        }

        public string NormalizedText()
        {
            // Lowercased with the current culture the first time it is needed, then reused.
            if (this.normalizedText == null)
            {
                this.normalizedText = this.Text.ToLower();
            }
            return this.normalizedText;
        }
    }
}
