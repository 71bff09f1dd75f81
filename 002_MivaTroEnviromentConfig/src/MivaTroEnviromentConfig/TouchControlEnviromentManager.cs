namespace MivaTroEnviromentConfig
{
    /// <summary>
    /// Where the touch control keeps its settings in the current user's registry.
    /// </summary>
    public class TouchControlEnviromentManager
    {
        public static readonly string regDefualtKey = MivaTroSuiteRegistryConfigInfo.RootKey + "TouchControl";
    }
}
