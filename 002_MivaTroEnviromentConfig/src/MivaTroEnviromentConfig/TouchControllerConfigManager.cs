/*
 * Finds and launches an external touch controller configurator whose path is read once, in the
 * constructor, from the current user's registry. Both the existence check and the launch depend on
 * that stored path, which stays null if the key or value is missing.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;

namespace MivaTroEnviromentConfig
{
	/// <summary>
	/// TouchController 설정을 조작하는 클래스
	/// </summary>
	public class TouchControllerConfigManager
	{
		protected static readonly string ConfigRegKey = TouchControlEnviromentManager.regDefualtKey;
		protected static readonly string ConfigrPathRegKey = "ConfiguratorPath";

		protected string ConfiguratorPath;

		public TouchControllerConfigManager()
		{
			// Get Control Info
			RegistryKey regKey = Registry.CurrentUser.OpenSubKey(ConfigRegKey, 
				true);

			ConfiguratorPath = null;

			if (regKey != null)
			{
				// Null if the value is missing or is not a string.
				ConfiguratorPath = regKey.GetValue(ConfigrPathRegKey, null) as String;

				regKey.Close();
			}
		}

		/// <summary>
		/// 지정한 configurator 실행
		/// </summary>
		public void ExecConfigurator()
		{
			if (File.Exists(ConfiguratorPath))
			{        
				Process.Start(ConfiguratorPath, String.Empty);
			}
            else
            {
                // File.Exists is false for a null path, so a missing registry value also ends
                // here.
                throw new FileNotFoundException("Configurator was not found at " + ConfiguratorPath + ".");
            }
		}

		/// <summary>
		/// TouchControl의 존재여부 확인
		/// </summary>
		/// <returns>True, False</returns>
		public bool IsExistTouchControl()
		{	
			// Existence of Config Pathname
			if (!String.IsNullOrEmpty(ConfiguratorPath) && File.Exists(ConfiguratorPath))
				return true;

			return false;
		}
	}
}
