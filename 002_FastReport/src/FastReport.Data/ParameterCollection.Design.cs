namespace FastReport.Data
{
    partial class ParameterCollection
    {
        /// <summary>
        /// Returns the given name, with a number added if the collection already has a parameter of that name.
        /// </summary>
        public string CreateUniqueName(string name)
        {
            string result = name;
            for (int i = 1; FindByName(result) != null; i++)
                result = name + i.ToString();
            return result;
        }
    }
}
