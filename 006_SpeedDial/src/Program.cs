/*
 * Entry point that checks the arguments for an install or uninstall key, runs the matching setup
 * or cleanup step and returns. Otherwise it builds a ReflectorCreator, passing whether the
 * just-load key is present, and hands it with the arguments to QuickCallerShell.Run. Exceptions
 * from either stage are shown in a dialog with Resources.DebugId.
 */
using System;
using System.Windows.Forms;

using SpeedDial.Shell;
using SpeedDial.Properties;

namespace SpeedDial
{
    static class Program
    {
        public static string TOCHCOMMANDER_STATED_EVENT = "TouhcCommander_Started_Event";
        /// <summary>
        /// Compares with ToLower on both sides, so "Abc" matches "aBC"; an empty array gives false.
        /// </summary>
        static bool IsHasValue(string[] items, string value)
        {
            foreach (string str in items)
            {
                if (str.ToLower() == value.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        [MTAThread]
        static void Main(string[] args)
        {
            try
            {
                // Install is tested first, so when both keys are given only the install step runs;
                // if that step throws, Main continues on to start the shell.
                if (IsHasValue(args, StartingKeys.Install))
                {
                    Initializer.InitilalizeAfterInstall();
                    return;
                }

                if (IsHasValue(args, StartingKeys.UnInstall))
                {
                    Deinitializer.Clear();
                    return;
                }
            }
            catch (Exception ex)
            {

                MivaTroEnviromentConfig.DialogHelper.ShowDialogException(ex, Resources.DebugId);
            }

            bool justLoad = IsHasValue(args, StartingKeys.JustLoad);
            try
            {
                ReflectorCreator reflectorCreator = new ReflectorCreator(justLoad);
                QuickCallerShell.Run(reflectorCreator, args);
            }
            catch (Exception ex)
            {
                MivaTroEnviromentConfig.DialogHelper.ShowDialogException(ex, Resources.DebugId);
            }
        }



     
    }
}
