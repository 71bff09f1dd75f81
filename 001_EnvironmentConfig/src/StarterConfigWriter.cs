/*
 * Asks a supplied merger to act only when the target config file is absent.
 */
using System.IO;
namespace EnvironmentConfig
{
	public interface IMerger
	{
		void Merge(Stream stream);
	}
	public class StarterConfigWriter
	{
		private string targetConfigFile;

		public StarterConfigWriter(string targetConfigFile)
		{
			this.targetConfigFile = targetConfigFile;
		}

		public void CheckAndMerge(IMerger merger)
		{
			if (!File.Exists(targetConfigFile))
			{
				// No stream is opened here; the merger receives null.
				merger.Merge(null);
			}
		}
	}
}
