using System;

namespace SpeedDial.Shell {
    public class Initializer {
        public static void InitilalizeAfterInstall() {
            EnvironmentConfig.DataValue.ProductInfo productInfo = new EnvironmentConfig.DataValue.ProductInfo();
            productInfo.Title = Properties.Resources.ProductTitle;
            // Path of the executing assembly's first module. It also serves as the icon path and
            // gives InstallDir.
            productInfo.ApplicationPath = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName.ToString();
            productInfo.IconFilePath = productInfo.ApplicationPath;
            // Throws if the resource string is not a valid version string.
            productInfo.Version = new Version(Properties.Resources.VersionName);
            productInfo.BuildDate = EnvironmentConfig.DataValue.ProductInfo.PasreBuildDate(Properties.Resources.VersionDate);
            productInfo.InstallDir = System.IO.Path.GetDirectoryName(productInfo.ApplicationPath);
            // Written only after every field above is filled.
            MivaTroEnviromentConfig.MivaTroSuiteRegistryConfigInfo.WriteRegistryInfo(productInfo, MivaTroEnviromentConfig.MivaTroRegistryInfo.ComponentSubSuiteKey);
        }
    }
}
