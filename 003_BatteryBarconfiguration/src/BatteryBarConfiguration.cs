/*
 * Finds the battery bar app and its config file through paths stored under one current-user
 * registry key, and manages the app from outside: it puts a startup-folder shortcut in place for
 * autorun, starts the app, closes its window and probes a named event to see whether it runs.
 * Instances hold the bar's colour settings. The constructor sets defaults and then calls
 * ReadConfig to override them from the config file, and WriteConfig saves them back in the same
 * key:value line format.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PInvokeLibrary;

namespace BatteryBar_configuration
{
	public class BatteryBarConfiguration
	{
		public static string regPathBatteryBarAppPath = MivaTroEnviromentConfig.BatteryIndicatorRegistryInfo.RegistryAbsoluteKey;
		public static string regKeyBatteryBarAppPath = "AppPath";

		public static string regPathBatteryBarConfigPath = MivaTroEnviromentConfig.BatteryIndicatorRegistryInfo.RegistryAbsoluteKey;
		public static string regKeyBatteryBarConfigPath = "ConfigPath";

		public static string linkFilename = "BatteryBar.lnk";

		public static string configFileName = "BatteryIndicator.config";


		private static string _startUpFolder = "";

		/// <summary>
		/// Caches the startup folder on first read; an empty result is looked up again on the next
		/// read.
		/// </summary>
		public static string StartUpFolder{
			get{
				if(_startUpFolder == ""){
					_startUpFolder = Folders.StartUpFolder();
				}
				return _startUpFolder;
			}
		}

		#region 基本的処理

		/// <summary>
		/// Reads one line byte by byte, each byte taken as one char, up to '\n' or end of stream,
		/// then cuts at the first '\r' so CRLF lines come back without it. eof is set only when the
		/// stream ended, so the final line comes back with eof true, even when it is empty.
		/// </summary>
		private string FileReadString(FileStream fs, out bool eof)
		{
			string resultstring = string.Empty;

			int i;
			for( i = fs.ReadByte() ; i != -1 ; i = fs.ReadByte()){
				if(i == '\n'){
					break;
				}
				resultstring = resultstring + (char)i;
			}
			eof = false;
			if(i == -1){
				eof = true;
			}
			int cr = resultstring.IndexOf('\r');
			if(cr != -1){
				resultstring = resultstring.Substring(0 , cr);
			}
			return resultstring;
		}


		public static string GetBatteryBarConfigPath()
		{
			RegistryKey hhCoreKey = Registry.CurrentUser.OpenSubKey(regPathBatteryBarConfigPath , true);

			if(hhCoreKey != null){
				string configPath = hhCoreKey.GetValue(regKeyBatteryBarConfigPath) as string;
				hhCoreKey.Close();
				return configPath;
			}
			return null;
		}

		public static string GetBatteryBarAppPath()
		{
			RegistryKey hhCoreKey = Registry.CurrentUser.OpenSubKey(regPathBatteryBarAppPath , true);

			if(hhCoreKey != null){
				string appPath = hhCoreKey.GetValue(regKeyBatteryBarAppPath) as string;
				hhCoreKey.Close();
				return appPath;
			}

			return null;
		}

		/// <summary>
		/// Returns false when no app path is registered. Any existing shortcut is deleted first, so
		/// the new one points at the current path, written in quotes.
		/// </summary>
		public static bool PutBatteryBarAppInAutorun()
		{
			string appPath = GetBatteryBarAppPath();

			if(appPath == null){
				return false;
			}

			string linkPath = BatteryBarConfiguration.StartUpFolder + @"\" + BatteryBarConfiguration.linkFilename;
			if(File.Exists(linkPath) == true){
				File.Delete(linkPath);
			}

			PInvokeCS.TopLevelUtil.CoreShellUnManagmentExtension.SHCreateShortcut(linkPath , "\"" + appPath + "\"");
			return true;
		}

		public static void RemoveBatteryBarAppFromAutorun()
		{
			string linkPath = BatteryBarConfiguration.StartUpFolder + @"\" + BatteryBarConfiguration.linkFilename;
			if(File.Exists(linkPath) == true){
				File.Delete(linkPath);
			}
		}

		public static void RunBatteryBarApp()
		{
			string appPath = GetBatteryBarAppPath();

			if(appPath != null){
				Process.Start(appPath , string.Empty);
			}
		}


		/// <summary>
		/// Looks for a child window titled "BatteryBar" under the HHTaskBar window;
		/// StopBatteryBarApp sends WM_CLOSE to whatever handle this returns.
		/// </summary>
		public static IntPtr FindBatteryBarAppWindow()
		{
			IntPtr taskTray = Windows.FindWindow("HHTaskBar" , null);
			return Windows.FindChildWindowByTitle(taskTray , "BatteryBar");
		}

		public static void StopBatteryBarApp()
		{
			IntPtr barHWND = FindBatteryBarAppWindow();
			const uint WM_CLOSE = 16;
			Windows.SendMessage(barHWND , WM_CLOSE , 0 , 0);
		}

		public static bool IsBatteryBarAppRunned()
		{
			bool runed;
			// Last error 183 after creating the named event is taken to mean the running app
			// already holds it; otherwise this probe created the event itself and reports not
			// running.
			IntPtr ev = Windows.CreateEvent(IntPtr.Zero , true , true , "BatteryIndicator_Started_Event");
			if(Marshal.GetLastWin32Error() == 183){
				runed = true;
			}else{
				runed = false;
			}
			// Closing the handle whether or not the event was new keeps this probe from holding
			// the event alive.
			// 所持権の開放
			PInvokeCS.TopLevelUtil.CoreShellUnManagmentExtension.CloseHandle((uint)(int)ev);

			return runed;
		}
		#endregion

		#region BatteryBarの設定

		private bool _powerMeterRedGreen;

		public bool PowerMeterRedGreen
		{
			set{
				_powerMeterRedGreen = value;
			}
			get{
				return(_powerMeterRedGreen);
			}
		}

		private Color _powerMeterColor;

		public System.Drawing.Color PowerMeterColor
		{
			set{
				_powerMeterColor = value;
			}
			get{
				return(_powerMeterColor);
			}
		}

		private Color _backgroundColor;

		public System.Drawing.Color BackgroundColor
		{
			set{
				_backgroundColor = value;
			}
			get{
				return(_backgroundColor);
			}
		}

		private Color _chargingColor;

		public System.Drawing.Color ChargingColor
		{
			set{
				_chargingColor = value;
			}
			get{
				return(_chargingColor);
			}
		}

		public static bool IsBatteryBarAppInAutorun()
		{
			return File.Exists(StartUpFolder + @"\" + linkFilename);
		}

		public BatteryBarConfiguration()
		{
			PowerMeterRedGreen = true;
			BackgroundColor = Color.Black;
			ChargingColor = Color.Blue;
			ReadConfig();
		}

		/// <summary>
		/// Writes each char as its low byte and ends the line with CRLF, which matches what
		/// FileReadString splits on.
		/// </summary>
		private void FileWriteString(FileStream fs , string s)
		{
			s += "\r\n";

			foreach(char c in s){
				fs.WriteByte((byte)c);
			}
		}

		public void ReadConfig()
		{
			string configPath = GetBatteryBarConfigPath();
			if(configPath != null){
				FileStream fs = null;
				try {
					fs = new FileStream(configPath , FileMode.Open);
					string read;
					bool eof = false;

					while(eof == false){
						read = FileReadString(fs , out eof);
						// Lines without a colon or starting with ';' are skipped. The key is the
						// text before the first colon and the value is the rest; unknown keys are
						// ignored.
						if(read.IndexOf(":") != -1){
							if(read.Length == 0 || read[0] != ';'){
								string key = read.Substring(0,read.IndexOf(':'));
								string val = read.Substring(read.IndexOf(':') + 1);
								if(key == "PowerMeterColor"){
									if(val == "red-green"){
										PowerMeterRedGreen = true;
									}else{
										PowerMeterRedGreen = false;
										// The file stores only the low 24 RGB bits, so
										// FromArgb(int) yields alpha 0, and rebuilding from R, G,
										// B makes the colour opaque; for example, 255 becomes
										// opaque blue. A non-numeric value makes int.Parse throw
										// FormatException, which is not caught here.
										PowerMeterColor = Color.FromArgb(int.Parse(val));
										PowerMeterColor = Color.FromArgb(PowerMeterColor.R,PowerMeterColor.G,PowerMeterColor.B);
									}
								}else if(key == "BackgroundColor"){
									BackgroundColor = Color.FromArgb(int.Parse(val));
									BackgroundColor = Color.FromArgb(BackgroundColor.R,BackgroundColor.G,BackgroundColor.B);
								}else if(key == "ChargingColor"){
									ChargingColor = Color.FromArgb(int.Parse(val));
									ChargingColor = Color.FromArgb(ChargingColor.R,ChargingColor.G,ChargingColor.B);
								}
							}
						}
					}
				}
				catch(FileNotFoundException){
					// A missing file is created from the current values, so the next read finds
					// it.
					WriteConfig();
				}
				finally{
					if(fs != null){
						fs.Close();
					}
				}
			}
		}


		public void WriteConfig()
		{
			string configPath = GetBatteryBarConfigPath();
			if(configPath != null){
				FileStream fs = new FileStream(configPath , FileMode.Create);
				// Colours are masked with 0xffffff to drop alpha and written as decimal; for
				// example, Blue (ARGB 0xFF0000FF) is written as "ChargingColor:255".
				// FileMode.Create truncates any existing file.
				FileWriteString(fs , "PowerMeterColor:"
				                + ((PowerMeterRedGreen == true) ? "red-green" 
				                   : (PowerMeterColor.ToArgb()&0xffffff).ToString()));
				FileWriteString(fs , "BackgroundColor:"
				                + (BackgroundColor.ToArgb()&0xffffff).ToString());
				FileWriteString(fs , "ChargingColor:"
				                + (ChargingColor.ToArgb()&0xffffff).ToString());
				fs.Close();
			}
		}

		#endregion
	}
}
