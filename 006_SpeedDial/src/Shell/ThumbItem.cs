namespace SpeedDial.Shell
{
    /// <summary>
    /// One registered image: its key, the file it loads from, a file tried when ThumbFile is
    /// empty, and whether it is kept in the thumbnail file.
    /// </summary>
    public class ThumbItem
    {
        public string Key;
        public string ThumbFile;
        public string AlterThumbFile;
        public bool IsStorable;

        public ThumbItem()
        {
        }

        public ThumbItem(string key, string thumbFile, string alterThumbFile, bool isStorable)
        {
            Key = key;
            ThumbFile = thumbFile;
            AlterThumbFile = alterThumbFile;
            IsStorable = isStorable;
        }
    }
}
