namespace MivaTroEnviromentConfig
{
    /// <summary>
    /// One skin of the suite: its name and its folder (which holds Plugin\preview.jpg and the
    /// launcher's images in CubeLauncher).
    /// </summary>
    public class SkinInfo
    {
        public string Name;
        public string skinDirectory;

        public SkinInfo(string name, string skinDirectory)
        {
            Name = name;
            this.skinDirectory = skinDirectory;
        }
    }
}
