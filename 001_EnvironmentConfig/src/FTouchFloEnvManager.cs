using System.Diagnostics;
using System.IO;

using Microsoft.Win32;

using PInvokeCS.TopLevelUtil;

using PInvokeLibrary;

using System.Collections.Generic;
using System.Reflection;

namespace EnvironmentConfig
{
	/// <summary>
	/// Keeps the gesture tool's program and settings paths under regDefualtKey in the current-user
	/// registry, and points its two gestures at the companion programs.
	/// </summary>
	public class FTouchFloEnvManager
	{
		protected static readonly string regDefualtKey = @"Software\JalnoVex\MivaTro\Sweep";
		protected static readonly string regAppPathVName = "AppPath";
		protected static readonly string regCgfPathVName = "CgfPath";
		protected static readonly string regTouchCommCgfPathVName = "CgfTCPath";

		protected static readonly string defaultAppFileName = "FTouchFlo.exe";
		protected static readonly string defaultConfigFileName = "FTouchFloConfig.txt";
		protected static readonly string FTouchFloLnk = "FTouchFloAutoRunner.lnk";

        /// <summary>
        /// This is the directory of this helper's own module. The companion programs are expected
        /// to sit beside it.
        /// </summary>
        protected static string defaultDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
      
        protected static string defaultDownUpApp = defaultDirectory + "\\MivaTro.exe";
        protected static string defaultUpDownApp = defaultDirectory + "\\SlideMinimize.exe";

		/// <summary>
		/// Set FTouchFlo app path/name
		/// </summary>
		protected string FTouchFloAppPath;

		protected string fTouchFloConfigPath;

		protected string downUpAppPath;
		protected string upDownAppPath;
        

		/// <summary>
		/// Initializes a new instance of the <see cref="FTouchFloEnvManager"/> class.
		/// </summary>
		public FTouchFloEnvManager():this(defaultDownUpApp, defaultUpDownApp)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FTouchFloEnvManager"/> class.
		/// </summary>
		/// <param name="downUpAppPath">Down up app path.</param>
		/// <param name="upDownAppPath">Up down app path.</param>
		protected FTouchFloEnvManager(string downUpAppPath, string upDownAppPath)
		{
			this.downUpAppPath = downUpAppPath;
			this.upDownAppPath = upDownAppPath;

			RegistryKey key;


			// The key is opened writable because the attached flag is set below.
			if ((key = Registry.CurrentUser.OpenSubKey(regDefualtKey, true)) != null)
			{
				FTouchFloAppPath = key.GetValue(regAppPathVName, defaultAppFileName) as string;
				fTouchFloConfigPath = key.GetValue(regCgfPathVName, defaultConfigFileName) as string;
				int val = (int)key.GetValue(regTouchCommCgfPathVName, 0);
				string tcCgf = key.GetValue(regCgfPathVName, "FTouchFloConfig.TC.txt") as string;
				
				// The settings are rewritten on every construction, not only on first use.
				MergingConfig(fTouchFloConfigPath, tcCgf);
				key.SetValue("cgfAttached", 1);

			}
			else
			{
                // On first use, the install directory recorded for the tool is preferred.
                // Otherwise the Program Files\MivaTro folder is assumed. Either way the
                // paths are saved, so later runs take the branch above.
                string ftfDirForReg = FindAppPathInInstalledApp();          //search the installed apps for FTouchFlo
                if (!string.IsNullOrEmpty(ftfDirForReg))              //FTouchFlo is installed, append FileName to its directory
                {
                    this.FTouchFloAppPath = ftfDirForReg + "\\" + defaultAppFileName;
                    fTouchFloConfigPath = ftfDirForReg + "\\" + defaultConfigFileName;
                    key = Registry.CurrentUser.CreateSubKey(regDefualtKey);
                    key.SetValue(regAppPathVName, this.FTouchFloAppPath);
                    key.SetValue(regCgfPathVName, fTouchFloConfigPath);

                    MergingConfig(fTouchFloConfigPath, "FTouchFloConfig.TC.txt");
                    
                }
                else
                {
                    ftfDirForReg = Folders.ProgramFilesFolder() + "\\MivaTro";  
                    
                    this.FTouchFloAppPath = ftfDirForReg + "\\" + defaultAppFileName;
                    fTouchFloConfigPath = ftfDirForReg + "\\" + defaultConfigFileName;
                   
                    key = Registry.CurrentUser.CreateSubKey(regDefualtKey);
                    
                    key.SetValue(regAppPathVName, this.FTouchFloAppPath);
                    key.SetValue(regCgfPathVName, fTouchFloConfigPath);

                    MergingConfig(fTouchFloConfigPath, "FTouchFloConfig.TC.txt");
                }

				
			}

			// Every branch above leaves key set, so it is closed exactly once.
			if (key != null)
			{
				key.Close();
			}
		}

		/// <summary>
		/// Starts the F touch flo.
		/// </summary>
		public void StartFTouchFlo()
		{
			Process.Start(FTouchFloAppPath, string.Empty);
		}



