using System;
using System.Globalization;
using Microsoft.Win32;
using EnvironmentConfig;
using EnvironmentConfig.DataValue;

namespace MivaTroEnviromentConfig
{
    /// <summary>
    /// The suite's keys in the current user's registry: one sub-key of RootKey for each component,
    /// holding what its installer wrote of it.
    /// </summary>
    public class MivaTroSuiteRegistryConfigInfo
    {
        /// <summary>
        /// Ends with a separator, so a component's sub-key is appended to it as is.
        /// </summary>
        public static readonly string RootKey = "Software\\JalnoVex\\MivaTro\\";

        private static readonly string TitleValueKey = "Title";
        private static readonly string VersionValueKey = "Version";
        private static readonly string BuildDateValueKey = "BuildDate";
        private static readonly string InstallDirValueKey = "InstallDir";
        private static readonly string IconFilePathValueKey = "IconPath";
        private static readonly string InstalledValueKey = "Installed";
        private static readonly string BuildDateFormat = "yyyy.MM.dd";

        /// <summary>
        /// Writes the product's info under RootKey + subKey; values the info leaves empty are kept
        /// as they were.
        /// </summary>
        public static void WriteRegistryInfo(ProductInfo productInfo, string subKey)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(RootKey + subKey);
            try
            {
                SetValue(key, TitleValueKey, productInfo.Title);
                SetValue(key, VersionValueKey, productInfo.Version != null ? productInfo.Version.ToString() : null);
                if (productInfo.BuildDate != DateTime.MinValue)
                {
                    key.SetValue(BuildDateValueKey, productInfo.BuildDate.ToString(BuildDateFormat, CultureInfo.InvariantCulture));
                }
                SetValue(key, InstallDirValueKey, productInfo.InstallDir);
                SetValue(key, IconFilePathValueKey, productInfo.IconFilePath);
                SetValue(key, ProductRegistryInfoFactory.ApplicationPathValueKey, productInfo.ApplicationPath);
            }
            finally
            {
                key.Close();
            }
        }

        private static void SetValue(RegistryKey key, string name, string value)
        {
            if (value != null)
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// Opens RootKey + subKey for writing; null when the component's key does not exist.
        /// </summary>
        public static RegistryKey OpenSubKey(string subKey)
        {
            return Registry.CurrentUser.OpenSubKey(RootKey + subKey, true);
        }

        public static void SetSuccessInstallState(string subKey)
        {
            SetInstalled(subKey, 1);
        }

        public static void SetSuccessUnInstallState(string subKey)
        {
            SetInstalled(subKey, 0);
        }

        private static void SetInstalled(string subKey, int installed)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(RootKey + subKey);
            key.SetValue(InstalledValueKey, installed, RegistryValueKind.DWord);
            key.Close();
        }

        /// <summary>
        /// Reads back what WriteRegistryInfo wrote for the component. A component that was never
        /// written gives empty info; the language is the suite's current one.
        /// </summary>
        public static ProductInfo CreateComponentProductInfo(string subKey)
        {
            ProductInfo productInfo = new ProductInfo();
            productInfo.langInfo = new ProductLangInfo(MivaTroSuiteEnviroments.CurrentLanguage());

            RegistryKey key = Registry.CurrentUser.OpenSubKey(RootKey + subKey);
            if (key == null)
            {
                return productInfo;
            }
            try
            {
                productInfo.Title = key.GetValue(TitleValueKey) as string;
                string version = key.GetValue(VersionValueKey) as string;
                if (!string.IsNullOrEmpty(version))
                {
                    productInfo.Version = new Version(version);
                }
                string buildDate = key.GetValue(BuildDateValueKey) as string;
                if (!string.IsNullOrEmpty(buildDate))
                {
                    productInfo.BuildDate = ProductInfo.PasreBuildDate(buildDate);
                }
                productInfo.InstallDir = key.GetValue(InstallDirValueKey) as string;
                productInfo.IconFilePath = key.GetValue(IconFilePathValueKey) as string;
                productInfo.ApplicationPath = key.GetValue(ProductRegistryInfoFactory.ApplicationPathValueKey) as string;
            }
            finally
            {
                key.Close();
            }
            return productInfo;
        }
    }
}
