/*
 * Builds product information from the running assembly and string resources, then writes it to the
 * registry under a suite component key; its own comment says this runs from the setup program
 * after install.
 */
using System;
using EnvironmentConfig;
using SpeedDial.Model.Setting;
using MivaTroEnviromentConfig;

namespace SpeedDial.Shell
{
    public class Initializer
    {
        public static void InitilalizeAfterInstall()
        {
            // セットアッププログラムで実行されるLIB

            // レジストリ作成
            EnvironmentConfig.DataValue.ProductInfo productInfo = new EnvironmentConfig.DataValue.ProductInfo();
            productInfo.Title = SpeedDial.Properties.Resources.ProductTitle;
            // The full file path of the assembly's first module becomes the application path; the
            // icon path and install directory are then taken from it.
            productInfo.ApplicationPath = System.Reflection.Assembly.GetExecutingAssembly()
                                                                    .GetModules()[0].FullyQualifiedName.ToString();
            productInfo.IconFilePath = productInfo.ApplicationPath;
            productInfo.Version = new Version(SpeedDial.Properties.Resources.VersionName);
            productInfo.BuildDate = EnvironmentConfig.DataValue.ProductInfo.PasreBuildDate(SpeedDial.Properties.Resources.VersionDate);
            productInfo.InstallDir = System.IO.Path.GetDirectoryName(productInfo.ApplicationPath);
            MivaTroSuiteRegistryConfigInfo.WriteRegistryInfo(productInfo,
                                                           MivaTroRegistryInfo.ComponentSubSuiteKey);

        }
    }
}
