/*
 * Wraps the shell's SHGetFileInfo from coredll.dll to get a file's icon as a managed Icon. The
 * large and small helpers only choose a size flag and pass it to ExtractIconFromFile. That method
 * fills an SHFILEINFO, clones an Icon from the returned handle and then destroys the native
 * handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using PInvokeCS.TopLevelUtil;
using MivaTroEnviromentConfig;

namespace TouchControl_configuration
{
  public class UnmanagedIcons
  {
    [DllImport( "coredll.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto )]
    private static extern IntPtr SHGetFileInfo( string pszPath, int dwFileAttributes, out SHFILEINFO psfi, int cbFileInfo, int uFlags );

    [DllImport( "coredll.dll", EntryPoint = "DestroyIcon" )]
    private static extern bool DestroyIcon( IntPtr hIcon );

    /// <summary>
    /// These flags are combined with bitwise OR. SHGFI_LARGEICON is zero, so a large-icon request
    /// sends SHGFI_ICON alone (256), while a small-icon request sends 256 | 1 = 257.
    /// </summary>
    public static readonly int SHGFI_ICON = 256;
    public static readonly int SHGFI_DISPLAYNAME = 512;
    public static readonly int SHGFI_TYPENAME = 1024;
    public static readonly int SHGFI_ATTRIBUTES = 2048;
    public static readonly int SHGFI_SYSICONINDEX = 16384;
    public static readonly int SHGFI_SELECTICON = 262144;
    public static readonly int SHGFI_LARGEICON = 0;
    public static readonly int SHGFI_SMALLICON = 1;
    public static readonly int SHGFI_USEFILEATTRIBUTES = 16;
    public static readonly int SHGFI_PIDL = 8;

    /// <summary>
    /// Sequential layout with inline fixed-length strings of 260 and 80 characters, so
    /// Marshal.SizeOf gives the size the native call receives as cbFileInfo.
    /// </summary>
    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto )]
    private struct SHFILEINFO
    {
      private const int MAX_PATH = 260;
      public IntPtr hIcon;
      public int iIcon;
      public int dwAttributes;
      [MarshalAs( UnmanagedType.ByValTStr, SizeConst = MAX_PATH )]
      public string szDisplayName;
      [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 80 )]
      public string szTypeName;
    }

    public static System.Drawing.Icon ExtractLargeIconFromFile( string fileName )
    {
      return ExtractIconFromFile( fileName, SHGFI_LARGEICON );
    }

    public static System.Drawing.Icon ExtractSmallIconFromFile( string fileName )
    {
      return ExtractIconFromFile( fileName, SHGFI_SMALLICON );
    }

    /// <summary>
    /// extractingAttribute is OR-ed with SHGFI_ICON, so it should carry size flags such as
    /// SHGFI_SMALLICON. Gives null when the shell finds no such file or no icon for it.
    /// </summary>
    public static System.Drawing.Icon ExtractIconFromFile( string fileName, int extractingAttribute )
    {
      SHFILEINFO shellInfo = new SHFILEINFO();
      // A zero return is the failure signal, and the contents of shellInfo are not read in that
      // case.
      if( SHGetFileInfo( fileName , 0, out shellInfo, Marshal.SizeOf( shellInfo ), 
        SHGFI_ICON | extractingAttribute ) == IntPtr.Zero )
        return null;

      // The returned Icon is a copy, so the shell-provided handle is destroyed.
      Icon icon = (Icon)System.Drawing.Icon.FromHandle( shellInfo.hIcon ).Clone();
      DestroyIcon( shellInfo.hIcon );
      return icon;
    }    
  }
}
