/*
 * Holds the fixed "MivaTro" name used as the component sub-suite registry key.
 */
using EnvironmentConfig.DataValue;

namespace MivaTroEnviromentConfig
{
    public class MivaTroRegistryInfo
    {
        public MivaTroRegistryInfo() { }
        public static readonly string ComponentSubSuiteKey = "MivaTro";  
    }
}
