using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using EnvironmentConfig.DataValue;
using l10n;

namespace MivaTroEnviromentConfig
{
    /// <summary>
    /// The suite as a whole: its info, its current language and the languages and skins it ships.
    /// The suite's folder (its InstallDir) is the folder of this library, which lies beside each of
    /// its programs; it holds the skins (Skins\) and the translations (Languages\).
    /// </summary>
    public class MivaTroSuiteEnviroments
    {
        private static readonly string DefaultSkinName = "Touch Default";

        private static readonly string LanguageValueKey = "Language";
        private static readonly string SkinsFolderName = "Skins";

        private static string SuiteDirectory()
        {
            return Path.GetDirectoryName(typeof(MivaTroSuiteEnviroments).Assembly.Location);
        }

        /// <summary>
        /// The suite's info with its current language. It never throws: error reports build it.
        /// </summary>
        public static ProductInfo CreateSuiteInfo()
        {
            ProductInfo suiteInfo = new ProductInfo();
            suiteInfo.Title = "MivaTro Suite";
            suiteInfo.Version = new Version(3, 0);
            suiteInfo.BuildDate = new DateTime(2008, 2, 4);
            suiteInfo.WebLink = "www.product-site.example";
            suiteInfo.InstallDir = SuiteDirectory();
            Assembly program = Assembly.GetEntryAssembly();
            if (program != null)
            {
                suiteInfo.ApplicationPath = program.Location;
                suiteInfo.IconFilePath = program.Location;
            }
            suiteInfo.langInfo = new ProductLangInfo(CurrentLanguage());
            return suiteInfo;
        }

        /// <summary>
        /// The language stored for the suite; English when none is stored or it cannot be read.
        /// </summary>
        public static string CurrentLanguage()
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(MivaTroSuiteRegistryConfigInfo.RootKey);
                if (key != null)
                {
                    string lang = key.GetValue(LanguageValueKey) as string;
                    key.Close();
                    if (!string.IsNullOrEmpty(lang))
                    {
                        return lang;
                    }
                }
            }
            catch (Exception)
            {
            }
            return Localization.DefaultLanguage;
        }

        /// <summary>
        /// Stores the language that every program of the suite shows from now on.
        /// </summary>
        public static void UpdateCurrentLanguage(string lang)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(MivaTroSuiteRegistryConfigInfo.RootKey);
            key.SetValue(LanguageValueKey, lang);
            key.Close();
        }

        /// <summary>
        /// The built-in English, then each language whose texts the suite ships.
        /// </summary>
        public static ProductLangInfo[] GetProductLangInfoList()
        {
            return Localization.GetLanguages(CreateSuiteInfo());
        }

        /// <summary>
        /// One entry for each folder in the suite's Skins folder.
        /// </summary>
        public static SkinInfo[] GenSkinsInfo()
        {
            List<SkinInfo> skins = new List<SkinInfo>();
            string dir = Path.Combine(SuiteDirectory(), SkinsFolderName);
            if (Directory.Exists(dir))
            {
                string[] skinDirs = Directory.GetDirectories(dir);
                Array.Sort(skinDirs, StringComparer.OrdinalIgnoreCase);
                foreach (string skinDir in skinDirs)
                {
                    skins.Add(new SkinInfo(Path.GetFileName(skinDir), skinDir));
                }
            }
            return skins.ToArray();
        }

        public static string GenDefaultSkinFullPath()
        {
            return Path.Combine(Path.Combine(SuiteDirectory(), SkinsFolderName), DefaultSkinName);
        }
    }
}
