/*
 * Copies the source file onto the destination path, overwriting any existing destination file.
 */
using System.IO;
namespace EnvironmentConfig
{
    public class FTouchFloConfigMerger
    {
        public FTouchFloConfigMerger()
        {
        }
        
        public void Merge(string sourceFile, string destFile)
        {
            File.Copy(sourceFile, destFile, true);
        }
    }
}
