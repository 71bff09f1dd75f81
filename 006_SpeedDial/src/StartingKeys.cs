namespace SpeedDial
{
    public class StartingKeys
    {
        public StartingKeys()
        {
        }
        /// <summary>
        /// Enviroment.MivaTroTargetPath appends this key to the start-up shortcut's target.
        /// </summary>
        public static readonly string JustLoad = "-justLoad";
        public static readonly string Install = "install";
        public static readonly string UnInstall = "uninstall";        
    }
}
