using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using MivaTroEnviromentConfig;

namespace PlugSettings
{
	/// <summary>
	/// The start of PlugSettings, the settings of the Today-screen plugin. The plugin is told of
	/// saved changes by its own window messages, posted to its window.
	/// </summary>
	public class StartupClass
	{
		private const int WM_USER = 0x0400;

		/// <summary>
		/// The plugin's messages; the last argument holds the flags of what changed.
		/// </summary>
		public const int WM_GENERAL_SETTINGS_ACCEPTION = WM_USER + 1;
		public const int WM_DATETIME_SETTINGS_ACCEPTION = WM_USER + 2;
		public const int WM_WEATHER_SETTINGS_ACCEPTION = WM_USER + 3;

		/// <summary>
		/// The texts of every form of the program; made before any form.
		/// </summary>
		public static l10n.Localization Localizator;

		/// <summary>
		/// The plugin's window, as the plugin stores it under its key; 0 when it is not running.
		/// </summary>
		public static int Handle;

		[MTAThread]
		static void Main(string[] args)
		{
			try
			{
				Localizator = new l10n.Localization("TouchPlugin-Configuration", MivaTroSuiteEnviroments.CreateSuiteInfo());
				Handle = ReadPluginHandle();
				// An error in a handler is shown and the window stays open.
				Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
				{
					DialogHelper.ShowDialogException(e.Exception, "PluginSettings");
				};
				Application.Run(new GeneralSettings());
			}
			catch(Exception ex)
			{
				DialogHelper.ShowDialogException(ex, "PluginSettings");
			}
		}

		private static int ReadPluginHandle()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(MivaTroSuiteRegistryConfigInfo.RootKey + TouchPluginRegisrtyInfo.SubKey);
			if (key == null)
				return 0;
			int handle;
			int.TryParse(Convert.ToString(key.GetValue(TouchPluginRegisrtyInfo.HWNDValue)), out handle);
			key.Close();
			return handle;
		}

		public static bool PostMessage(int hWnd, int msg, int wParam, int lParam)
		{
			return PInvokeLibrary.Windows.PostMessage(new IntPtr(hWnd), (uint)msg, wParam, lParam);
		}
	}
}
