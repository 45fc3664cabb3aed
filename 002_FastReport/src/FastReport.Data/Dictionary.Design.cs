namespace FastReport.Data
{
    partial class Dictionary
    {
        private CubeSourceCollection cubeSources;

        /// <summary>
        /// Gets the cube sources.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public CubeSourceCollection CubeSources
        {
            get
            {
                if (cubeSources == null)
                    cubeSources = new CubeSourceCollection(this);
                return cubeSources;
            }
        }

        /// <summary>
        /// Registers again the data that the application registered from code; this program registers none.
        /// </summary>
        public void ReRegisterData()
        {
        }
    }
}
