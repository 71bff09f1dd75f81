/*
 * Names the battery indicator registry key, both on its own and joined onto the suite root key.
 */
using EnvironmentConfig.DataValue;

namespace MivaTroEnviromentConfig
{
    public class BatteryIndicatorRegistryInfo
    {
        public static string RegistryKeyPath = "BatteryIndicator";
        public static string RegistryAbsoluteKey = MivaTroSuiteRegistryConfigInfo.RootKey + RegistryKeyPath;
    }
}
