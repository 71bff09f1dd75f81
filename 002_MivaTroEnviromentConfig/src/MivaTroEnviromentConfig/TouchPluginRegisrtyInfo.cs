/*
 * Collects the registry key paths and value names for the touch plugin and for the Today key it
 * sits under.
 */
using EnvironmentConfig.DataValue;

namespace MivaTroEnviromentConfig
{
	public class TouchPluginRegisrtyInfo
	{
        public TouchPluginRegisrtyInfo() { }

        public static string SubKey = "Plugin";
        public static string PluginDllPath = "PluginDllPath";

        /// <summary>
        /// This path and touchPluginPath hold the same string, so either one names the same key.
        /// </summary>
        public static readonly string htcPluginRegKeyPath = "Software\\Microsoft\\Today\\Items\\TouchPlugin";
        public static readonly string touchPluginPath = "Software\\Microsoft\\Today\\Items\\TouchPlugin";
        public static readonly string plugDateKey = "Software\\Microsoft\\Today";
        
 
        public static readonly string plugDateEnablingValue = "Date";
        public static readonly string plugEnableRegKeyValue = "Enable";
        public static readonly string HWNDValue = "HWND";
	}
}
