/*
 * Holds image key strings, each beginning with @, and returns a fixed list of some of them.
 */
namespace SpeedDial.View
{
    public class EmbedImageKeys
    {
        

        public const string FirstGridLine = "@white_point";
        public const string SecondGridLine = "@black_point";
                
        public const string Folder = "@Folder";
        public const string UpFolder = "@Up";
        public const string AddItem = "@Plus";
        public const string AbstractAvatar = "@abstract_avatar";
        public const string ShellItem = "@ShellItem";
        public const string Url = "@Url";
        public const string EmptyContactAvatar = "@EmptyAvatart";
        

        public static string[] ToArray()
        {
            // Returns six of the nine keys, leaving out both grid-line keys and
            // EmptyContactAvatar; a new array is built on each call.
            return new string[6] { AddItem, UpFolder, AbstractAvatar, Folder,ShellItem,Url };
        }
    }
}
