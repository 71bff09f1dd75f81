/*
 * Keeps the application's settings in static fields and gives each settings and thumbnail file a
 * path under the executable's folder. The settings include grid size, colors and font, sweet and
 * auto-hide options, grid actions and the skin folder; avatar sizes are derived from the primary
 * screen. Thumbnail records are saved and loaded with XmlSerializer. FileBacker keeps a .bak copy,
 * which is loaded when the main thumbnail file fails. The main settings file is read and written
 * through SettingsXmlParser, and Save writes to a temporary file before moving it over the old
 * one. The smaller classes below are value holders returned by the static properties.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using SpeedDial.Shell;
using SpeedDial.MivaTroException;
using SpeedDial.Model.Storage;
using PInvokeLibrary;
using System.Windows.Forms;
using System.Reflection;

namespace SpeedDial.Model.Setting
{
    public class SettingsProvider
    {

        public static BackGroundImageSettings GridBackGroundImageSettings = new BackGroundImageSettings();

        /// <summary>
        /// The default grid is 3 by 3, the same values SetDefault restores.
        /// </summary>
        protected static int _columCount = 3;
        protected static int _rowCount =3;

        protected static System.Drawing.Color _gridBackGroundColor = System.Drawing.Color.White;
        protected static System.Drawing.Color _gridColorLine = System.Drawing.Color.Gray;
        protected static System.Drawing.Color _textColor = System.Drawing.Color.Black;
        
        /// <summary>
        /// Font size and font name stay 0 and null until a settings file or a caller sets them.
        /// SetDefault does not touch them.
        /// </summary>
        protected static int _gridTextSize;
        protected static string _gridFontName;
        protected static System.Drawing.Color _gridCellOverColor = System.Drawing.Color.Gray;
        protected static bool _PreloadTC = false;
        /// <summary>
        /// Stays null until first assigned, so the SweetSettings getter can return null.
        /// </summary>
        private  static SweetSettings _sweetSettings = null;
        protected static bool _isGridShow = true;

        /// <summary>
        /// Holds a copy of GridActions.Empty, so editing this instance's fields leaves the shared
        /// Empty unchanged.
        /// </summary>
        protected static GridActions _GridActions = SpeedDial.Model.Setting.GridActions.CreateEmpty ();
        private    static AutoHide _autoHide = new AutoHide();
        protected static string _mivaTroCurrentSkin = Path.Combine (MivaTroEnviromentConfig.MivaTroSuiteEnviroments.GenDefaultSkinFullPath (), "CubeLauncher");

        public static System.Drawing.FontStyle GridFontStyle = System.Drawing.FontStyle.Regular;
        /// <summary>
        /// Runs after the field initializers, so it sees the path built from the environment
        /// config. It replaces that path with a relative skin path only when the path is empty.
        /// </summary>
        static SettingsProvider() {
            if (string.IsNullOrEmpty(_mivaTroCurrentSkin )) {
                _mivaTroCurrentSkin = "Skins\\Touch Default\\CubeLauncher\\";
            }
        }



        public static string MivaTroCurrentSkinFolder() {
            return _mivaTroCurrentSkin;
        }

        public static SweetSettings SweetSettings
        { 
            get
            {
                return _sweetSettings;
            }
            // An equal value (same EnableSweet, per SweetSettings.Equals) is ignored, and the
            // stored object keeps its HasChanged flag. Any other value is stored and marked as
            // changed.
            set
            {
                if (_sweetSettings != null && _sweetSettings.Equals(value))
                {
                    return;
                }
                _sweetSettings = value;
                _sweetSettings.HasChanged = true;
            }

        }


        public static AutoHide  AutoHide
        {
            get
            {
                return _autoHide;
            }
            set
            {
                _autoHide = value;
            }
        }

        public static bool PreloadTC
        {
            get { return _PreloadTC; }
            set { _PreloadTC = value; }
        }

        /// <summary>
        /// Small avatars are fixed at 32 by 32 pixels.
        /// </summary>
        public static int getSmallAvatarWidth()
        {
            return 32;
        }

        public static int getSmallAvatarHeigth()
        {
            return 32;
        }

        /// <summary>
        /// Normal and large sizes follow the primary screen's working area with integer division.
        /// For a 480 by 640 area, normal is 160 by 160 and large is 240 by 320.
        /// </summary>
        public static int getNormalAvatarWidth()
        {
            return Screen.PrimaryScreen.WorkingArea.Width / 3;
        }

        public static int getNormalAvatarHeight()
        {
            return Screen.PrimaryScreen.WorkingArea.Height / 4;   
        }

        public static int getLargeAvatarWidth()
        {
            return Screen.PrimaryScreen.WorkingArea.Width / 2;   
        }

        public static int getLargeAvatarHeight()
        {
            return Screen.PrimaryScreen.WorkingArea.Height / 2;   
        }
        #region Settings File Info
        
        /// <summary>
        /// Each file name is SettingFolder plus a fixed name. SettingFolder ends with a backslash,
        /// so plain concatenation gives a full path.
        /// </summary>
        public static string thumbInfFileName
        {
            get
            {
                return SettingFolder + "thumbnalInf1.0.0.xml";
            }
        }

        public static string contactInfFileName
        {
            get
            {
                return SettingFolder + "contactinf1.0.0.xml";
            }
        }

        public static string appInfFileName
        {
            get
            {
                return SettingFolder + "AppInf1.0.0.xml";
            }
        }

        public static string DefaultAppInfFileName
        {
            get
            {
                return SettingFolder + "AppInf1.0.0.default.xml";
            }
        }

        public static string DefaultQuickCallTreeFileName
        {
            get
            {
                return SettingFolder + "QuickCallTree1.0.0.default.xml";
            }
        }

        public static string quickCallTreeFileName
        {
            get
            {
                return SettingFolder + "QuickCallTree1.0.0.xml";
            }
        }
        
        public static string IconsFolder
        {
            get
            {
                return Path.Combine(Folders.MyDocumetsFolder(),"Icons");
            }
        }

        /// <summary>
        /// GetDirectoryName returns no trailing separator, so one is added. For a module at
        /// \App\Prog.exe this gives \App\, and SettingFolder becomes \App\Settings\.
        /// </summary>
        public static string ApplicationFolder
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName.ToString())+ @"\";
            }
        }

        public static int ColumThumbCount
        {
            get
            {
                return _columCount;
            }
            set
            {
                _columCount = value;
            }
        }

        public static int RowThumbCount
        {
            get
            {
                return _rowCount;
            }
            set
            {
                _rowCount = value;
            }
        }

        public static string SettingsFile
        {
            get
            {
                string fileName = SettingsProvider.SettingFolder + @"Settings.xml";
                return fileName;
            }
        }

        public static string DefaultSettingsFile
        {
            get
            {
                string fileName = SettingsProvider.SettingFolder + @"Settings.default.xml";
                return fileName;
            }      
        }

        /// <summary>
        /// The SMALL, MEDIUM and LARGE subfolders below also end with a backslash, so file names
        /// can be appended directly.
        /// </summary>
        public static string ThumbnalFolder
        {
            get
            {
                string resultStr = ApplicationFolder + @"THUMBS\";
                return resultStr;
            }
        }

        public static string SmallThumbFolder
        {
            get
            {
                string resultStr = ThumbnalFolder + @"SMALL\";
                return resultStr;
            }
        }

        public static string NormalThumbFolder
        {
            get
            {
                string resultStr = ThumbnalFolder + @"MEDIUM\";
                return resultStr;
            }
        }

        public static string LargeThumbFolder
        {
            get
            {
                string resultStr = ThumbnalFolder + @"LARGE\";
                return resultStr;
            }
        }

        public static string SettingFolder
        {
            get
            {
                string resultStr = ApplicationFolder + @"Settings\";
                return resultStr;
            }
        }

        #endregion

 
        /// <summary>
        /// Protected so the class cannot be created from outside; every member is static.
        /// </summary>
        protected SettingsProvider()
        {
        }

        #region IO ThumbInf Setting

        /// <summary>
        /// Only items whose IsStorable is true are saved. Dictionary keys are not written
        /// separately, because loading rebuilds them from each item's Key.
        /// </summary>
        public static void SaveThumbInf(ThumbDictonary thumbDictonary)
        {
            List<ThumbItem> forSaveList = new List<ThumbItem>();
            foreach (string key in thumbDictonary.Keys)
            {
                if (thumbDictonary[key].IsStorable)
                {
                    forSaveList.Add(thumbDictonary[key]);
                }
            }
            // Creates the Settings folder on first save, before the backup copy and the FileStream
            // need it.
            if (!Directory.Exists(Path.GetDirectoryName(thumbInfFileName)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(thumbInfFileName));
            }

            // Copies the current file to its .bak name before overwriting it. A missing file on
            // first save is ignored. Other errors are shown in a dialog, and the save goes on.
            try
            {
                FileBacker.MakeBackFile(thumbInfFileName);
            }
            catch (FileNotFoundException)
            {
            }
            catch (Exception ex)
            {
                MivaTroEnviromentConfig.DialogHelper.ShowDialogException(ex, SpeedDial.Properties.Resources.DebugId);
            }
            {
                XmlSerializer xmlSerializer = null;
                FileStream fileWriteStream = null;
                try
                {
                    xmlSerializer = new XmlSerializer(typeof(List<ThumbItem>));
                    // FileMode.Create truncates an existing file. If serialization throws, the
                    // stream is still closed, the exception reaches the caller, and the .bak copy
                    // made above is left in place.
                    fileWriteStream = new FileStream(thumbInfFileName, FileMode.Create, FileAccess.ReadWrite);
                    xmlSerializer.Serialize(fileWriteStream, forSaveList);
                }
                finally
                {
                    if (fileWriteStream != null) fileWriteStream.Close();
                }
            }

        }

        /// <summary>
        /// Renames the thumbnail file to a .Removed name. Any earlier copy with that name is
        /// deleted first so Move can succeed. After this, LoadThumbInf finds no file and returns an
        /// empty dictionary. Errors, such as no file to move, are shown in a dialog and not thrown.
        /// </summary>
        internal static void RemoveThumbInfFile()
        {
            try
            {
                File.Delete(SettingsProvider.thumbInfFileName + ".Removed");
                File.Move(SettingsProvider.thumbInfFileName, SettingsProvider.thumbInfFileName + ".Removed");
            }
            catch (Exception ex)
            {
                MivaTroEnviromentConfig.DialogHelper.ShowDialogException(ex, SpeedDial.Properties.Resources.DebugId);
            }
        }

        public static ThumbDictonary LoadThumbInf()
        {
            // Loading from file name is thumbInfFileName or backFileTumbInf
            ThumbDictonary thumbDictonary = new ThumbDictonary();
            string targetFileName = thumbInfFileName;
            try
            {
                // A missing main file yields an empty dictionary without looking at the backup.
                if (!File.Exists(thumbInfFileName))
                {
                    return thumbDictonary;
                }
                LoadThumbInf(thumbDictonary, targetFileName);
            }
            catch (Exception originalEx)
            {
                try
                {
                    // Removes whatever the failed read had added before loading the backup, for
                    // example thumbnalInf1.0.0.xml.bak.
                    thumbDictonary.Clear();
                    LoadThumbInf(thumbDictonary, FileBacker.GetBackFileName(targetFileName));
                }
                catch (Exception )
                {
                    // The exception wrapped here is the one from the main file, not the one from
                    // the backup.
                    throw new ErrorLoadingSettingsException(originalEx);
                }
            }
            return thumbDictonary;
        }

        /// <summary>
        /// Each entry is stored under its item's Key. The stream is closed whether deserialization
        /// succeeds or not.
        /// </summary>
        private static void LoadThumbInf(ThumbDictonary thumbDict, string targetFileName)
        {
            FileStream fileReadStream = null;
            try
            {
                fileReadStream = new FileStream(targetFileName, FileMode.Open, FileAccess.Read);
                XmlSerializer xmlSerializer = null;
                xmlSerializer = new XmlSerializer(typeof(List<ThumbItem>));
                List<ThumbItem> loadedList = (List<ThumbItem>)xmlSerializer.Deserialize(fileReadStream);
                foreach (ThumbItem thumbItem in loadedList)
                {
                    thumbDict[thumbItem.Key] = thumbItem;
                }
            }
            finally
            {
                if (fileReadStream != null) fileReadStream.Close();
            }
        }

        #endregion

        #region IO Setting

        /// <summary>
        /// Unlike LoadThumbInf, this tries no backup. Any failure, including one from the default
        /// file, is wrapped in ErrorLoadingSettingsException.
        /// </summary>
        public static void Load()
        {
            try
            {
                if (File.Exists(SettingsProvider.SettingsFile))
                {
                    SettingsXmlParser.Load(SettingsProvider.SettingsFile);
                }
                else
                {
                    LoadDefault();
                }
            }
            catch (Exception ex)
            {
                throw new ErrorLoadingSettingsException(ex);
            } 
        }

        /// <summary>
        /// Uses the default settings file when it exists. Otherwise SetDefault runs, which resets
        /// only the column and row counts, and every other setting keeps its current value.
        /// </summary>
        public static void LoadDefault()
        {
            if (File.Exists(SettingsProvider.DefaultSettingsFile))
            {
                SettingsXmlParser.Load(SettingsProvider.DefaultSettingsFile);
            }
            else
            {
                SetDefault();
            }
        }

        /// <summary>
        /// Writes the defaults into Settings.xml so they are what Load reads next time.
        /// </summary>
        public static void RestoreDefault()
        {
            LoadDefault();
            Save();
        }

        public static void Save()
        {

            try
            {
                // Backup failures are ignored, including a missing Settings.xml on first save.
                SpeedDial.Model.Storage.FileBacker.MakeBackFile(SettingsFile);
            }
            catch (Exception )
            {

            }
            // Writes to Settings.xml.tmp first, after removing any leftover temp file.
            // Settings.xml is replaced only after SettingsXmlParser.Save returns, so a failed
            // write leaves the old file in place.
            string tempFileName =SpeedDial.Model.Storage.FileBacker.GetSavingTempFileName(SettingsFile);
            if (File.Exists(tempFileName)) File.Delete(tempFileName);
            SettingsXmlParser.Save(tempFileName);
            // File.Move fails when the target exists, so the old file is deleted first.
            if (File.Exists(SettingsFile)) File.Delete(SettingsFile);
            File.Move(tempFileName, SettingsFile);
        }
        public static void SetDefault()
        {
            _columCount = 3;
            _rowCount = 3;
        }
        #endregion


        public static bool IsGridShow
        {
            get
            {
                return _isGridShow;
            }
            set
            {
                _isGridShow = value;
            }
        }

        public static System.Drawing.Color GridBackGroundColor
        {
            get
            {
                return _gridBackGroundColor;
            }
            set
            {
                _gridBackGroundColor = value;
            }
        }

        public static System.Drawing.Color GridCellOverColor
        {
            get
            {
                return _gridCellOverColor;
            }
            set
            {
                _gridCellOverColor = value;
            }
        }

        public static System.Drawing.Color GridLineColor
        {
            get {
                return _gridColorLine;
            }
            set {
                _gridColorLine = value;
            }
        }

        public static System.Drawing.Color GridTextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
            }
        }

        public static string GridFontName
        {
            get
            {
                return _gridFontName;
            }
            set
            {
                _gridFontName = value;
            }
        }

        /// <summary>
        /// Backed by _gridTextSize.
        /// </summary>
        public static int GridFontSize
        {
            get
            {
                return _gridTextSize;
            }
            set
            {
                _gridTextSize = value;
            }
        }

        public static GridActions GridActions
        {
             get
            {
                return _GridActions;
            }
            set
            {
                _GridActions = value;
            }

        }
        
    }

    /// <summary>
    /// Wraps the EnableSweet flag with a HasChanged marker. The marker is set when the flag
    /// actually changes or when SettingsProvider stores a new instance, and nothing in this class
    /// clears it.
    /// </summary>
    public class SweetSettings : ICloneable
    {
        private bool _hasChanged = false;
        protected bool _EnableSweet;
        public SweetSettings(bool enableSweet)
        {
            _EnableSweet = enableSweet;
        }

        public bool EnableSweet
        { 
            get
            {
                return _EnableSweet;
            }
            set
            {
                if (_EnableSweet != value)
                {
                    HasChanged = true;
                }
                _EnableSweet = value;
            }
        }

        public  bool HasChanged
        {
            get
            {
                return _hasChanged;
            }
            set
            {
                _hasChanged = value;
            }
        }

        /// <summary>
        /// Compares only EnableSweet and ignores HasChanged; a null target is unequal. This is an
        /// overload and does not override object.Equals.
        /// </summary>
        public bool Equals(SweetSettings target)
        {
            if (target == null) return false;
            return (EnableSweet == target.EnableSweet);
        }

        /// <summary>
        /// A shallow copy that includes HasChanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }



    /// <summary>
    /// Holds two grid options, double-click activation and auto-hide. Empty, with (false, true), is
    /// the state IsEmpty checks for.
    /// </summary>
    public class GridActions : ICloneable 
    {
        public GridActions(bool ActionByDoubleClick, bool AutoHide) {
            this.ActionByDoubleClick = ActionByDoubleClick;
            this.AutoHide  = AutoHide;
        }
        /// <summary>
        /// Returns a copy so callers can edit it without altering Empty.
        /// </summary>
        public static GridActions CreateEmpty() {
            return Empty.Clone() as GridActions;
        }

        public bool IsEmpty { get { return Equals(Empty); } }
        /// <summary>
        /// Compares field by field when obj is a GridActions. Any other object, or null, goes to
        /// object.Equals, which compares references and so returns false.
        /// </summary>
        public override bool Equals(object obj) {
            GridActions ga = obj as GridActions;
            if (ga != null) {
                return ga.ActionByDoubleClick == ActionByDoubleClick &&
                    ga.AutoHide == AutoHide;

            }

            return base.Equals(obj);

        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Although declared after the members that use it, it is set during type initialization,
        /// before CreateEmpty or IsEmpty can run.
        /// </summary>
        public static readonly GridActions Empty = new GridActions(false, true);
        public bool ActionByDoubleClick;
        public bool AutoHide;
    }

    public  class AutoHide
    {
        public bool Enable ;
        /// <summary>
        /// Enable starts false and MilSeconds starts at 0 until set.
        /// </summary>
        public long MilSeconds;
    }

    public class BackGroundImageSettings
    {
        public void SetSystemWaterMark()
        {
            ImageFileName = ThumbnalManager.SmartResourceSigns.SystemWaterMarkImageKey;
        }

        /// <summary>
        /// Compares the effective name, so it is also true when nothing is stored and
        /// DefaultImageFileName equals the watermark key.
        /// </summary>
        public bool IsSystemWaterMark()
        {
            return (ImageFileName == ThumbnalManager.SmartResourceSigns.SystemWaterMarkImageKey);
        }

        public string DefaultImageFileName;
        private string _ImageFileName;
        /// <summary>
        /// A non-empty stored name wins. A null or empty name, including one set explicitly, falls
        /// back to DefaultImageFileName.
        /// </summary>
        public string ImageFileName
        {
            get
            {
                if (!string.IsNullOrEmpty(_ImageFileName))
                {
                    return _ImageFileName;
                }
                else
                {
                    return DefaultImageFileName;
                }
            }
            set
            {
                _ImageFileName = value;
            }
        }

    }

}
