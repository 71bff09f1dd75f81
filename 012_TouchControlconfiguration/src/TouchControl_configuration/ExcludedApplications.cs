/*
 * Keeps an in-memory list of excluded applications in which Add never admits two entries with the
 * same Path, and offers linear lookups by title, path or file name. Entries enter through Add and
 * leave through Remove or Clear. ExApps returns the list object itself, so anything added there
 * skips the duplicate check.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using PInvokeCS.TopLevelUtil;
using l10n;
using EnvironmentConfig;
using MivaTroEnviromentConfig;
using SelectDialog;

namespace TouchControl_configuration
{
  public class ExcludedApplications
  {

    private List<ExcludedApplication> _excludedApps = new List<ExcludedApplication>();
    public List<ExcludedApplication> ExApps
    {
      get { return _excludedApps; }
    }

    /// <summary>
    /// Returns true only when the entry was appended, and returns false, leaving the list
    /// unchanged, for a path that is already present.
    /// </summary>
    public bool Add( ExcludedApplication ea )
    {
      // check, if this exapp is not excluded yet
      if( FindByPath( ea.Path ) == null )
      {
        _excludedApps.Add( ea );
        return true;
      }
      return false;
    }

    public bool Add( string path, string title )
    {
      return Add( new ExcludedApplication( path, title ) );
    }

    public void Clear()
    {
      _excludedApps.Clear();
    }

    /// <summary>
    /// Each Find method returns the first match in insertion order, or null. Matching uses the
    /// string == operator, so it is case-sensitive.
    /// </summary>
    public ExcludedApplication FindByTitle( string title )
    {
      foreach( ExcludedApplication ea in _excludedApps )
      {
        if( title == ea.Title )
          return ea;
      }
      return null;
    }

    public ExcludedApplication FindByPath( string path )
    {
      foreach( ExcludedApplication ea in _excludedApps )
      {
        if( ea.Path == path )
          return ea;
      }
      return null;
    }

    public ExcludedApplication FindByFilename( string filename )
    {
      foreach( ExcludedApplication ea in _excludedApps )
      {
        if( ea.Filename == filename )
          return ea;
      }
      return null;
    }

    public void Remove( ExcludedApplication ea )
    {
      _excludedApps.Remove( ea );
    }
  }
}