		/// <summary>
		/// Attaches to config.
		/// </summary>
		public void AttachToConfig()
		{
			MergingConfig(fTouchFloConfigPath, "FTouchFloConfig.TC.txt");
		}

		/// <summary>
		/// Mergings the cgf.
		/// </summary>
		protected void MergingConfig(string targetCgf, string tcCgf)
		{
            // A missing settings file stays missing, because nothing is created.
            if (!File.Exists(targetCgf))
            {
                return;
            }

			FileStream fileStream = null;

            // The whole file is held in memory because the same path is truncated before it is
            // written back.
            List<string> newFile = new List<string>();
            try
            {
                fileStream = new FileStream(targetCgf, FileMode.Open);
                StreamReader sreader = new StreamReader(fileStream);
                while(!sreader.EndOfStream)
                {
                    string  line = sreader.ReadLine();
                    // Matching ignores case and position, and the whole line is replaced. For
                    // example, "  updownapp: old.exe" becomes "UpDownApp:" followed by the up-down
                    // path. A line holding both keys gets the up-down value.
                    if(line.ToLower().IndexOf("updownapp:") != -1)
                    {
                        line = "UpDownApp:"+upDownAppPath;
                    }
                    else if(line.ToLower().IndexOf("downupapp:") != -1)
                    {
                        line = "DownUpApp:"+downUpAppPath;
                    }

                    newFile.Add(line);
                }

                sreader.Close();
                
             }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            try
            {
                // FileMode.Create truncates the file. Lines go back in their original order.
                fileStream = new FileStream(targetCgf, FileMode.Create);
                StreamWriter swriter = new StreamWriter(fileStream);
                

                for (int i = 0; i < newFile.Count; i++)
                {
                    swriter.WriteLine(newFile[i]);
                }
                
                swriter.Close();
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
		}

		/// <summary>
		/// Finds the app path in installed app.
		/// </summary>
		protected string FindAppPathInInstalledApp()
		{
			string installedAppDir = string.Empty;

		    
			string installedAppSubKeys = "Software\\Apps";

			RegistryKey installedApps = Registry.LocalMachine.OpenSubKey(installedAppSubKeys);

			// if it's not existed
			if (installedApps == null)
			{
				return installedAppDir;
			}

			string[] subKeys = installedApps.GetSubKeyNames();

			foreach (string subKey in subKeys)
			{
				// The first subkey whose name contains FTouchFlo wins, and this match is
				// case-sensitive. A missing InstallDir yields an empty string, which the caller
				// treats as not installed.
				if (subKey.IndexOf("FTouchFlo") != -1)
				{
					RegistryKey installInfo = installedApps.OpenSubKey(subKey);
					installedAppDir = installInfo.GetValue("InstallDir", string.Empty) as string;
					installInfo.Close();
					installedApps.Close();
					return installedAppDir;
				}
			}

			installedApps.Close();
			return installedAppDir;
		}


		/// <summary>
		/// Determines whether [is Automatic runned].
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if [is Automatic runned]; otherwise, <c>false</c>.
		/// </returns>
		public bool IsAutoRunned()
		{
			// Only the shortcut's presence is tested, not where it points.
			string startupAppFile = Folders.StartUpFolder() + "\\" + FTouchFloLnk;
			return File.Exists(startupAppFile);
		}


        public void SetAsStartUp() 
        {
			string startupLnk = Folders.StartUpFolder() + "\\" + FTouchFloLnk;

            // Any old shortcut is removed first, so the new one uses the current app path.
            if(File.Exists(startupLnk))
            {
                File.Delete(startupLnk);
            }

			// The path is quoted so that paths with spaces stay one target.
			string arg = "\"" + this.FTouchFloAppPath + "\"";
            // create a shortcut using system api
            CoreShellUnManagmentExtension.SHCreateShortcut(startupLnk, arg);
        }



		/// <summary>
		/// Determines whether [is F touch flo has started].
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if [is F touch flo has started]; otherwise, <c>false</c>.
		/// </returns>
		public bool FTouchFloHasStarted()
		{
			// A named event acts as the running flag. The probe's own handle is closed, so a
			// call that finds no such event does not keep it alive for later calls.
			System.IntPtr ev = CoreShellUnManagmentExtension.CreateEventW(System.IntPtr.Zero, 1u, 1u, "FTouchFlo_Started_Event");

			// if last error is ERROR_ALREADY_EXISTS
			int err = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
			CoreShellUnManagmentExtension.CloseHandle((uint)(int)ev);
			if (err == 183)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Stops the F touch flo.
		/// </summary>
		public void StopFTouchFlo()
		{
		}

		/// <summary>
		/// Removes as auto startup.
		/// </summary>
		public void RemoveAsStartUp()
		{
			string startupLnk = Folders.StartUpFolder() + "\\" + FTouchFloLnk;

			// File.Delete does not throw when the shortcut is already absent.
			File.Delete(startupLnk);
		}
	}
}
