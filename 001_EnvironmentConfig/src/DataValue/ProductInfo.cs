using System;
using System.Globalization;

namespace EnvironmentConfig.DataValue
{
    /// <summary>
    /// What the suite knows of a product (the suite itself or one of its components): title,
    /// version, build date, paths, web link and the language it shows.
    /// </summary>
    public class ProductInfo
    {
        private static readonly string[] buildDateFormats = { "yyyy.MM.dd", "yyyy-MM-dd" };

        public string Title { get; set; }

        public string ApplicationPath { get; set; }

        public string IconFilePath { get; set; }

        public string InstallDir { get; set; }

        public Version Version { get; set; }

        public DateTime BuildDate { get; set; }

        /// <summary>
        /// The product's site without a scheme ("www.site.example"); the dialogs add "http://".
        /// </summary>
        public string WebLink { get; set; }

        public ProductLangInfo langInfo { get; set; }

        /// <summary>
        /// Reads a build date written as "yyyy.MM.dd" (the form the dialogs show) or "yyyy-MM-dd".
        /// </summary>
        public static DateTime PasreBuildDate(string buildDate)
        {
            return DateTime.ParseExact(buildDate.Trim(), buildDateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>
        /// The version and build date as the dialogs show them, e.g. "v 3.0 (2008.02.04)".
        /// </summary>
        public string ComponentVersionDateToStr()
        {
            string text = Version != null ? "v " + Version.Major + "." + Version.Minor : "";
            if (BuildDate != DateTime.MinValue)
            {
                text += " (" + BuildDate.ToString("yyyy.MM.dd", CultureInfo.InvariantCulture) + ")";
            }
            return text.Trim();
        }
    }
}
