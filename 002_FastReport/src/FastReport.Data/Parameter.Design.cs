namespace FastReport.Data
{
    partial class Parameter
    {
        /// <summary>
        /// Gets the name with the names of the parent parameters, dot-separated.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string FullName
        {
            get { return Parent is Parameter ? (Parent as Parameter).FullName + "." + Name : Name; }
        }

        /// <summary>
        /// Gets the collection the parameter is in.
        /// </summary>
        public ParameterCollection GetParentCollection()
        {
            if (Parent is Parameter)
                return (Parent as Parameter).Parameters;
            if (Parent is Dictionary)
                return (Parent as Dictionary).Parameters;
            return null;
        }
    }
}
