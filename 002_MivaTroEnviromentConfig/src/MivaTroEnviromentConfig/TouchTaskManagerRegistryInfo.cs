namespace MivaTroEnviromentConfig
{
    public class TouchTaskManagerRegistryInfo
    {
        public static string SubKey = "TouchTaskManager";
        /// <summary>
        /// The absolute key, ending with a separator so a sub-key name is appended as is.
        /// </summary>
        public static string RegistryKeyPath = MivaTroSuiteRegistryConfigInfo.RootKey + SubKey + "\\";
    }
}
