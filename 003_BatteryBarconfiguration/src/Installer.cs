/*
 * Installs and uninstalls the battery indicator. Install records product info and the config path
 * in the registry, writes the config, adds the autorun shortcut, starts the background agent and
 * then marks the install as successful. Unistall closes the running bar, removes the shortcut and
 * marks the uninstall.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using MivaTroEnviromentConfig;
using EnvironmentConfig.DataValue;
using BatteryBar_configuration.Properties;

namespace BatteryBar_configuration
{
	class Installer
	{

		public void Install()
		{
			ProductInfo installerInfo = new ProductInfo();
			
			installerInfo.Title = Resources.BatteryIndicatorTitle;
			
			installerInfo.IconFilePath = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName.ToString();
			
			installerInfo.Version = new Version(Resources.Version);
			installerInfo.BuildDate = ProductInfo.PasreBuildDate(Resources.VersionDate);
			installerInfo.InstallDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName.ToString());
			

			MivaTroSuiteRegistryConfigInfo.WriteRegistryInfo(installerInfo, BatteryIndicatorRegistryInfo.RegistryKeyPath);
			
			Microsoft.Win32.RegistryKey keyConfig = MivaTroSuiteRegistryConfigInfo.OpenSubKey(BatteryIndicatorRegistryInfo.RegistryKeyPath);
			// ConfigPath has to be set before the configuration object is built, because both its
			// constructor and WriteConfig find the file through this value.
			keyConfig.SetValue("ConfigPath", Path.Combine(installerInfo.InstallDir, BatteryBarConfiguration.configFileName));
			string agentPath = keyConfig.GetValue(EnvironmentConfig.ProductRegistryInfoFactory.ApplicationPathValueKey) as string;
			keyConfig.Close();
			
			// On a fresh install the constructor's read finds no file and writes the defaults, and
			// WriteConfig then writes them again.
			BatteryBarConfiguration conf = new BatteryBarConfiguration();
			
			conf.WriteConfig();
			BatteryBarConfiguration.PutBatteryBarAppInAutorun();

			//自動起動を設定してからバックグラウンドエージェントを起動する
			Process.Start(agentPath, string.Empty);
			
			MivaTroSuiteRegistryConfigInfo.SetSuccessInstallState(BatteryIndicatorRegistryInfo.RegistryKeyPath);
		}

		public void Unistall()
		{
			BatteryBarConfiguration.StopBatteryBarApp();
			
			BatteryBarConfiguration.RemoveBatteryBarAppFromAutorun();
			
			MivaTroSuiteRegistryConfigInfo.SetSuccessUnInstallState(BatteryIndicatorRegistryInfo.RegistryKeyPath);
		}
	}
}
