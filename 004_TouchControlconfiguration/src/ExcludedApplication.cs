/*
 * Keeps an excluded program's path and title as values fixed in the constructor, and derives the
 * file name from the path on each read.
 */
namespace TouchControl_configuration
{
    /// <summary>
    /// A program left out: its path and window title.
    /// </summary>
    public class ExcludedApplication
    {
        private string _path;
        private string _title;

        public ExcludedApplication(string path, string title)
        {
            _path = path;
            _title = title;
        }

        public string Path
        {
            get
            {
                return _path;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
        }

        public string Filename
        {
            get
            {
                // Takes the part after the last directory separator: a path ending in
                // \Windows\calc.exe gives calc.exe, and a null path gives null.
                return System.IO.Path.GetFileName(_path);
            }
        }
    }
}
