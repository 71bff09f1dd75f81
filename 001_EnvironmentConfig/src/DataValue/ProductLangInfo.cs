namespace EnvironmentConfig.DataValue
{
    /// <summary>
    /// One language of the suite, by its name ("English", "Russian"): the one a product shows, or
    /// one of those offered in the About language list.
    /// </summary>
    public class ProductLangInfo
    {
        private readonly string currentLang;

        public ProductLangInfo(string currentLang)
        {
            this.currentLang = currentLang;
        }

        public string CurrentLang
        {
            get { return currentLang; }
        }

        public override string ToString()
        {
            return currentLang;
        }
    }
}
