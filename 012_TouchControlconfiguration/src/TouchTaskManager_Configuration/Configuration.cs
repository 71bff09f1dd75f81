/*
 * Reads and writes the task manager tool's settings under HKEY_CURRENT_USER and controls the tool
 * itself. It starts the tool from the stored AppPath, stops it with a window message, and adds or
 * removes its Startup-folder shortcut. Each registry method opens the key, does its read or write
 * and closes the key, so no key stays open between calls. Exclusions are stored as one string
 * value per entry under a separate subkey. GetExcludeList creates that subkey when it is missing,
 * but SaveExcludeList opens it without that check, so a read has to come first.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using System.Diagnostics;
using PInvokeCS.TopLevelUtil;
using CommonDialog;
using MivaTroEnviromentConfig;
using l10n;
using SelectDialog;

namespace TouchTaskManager_Configuration
{
  public class Configuration
  {
    private static string RegAppPathKey = TouchTaskManagerRegistryInfo.RegistryKeyPath;
    /// <summary>
    /// Built by appending the text directly to the app key path, with no separator added here.
    /// </summary>
    private static string RegExcludesKey = RegAppPathKey + "Exclusions";
    private static string RegAppPathValue = "AppPath";
    private static string RegShowFooterValue = "ShowFooter";
    private static string RegCloseOnXButtonClickValue = "CloseOnXButtonClick";
    private static string LinkFilename = "TouchTaskManager.lnk";

    /// <summary>
    /// Creates a named manual-reset event and returns true only when the creation reports error
    /// code 183. Any other code, success included, gives false.
    /// </summary>
    public static bool IsRunned()
    {
      IntPtr startedEvent = PInvokeLibrary.Windows.CreateEvent(IntPtr.Zero, true, true, "TouchTaskManager_Started_Event");
      // Read straight after CreateEvent, before CloseHandle can change the last error.
      int err = Marshal.GetLastWin32Error();
      // The handle is closed either way. Otherwise this handle would keep the event alive and
      // later checks would report the tool as running.
      CoreShellUnManagmentExtension.CloseHandle((uint)(int)startedEvent);
      if( err == 183 )
        return true;
      return false;
    }

    private static string _startUpFolder = "";
    public static string StartUpFolder
    {
      get
      {
        if( _startUpFolder == "" )
          _startUpFolder = PInvokeLibrary.Folders.StartUpFolder();
        return _startUpFolder;
      }
    }

    public static TouchControl_configuration.ExcludedApplications GetExcludeList()
    {
      TouchControl_configuration.ExcludedApplications exApps = new TouchControl_configuration.ExcludedApplications();

      RegistryKey TTMRegistryKey = Registry.CurrentUser.OpenSubKey( RegExcludesKey, true );
      if( TTMRegistryKey == null )
        TTMRegistryKey = Registry.CurrentUser.CreateSubKey( RegExcludesKey );

      foreach( string valueName in TTMRegistryKey.GetValueNames() )
      {
        object val = TTMRegistryKey.GetValue( valueName );
        if( val != null )
          exApps.Add( val as string, "" );
      }
      TTMRegistryKey.Close();

      return exApps;
    }

    /// <summary>
    /// Rewrites the whole list. All existing values are deleted first, then entries are written
    /// with names counting up from zero, so three paths become values 0, 1 and 2. GetExcludeList
    /// ignores these names and uses only the string data.
    /// </summary>
    public static void SaveExcludeList( TouchControl_configuration.ExcludedApplications exApps )
    {
      RegistryKey TTMRegistryKey = Registry.CurrentUser.OpenSubKey( RegExcludesKey, true );

      // remove all values in key
      foreach( string valueName in TTMRegistryKey.GetValueNames() )
        TTMRegistryKey.DeleteValue( valueName );

      int i = 0;
      foreach( TouchControl_configuration.ExcludedApplication ea in exApps.ExApps )
      {
        TTMRegistryKey.SetValue( i.ToString(), ea.Path, RegistryValueKind.String );
        ++i;
      }

      TTMRegistryKey.Close();
    }

    public static string GetAppPath()
    {
      RegistryKey key = Registry.CurrentUser.OpenSubKey( RegAppPathKey, true );
      string path = key.GetValue( RegAppPathValue ) as string;
      key.Close();
      return path;
    }

    public static bool ShowFooter()
    {
      RegistryKey key = Registry.CurrentUser.OpenSubKey( RegAppPathKey, true );
      bool show = (int)key.GetValue( RegShowFooterValue ) != 0 ? true : false;
      key.Close();
      return show;
    }
    /// <summary>
    /// Stored as DWORD 1 or 0, which the readers test against zero.
    /// </summary>
    public static void SetShowFooter( bool show )
    {
      RegistryKey key = Registry.CurrentUser.OpenSubKey( RegAppPathKey, true );
      key.SetValue( RegShowFooterValue, show ? 1 : 0, RegistryValueKind.DWord );
      key.Close();
    }

    /// <summary>
    /// A missing value reads as false.
    /// </summary>
    public static bool IsCloseOnXButtonClick()
    {
      RegistryKey key = Registry.CurrentUser.OpenSubKey( RegAppPathKey, true );
      object val = key.GetValue( RegCloseOnXButtonClickValue );
      key.Close();
      return val != null && (int)val != 0 ? true : false;
    }
    public static void SetCloseOnXButtonClick( bool value )
    {
      RegistryKey key = Registry.CurrentUser.OpenSubKey( RegAppPathKey, true );
      key.SetValue( RegCloseOnXButtonClickValue, value ? 1 : 0, RegistryValueKind.DWord );
      key.Close();
    }

    public static void RunApp()
    {
      Process.Start( GetAppPath(), "" );
    }

    /// <summary>
    /// Any existing shortcut is deleted before the new one is made. The shortcut target is the
    /// stored app path wrapped in quotes, so a path containing spaces stays a single argument.
    /// </summary>
    public static void PutAppInAutorun()
    {
      string linkFilename = StartUpFolder + "\\" + LinkFilename;
      if( File.Exists( linkFilename ) )
        File.Delete( linkFilename );
      CoreShellUnManagmentExtension.SHCreateShortcut( linkFilename, "\"" + GetAppPath() + "\"" );
    }

    public static void RemoveAppFromAutorun()
    {
      string linkFilename = StartUpFolder + "\\" + LinkFilename;
      if( File.Exists( linkFilename ) )
        File.Delete( linkFilename );
    }

    public static bool IsAppInAutorun()
    {
      return File.Exists( StartUpFolder + "\\" + LinkFilename );
    }

    public static void StopApp()
    {
      IntPtr hwnd = PInvokeLibrary.Windows.FindWindow( "Touch Task Manager Window Class", null );
      uint msg = 0x7E8;
      PInvokeLibrary.Windows.SendMessage( hwnd, msg, 0, 0 );
    }
  }
}
