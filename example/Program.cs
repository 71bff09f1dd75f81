// An example caller of the shared library's parts that no program of the suite reaches:
//   purchase  shows 005's OnlinePurshaseForm for the suite, with its ActivationController;
//   gesture   runs 001's calls for the gesture tool in a caller's order and prints what each gives.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommonDialog.Activation;
using EnvironmentConfig;
using EnvironmentConfig.DataValue;
using EnvironmentConfig.License;
using Microsoft.Win32;
using MivaTroEnviromentConfig;

namespace SuiteLibraryExample
{
    public static class Program
    {
        /// <summary>
        /// The caller's merger: a missing config file is made from the template beside this program.
        /// </summary>
        class TemplateMerger : IMerger
        {
            /// <summary>
            /// The config path to create when Merge is called.
            /// </summary>
            readonly string configFile;

            public TemplateMerger(string configFile)
            {
                this.configFile = configFile;
            }

            public void Merge(Stream stream)
            {
                // The template is looked up beside the running assembly, not in the working
                // directory.
                string template = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "FTouchFloConfig.template.txt");
                // The stream argument is not used. The merge works from the template path and the
                // config path.
                new FTouchFloConfigMerger().Merge(template, configFile);
                Console.WriteLine("FTouchFloConfigMerger.Merge: " + configFile + " made from " + template);
            }
        }

        public static void Main(string[] args)
        {
            // Any argument count other than exactly one falls through to the usage line.
            string command = args.Length == 1 ? args[0] : string.Empty;
            if (command == "purchase")
            {
                ProductInfo suiteInfo = MivaTroSuiteEnviroments.CreateSuiteInfo();
                // The form and its controller get the same Locker.Instance and the same suite
                // info. The using block disposes the form after the modal dialog returns.
                using (OnlinePurshaseForm form = new OnlinePurshaseForm(suiteInfo, Locker.Instance, new ActivationController(suiteInfo, Locker.Instance)))
                {
                    Console.WriteLine("OnlinePurshaseForm: " + form.ShowDialog());
                }
            }
            else if (command == "gesture")
            {
                RunGestureTool();
            }
            else
            {
                Console.WriteLine("usage: SuiteLibraryExample.exe purchase|gesture");
            }
        }

        static void RunGestureTool()
        {
            FTouchFloEnvManager manager = new FTouchFloEnvManager();
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\JalnoVex\MivaTro\Sweep");
            string appPath = (string)key.GetValue("AppPath");
            // When the CgfPath value is absent, the default is a bare file name, resolved against
            // the working directory.
            string configFile = (string)key.GetValue("CgfPath", "FTouchFloConfig.txt");
            key.Close();
            Console.WriteLine("FTouchFloEnvManager: AppPath " + appPath + ", CgfPath " + configFile);

            // The config file is made here, before AttachToConfig and before the ReadAllText
            // below. ReadAllText throws FileNotFoundException if the file is still missing.
            new StarterConfigWriter(configFile).CheckAndMerge(new TemplateMerger(configFile));
            Console.WriteLine("StarterConfigWriter.CheckAndMerge: " + (File.Exists(configFile) ? "the config file is there" : "no config file"));
            manager.AttachToConfig();
            Console.WriteLine("AttachToConfig:" + Environment.NewLine + File.ReadAllText(configFile).TrimEnd());

            // IsAutoRunned is printed both before and after SetAsStartUp, so the change it makes
            // shows up in the output.
            Console.WriteLine("IsAutoRunned: " + manager.IsAutoRunned());
            manager.SetAsStartUp();
            Console.WriteLine("SetAsStartUp, IsAutoRunned: " + manager.IsAutoRunned());
            Console.WriteLine("FTouchFloHasStarted: " + manager.FTouchFloHasStarted());
            manager.StartFTouchFlo();
            Console.WriteLine("StartFTouchFlo: started " + appPath);
            new Starter(appPath).CheckAndStart();
            Console.WriteLine("Starter.CheckAndStart: started " + appPath);
            // Stop comes after both start calls. RemoveAsStartUp then comes last, so the autostart
            // entry set above does not stay behind.
            manager.StopFTouchFlo();
            Console.WriteLine("StopFTouchFlo: done");
            manager.RemoveAsStartUp();
            Console.WriteLine("RemoveAsStartUp, IsAutoRunned: " + manager.IsAutoRunned());
        }
    }
}
