namespace NumberConversion
{
    /// <summary>
    /// The forms of a word that follows a number: its gender and its one/few/many forms.
    /// </summary>
    internal class DeclensionForms
    {
        public bool Male;
        public string One;
        public string Few;
        public string Many;

        /// <summary>
        /// The same word is used for all three forms, with male gender.
        /// </summary>
        public DeclensionForms(string word)
            : this(true, word, word, word)
        {
        }

        /// <summary>
        /// The many form also serves as the few form, with male gender.
        /// </summary>
        public DeclensionForms(string one, string many)
            : this(true, one, many, many)
        {
        }

        public DeclensionForms(bool male, string one, string few, string many)
        {
            Male = male;
            One = one;
            Few = few;
            Many = many;
        }
    }
}
