namespace FastReport.Utils
{
    /// <summary>
    /// Reads the locale strings of one section.
    /// </summary>
    public class MyRes
    {
        private string category;

        /// <summary>
        /// Gets a string of the section; an empty id returns the section's own string.
        /// </summary>
        public string Get(string id)
        {
            if (id == "")
                return Res.Get(category);
            return Res.Get(category + "," + id);
        }

        /// <summary>
        /// Initializes a reader of the given section ("Forms,Designer" style).
        /// </summary>
        public MyRes(string category)
        {
            this.category = category;
        }
    }
}
