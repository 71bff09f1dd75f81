/*
 * Dispatches on the command line. A single "install" or "uninstall" argument runs the matching
 * Installer step and exits. With no arguments, the suite license is loaded and MainForm is shown
 * only if that succeeds, and any exception is shown in a dialog. Other argument lists do nothing.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using MivaTroEnviromentConfig;
using System.Resources;
using BatteryBar_configuration.Properties;

namespace BatteryBar_configuration
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[MTAThread]
		static void Main(string[] args)
		{
			if(args.Length == 1  && args[0] == "install")
			{
				Installer installer = new Installer();
				installer.Install();
				return;
			}
			else if(args.Length == 1 && args[0] == "uninstall")
			{
				Installer installer = new Installer();
				installer.Unistall();
				return;
			}
			
			if(args.Length == 0){
				try {
					// ライセンス認証
					EnvironmentConfig.License.SuiteLicenseProvider lp = new EnvironmentConfig.License.SuiteLicenseProvider();
					bool flag = lp.Load();
					if(flag){
						Application.Run(new MainForm());
					}
				}catch(Exception ex){
					MivaTroEnviromentConfig.DialogHelper.ShowDialogException(ex, "BatteryIndicator");
				}
			}
		}
		
	}
}
