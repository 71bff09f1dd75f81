/*
 * Saves the application settings held in the static SettingsProvider to an XML file and restores
 * them. Save writes one root element holding, in order, the grid section, grid actions, auto-hide,
 * sweep options and the auto-run flag. Load walks a forward-only reader through the same sequence,
 * so the two must stay in step whenever an element is added or moved. Required elements are read
 * with ReadStartElement, which throws when the current element has another name; optional ones are
 * read only after checking the reader's current Name. A missing optional section leaves the
 * SettingsProvider values untouched, except a missing grid-actions section, which resets them to
 * empty.
 */
namespace SpeedDial.Model.Setting
{
    using System.IO;
    using System.Xml;
    using SpeedDial.Model.CallStruct;
    using System;

    /// <summary>
    /// All members are static and read or write SettingsProvider directly, so the class holds no
    /// per-instance state; the XML names at the bottom define the file format.
    /// </summary>
    public class SettingsXmlParser
    {
        /// <summary>
        /// save file in path fileName
        /// </summary>
        public static void Save(string fileName)
        {
            // if direcoty not exist -- create direcory
            if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(fileName)))
            {
                // GetDirectoryName strips the file part. For a bare file name without a folder it
                // returns an empty string, which CreateDirectory rejects with an exception, so
                // fileName must include a folder.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName));
            }

            // create for save settings settings
            XmlWriterSettings settings = new XmlWriterSettings();
            {
                // Indentation only changes layout; Load sets IgnoreWhitespace, so the added
                // whitespace never shows up as nodes when it checks element names.
                settings.Indent = true;
            }

            // open file to onwriting
            var xmlWriter = XmlWriter.Create(fileName, settings);

            xmlWriter.WriteStartElement(XML_ROOT_TAG);
            WriteGridSettings(xmlWriter);
            WriteGridActions(xmlWriter);
            WriteAutoHide(xmlWriter);
            WriteSweepSettings(xmlWriter);
            WriteAutoRunSettings(xmlWriter);
            xmlWriter.WriteEndElement();
            // Close flushes the buffered output and closes the file; until it runs, the file on
            // disk may be incomplete.
            xmlWriter.Close();
            xmlWriter = null;
        }
        /// <summary>
        /// Writes Enable before MilSeconds, the order ReadAutoHide requires.
        /// </summary>
        private static void WriteAutoHide(XmlWriter xmlWriter)
        {
            // A delay of zero or less omits the whole section, so such a value is never saved; on
            // load, the current AutoHide values then stay as they are.
            if (SettingsProvider.AutoHide.MilSeconds > 0)
            {
                xmlWriter.WriteStartElement(XML_AUTOHIDE_TAG);

                xmlWriter.WriteStartElement(XML_AUTOHIDE_ENABLE_TAG);
                // WriteValue on a bool emits lowercase true or false, which bool.Parse in
                // ReadAutoHide accepts because it ignores case.
                xmlWriter.WriteValue(SettingsProvider.AutoHide.Enable);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement(XML_AUTOHIDE_MILSECONDS_TAG);
                xmlWriter.WriteValue(SettingsProvider.AutoHide.MilSeconds);
                xmlWriter.WriteEndElement();


                xmlWriter.WriteEndElement();
            }
        }
        /// <summary>
        /// Runs only when the reader sits on the top-level AutoHide element; the same name inside
        /// GridActions has already been consumed by ReadGridActions, so it never reaches this
        /// method.
        /// </summary>
        private static void ReadAutoHide(XmlReader xmlReader)
        {
            if (xmlReader.Name == XML_AUTOHIDE_TAG)
            {
                xmlReader.ReadStartElement(XML_AUTOHIDE_TAG);

                xmlReader.ReadStartElement(XML_AUTOHIDE_ENABLE_TAG);
                SettingsProvider.AutoHide.Enable = bool.Parse(xmlReader.ReadString());
                xmlReader.ReadEndElement();

                xmlReader.ReadStartElement(XML_AUTOHIDE_MILSECONDS_TAG);
                // long.Parse throws FormatException or OverflowException on bad text; the
                // exception passes through Load's finally to its caller.
                SettingsProvider.AutoHide.MilSeconds = long.Parse(xmlReader.ReadString());
                xmlReader.ReadEndElement();
                // Closes the AutoHide section itself after its two children.
                xmlReader.ReadEndElement();
            }
        }
        /// <summary>
        /// An empty GridActions writes nothing; ReadGridActions turns a missing section back into
        /// an empty one, so emptiness survives a save and load.
        /// </summary>
        private static void WriteGridActions(XmlWriter xmlWriter)
        {
            // write grid actions
            if (!SettingsProvider.GridActions.IsEmpty)
            {
                xmlWriter.WriteStartElement(XML_GRIDACTIONSSETTINGS_TAG);
                xmlWriter.WriteStartElement(XML_GA_AUTOHIDE_TAG);
                xmlWriter.WriteValue(SettingsProvider.GridActions.AutoHide);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement(XML_DOUBLECLICK_TAG);
                xmlWriter.WriteValue(SettingsProvider.GridActions.ActionByDoubleClick);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }

        }

        private static void ReadGridActions(XmlReader xmlReader)
        {
            // The children must come as AutoHide, then DoubleClick; ReadStartElement throws on any
            // other order.
            if ((xmlReader.Name == XML_GRIDACTIONSSETTINGS_TAG))
            {
                xmlReader.ReadStartElement(XML_GRIDACTIONSSETTINGS_TAG);
                xmlReader.ReadStartElement(XML_GA_AUTOHIDE_TAG);
                SettingsProvider.GridActions.AutoHide = Boolean.Parse(xmlReader.ReadString());
                xmlReader.ReadEndElement();
                xmlReader.ReadStartElement(XML_DOUBLECLICK_TAG);
                SettingsProvider.GridActions.ActionByDoubleClick = Boolean.Parse(xmlReader.ReadString());
                xmlReader.ReadEndElement();
                xmlReader.ReadEndElement();
            }
            else
            {
                // A missing section replaces GridActions with a fresh empty instance instead of
                // keeping the current values, unlike the other optional sections.
                SettingsProvider.GridActions = GridActions.CreateEmpty();
            }
        }

        private static void WriteAutoRunSettings(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_MIVATROAUTORUN_TAG);
            // PreloadTC.ToString() gives True or False with a capital letter; Load compares
            // against true.ToString(), so the value round-trips, and any other text loads as
            // false.
            xmlWriter.WriteString(SettingsProvider.PreloadTC.ToString());
            xmlWriter.WriteEndElement();            
        }

        private static void WriteSweepSettings(XmlWriter xmlWriter)
        {
            // Null sweep settings write no element; Load then keeps whatever SweetSettings already
            // holds.
            if (SettingsProvider.SweetSettings == null)
            {
                return;
            }
            xmlWriter.WriteStartElement(XML_SWEEPSETTINGS_TAG);
            xmlWriter.WriteStartElement(XML_SWEEP_ENABLE_TAG);
            // Written as True or False through ToString, matching the exact string comparison in
            // Load.
            xmlWriter.WriteString(SettingsProvider.SweetSettings.EnableSweet.ToString());
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// write settings files in xml file open by xmlWriter
        /// </summary>
        /// <param name="xmlWriter">xml file</param>
        private static void WriteGridSettings(XmlWriter xmlWriter)
        {
            // Opens the Grid element. Everything up to WriteGridBackGroundImage stays inside it,
            // and Load closes it only after reading the background image.
            xmlWriter.WriteStartElement(XML_GRID_TAG);
            xmlWriter.WriteStartElement(XML_COLUMCOUNT_TAG);
            // Column and row counts are always written, and Load requires them, reading each with
            // int.Parse.
            xmlWriter.WriteString(SettingsProvider.ColumThumbCount.ToString());
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement(XML_ROWCOUNT_TAG);
            xmlWriter.WriteString(SettingsProvider.RowThumbCount.ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_GRIDSHOW_TAG);
            xmlWriter.WriteValue(SettingsProvider.IsGridShow);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_BACKGROUNDCOLOR_TAG);
            // Colors are stored as eight hex digits of their ARGB value. Opaque red, 0xFFFF0000,
            // is written as FFFF0000; Load parses it with HexNumber into the negative int -65536,
            // which Color.FromArgb turns back into the same color.
            xmlWriter.WriteString(SettingsProvider.GridBackGroundColor.ToArgb().ToString("X8"));
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement(XML_GRIDLINECOLOR_TAG);
            xmlWriter.WriteString(SettingsProvider.GridLineColor.ToArgb().ToString("X8"));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_GRIDCELLOVERCOLOR_TAG);
            // Always written here, but Load reads it only if present and keeps the current color
            // otherwise.
            xmlWriter.WriteString(SettingsProvider.GridCellOverColor.ToArgb().ToString("X8"));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_TEXTCOLOR_TAG);
            xmlWriter.WriteString(SettingsProvider.GridTextColor.ToArgb().ToString("X8"));
            xmlWriter.WriteEndElement();

            // Font name, size and style are written only when a font name is set; Load keys the
            // whole group on the FontName element.
            if (SettingsProvider.GridFontName != null)
            {
                xmlWriter.WriteStartElement(XML_FONTNAME_TAG);
                xmlWriter.WriteString(SettingsProvider.GridFontName);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement(XML_FONTSIZE_TAG);
                xmlWriter.WriteValue(SettingsProvider.GridFontSize);
                xmlWriter.WriteEndElement();

                // Regular style is left out; Load reads a style only when the next element has the
                // font-style tag and leaves GridFontStyle unchanged otherwise.
                if (SettingsProvider.GridFontStyle != System.Drawing.FontStyle.Regular)
                {
                    // Style writing is shared with QuickCallTreeXMLParser, whose ReadFontStyle
                    // reads it back in Load.
                    QuickCallTreeXMLParser.WriteFontStyle(xmlWriter, SettingsProvider.GridFontStyle);
                }

            }

            // Written last inside Grid, after the font group, because Load looks for the image
            // element only at that point.
            WriteGridBackGroundImage(xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Write Grig Background Image Settings
        /// </summary>
        /// <param name="xmlWriter"></param>
        protected static void WriteGridBackGroundImage(XmlWriter xmlWriter)
        {
            // There are two layouts. Child DefaultFile and File elements are written when a custom
            // file is set and differs from the default. Otherwise the default name is written as
            // bare text. Load tells them apart by whether a child element comes first.
            if (!string.IsNullOrEmpty(SettingsProvider.GridBackGroundImageSettings.ImageFileName) ||
                !string.IsNullOrEmpty(SettingsProvider.GridBackGroundImageSettings.DefaultImageFileName))
            {
                // Reached when at least one name is set; with both empty no element is written,
                // and Load keeps the current image settings.
                xmlWriter.WriteStartElement(XML_BACKGROUNDIMAGE_TAG);

                // Example: default a.png with file b.png writes DefaultFile a.png, then File
                // b.png. A file equal to the default, or an empty file, falls to the bare-text
                // branch. An empty default with file b.png writes only File b.png.
                if ((SettingsProvider.GridBackGroundImageSettings.DefaultImageFileName !=
                    SettingsProvider.GridBackGroundImageSettings.ImageFileName) &&
                    (!string.IsNullOrEmpty(SettingsProvider.GridBackGroundImageSettings.ImageFileName)))
                {
                    // This branch can run with an empty default; DefaultFile is then skipped and
                    // File is the first child.
                    if (!string.IsNullOrEmpty(SettingsProvider.GridBackGroundImageSettings.DefaultImageFileName))
                    {
                        xmlWriter.WriteStartElement(XML_BGIMG_DEFAULT_TAG);
                        xmlWriter.WriteValue(SettingsProvider.GridBackGroundImageSettings.DefaultImageFileName);
                        xmlWriter.WriteEndElement();
                    }
                    if (!string.IsNullOrEmpty(SettingsProvider.GridBackGroundImageSettings.ImageFileName))
                    {
                        xmlWriter.WriteStartElement(XML_BGIMG_TAG);
                        xmlWriter.WriteValue(SettingsProvider.GridBackGroundImageSettings.ImageFileName);
                        xmlWriter.WriteEndElement();
                    }
                }
                else
                {
                    // Here ImageFileName is empty or equal to the default, so only the default
                    // name is written; on load, ImageFileName keeps whatever a new
                    // BackGroundImageSettings holds.
                    xmlWriter.WriteValue(SettingsProvider.GridBackGroundImageSettings.DefaultImageFileName);
                }

                xmlWriter.WriteEndElement();

            }
        }

        /// <summary>
        /// Read Grig Background Image Settings
        /// </summary>
        /// <param name="xmlReader"></param>
        protected static void ReadGridBackGroundImageSettings(XmlReader xmlReader)
        {
            if (xmlReader.Name == XML_BACKGROUNDIMAGE_TAG)
            {
                // A fresh object replaces the current settings whole, so any name not in the file
                // is not carried over from the previous settings.
                var imageSettings = new BackGroundImageSettings();
                xmlReader.ReadStartElement(XML_BACKGROUNDIMAGE_TAG);
                // Without a default name the custom File comes first.
                if (xmlReader.Name == XML_BGIMG_DEFAULT_TAG || xmlReader.Name == XML_BGIMG_TAG)
                {
                    if (xmlReader.Name == XML_BGIMG_DEFAULT_TAG)
                    {
                        xmlReader.ReadStartElement(XML_BGIMG_DEFAULT_TAG);
                        imageSettings.DefaultImageFileName = xmlReader.ReadString();
                        xmlReader.ReadEndElement();
                    }
                    // Checked separately from DefaultFile, so a DefaultFile alone or a File alone
                    // is accepted.
                    if (xmlReader.Name == XML_BGIMG_TAG)
                    {
                        xmlReader.ReadStartElement(XML_BGIMG_TAG);
                        imageSettings.ImageFileName = xmlReader.ReadString();
                        xmlReader.ReadEndElement();
                    }
                }
                else
                {
                    // Bare-text layout: ReadString takes the text content as the default name and
                    // stops at the end tag.
                    imageSettings.DefaultImageFileName = xmlReader.ReadString();
                }

                // Closes BackgroundImage; the assignment below happens only if every read above
                // succeeded.
                xmlReader.ReadEndElement();
                SettingsProvider.GridBackGroundImageSettings = imageSettings;
            }
        }

        /// <summary>
        /// load file from path fileName to speed dial data structure
        /// </summary>
        public static void Load(string fileName)
        {
            // IgnoreWhitespace drops the indentation Save writes, so after each ReadEndElement the
            // reader lands directly on the next element and the Name checks see its tag.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;

            XmlReader xmlReader = null;
            // open file 
            try
            {
                // Each value goes into SettingsProvider as soon as it is read, so an exception
                // partway through leaves the earlier ones applied; the finally only closes the
                // reader, and the exception reaches the caller.
                xmlReader = XmlReader.Create(fileName, settings);

                // Root and Grid are required; a file with another root element fails here with an
                // XmlException.
                xmlReader.ReadStartElement(XML_ROOT_TAG);

                xmlReader.ReadStartElement(XML_GRID_TAG);

                // get number of cells in grid width ( column thumb count)
                xmlReader.ReadStartElement(XML_COLUMCOUNT_TAG);
                SettingsProvider.ColumThumbCount = int.Parse(xmlReader.ReadString());
                xmlReader.ReadEndElement();

                // get count cells in grid height ( rows thumb count)
                xmlReader.ReadStartElement(XML_ROWCOUNT_TAG);
                SettingsProvider.RowThumbCount = int.Parse(xmlReader.ReadString());
                xmlReader.ReadEndElement();

                // is show cells
                if (xmlReader.Name == XML_GRIDSHOW_TAG)
                {
                    xmlReader.ReadStartElement(XML_GRIDSHOW_TAG);
                    // ReadContentAsBoolean accepts XML booleans such as true, false, 1 or 0,
                    // unlike the bool.Parse used for other flags.
                    SettingsProvider.IsGridShow = xmlReader.ReadContentAsBoolean();
                    xmlReader.ReadEndElement();
                }

                // HexNumber allows hex digits only, without a 0x prefix, which matches the X8
                // strings Save writes.
                const System.Globalization.NumberStyles hexStyle = System.Globalization.NumberStyles.HexNumber;
                
                
                xmlReader.ReadStartElement(XML_BACKGROUNDCOLOR_TAG);
                var bgColor = int.Parse(xmlReader.ReadString(), hexStyle);
                // get grid's backgruond color
                SettingsProvider.GridBackGroundColor = System.Drawing.Color.FromArgb(bgColor);
                xmlReader.ReadEndElement();

                xmlReader.ReadStartElement(XML_GRIDLINECOLOR_TAG);
                var gridLine = int.Parse(xmlReader.ReadString(), hexStyle);
                // get grid's line color
                SettingsProvider.GridLineColor = System.Drawing.Color.FromArgb(gridLine);
                xmlReader.ReadEndElement();

                if (xmlReader.Name == XML_GRIDCELLOVERCOLOR_TAG)
                {
                    xmlReader.ReadStartElement(XML_GRIDCELLOVERCOLOR_TAG);
                    var cellOverColor = int.Parse(xmlReader.ReadString(), hexStyle);
                    SettingsProvider.GridCellOverColor = System.Drawing.Color.FromArgb(cellOverColor);
                    xmlReader.ReadEndElement();
                }

                xmlReader.ReadStartElement(XML_TEXTCOLOR_TAG);
                int gridTextColor = int.Parse(xmlReader.ReadString(), hexStyle);
                SettingsProvider.GridTextColor = System.Drawing.Color.FromArgb(gridTextColor);
                xmlReader.ReadEndElement();

                // The font group is optional as a whole, but once FontName is present, FontSize
                // must follow it.
                if (xmlReader.Name == XML_FONTNAME_TAG)
                {
                    xmlReader.ReadStartElement(XML_FONTNAME_TAG);
                    SettingsProvider.GridFontName = xmlReader.ReadString();
                    xmlReader.ReadEndElement();

                    xmlReader.ReadStartElement(XML_FONTSIZE_TAG);
                    SettingsProvider.GridFontSize = int.Parse(xmlReader.ReadString());
                    xmlReader.ReadEndElement();

                    if (xmlReader.Name == QuickCallTreeXMLParser.XML_FONT_STYLE_ITEM_TAG)
                    {
                        SettingsProvider.GridFontStyle = QuickCallTreeXMLParser.ReadFontStyle(xmlReader);
                    }

                }

                //Grid Item Back Ground Image
                ReadGridBackGroundImageSettings(xmlReader);
                // Closes Grid; any unread child left inside it makes ReadEndElement throw.
                xmlReader.ReadEndElement();

                // The sections after Grid are read in Save's order; each reader checks the current
                // name first, so a missing section is skipped.
                ReadGridActions(xmlReader);
                ReadAutoHide(xmlReader);

                if (xmlReader.Name == XML_SWEEPSETTINGS_TAG)
                {
                    // A new object, built with the argument true, replaces the current one before
                    // the flag is read, so only EnableSweet comes from the file.
                    SettingsProvider.SweetSettings = new SweetSettings(true);
                    xmlReader.ReadStartElement(XML_SWEEPSETTINGS_TAG);
                    xmlReader.ReadStartElement(XML_SWEEP_ENABLE_TAG);
                    var sweepEnable = xmlReader.ReadString();
                    // Exact comparison with True: lowercase true or any other text loads as false.
                    SettingsProvider.SweetSettings.EnableSweet = (sweepEnable == true.ToString());
                    xmlReader.ReadEndElement();
                    xmlReader.ReadEndElement();
                }

                if (xmlReader.Name == XML_MIVATROAUTORUN_TAG)
                {
                    xmlReader.ReadStartElement(XML_MIVATROAUTORUN_TAG);
                    var autoRun = xmlReader.ReadString();
                    SettingsProvider.PreloadTC = (autoRun == true.ToString());
                    xmlReader.ReadEndElement();
                }

                
                // Closes the root; an unexpected element after the known sections causes an
                // XmlException here.
                xmlReader.ReadEndElement();
            }
            finally
            {
                // Null when XmlReader.Create itself threw, for example on a missing file.
                if (xmlReader != null)
                    xmlReader.Close();
                xmlReader = null;
            }
        }
        #region XML Names
        /// <summary>
        /// These element names are the file format; changing one makes existing files fail to load,
        /// or makes Load skip that section.
        /// </summary>
        private static string XML_ROOT_TAG = "Settings";
        private static string XML_GRID_TAG = "Grid";
        private static string XML_GRIDSHOW_TAG = "ShowGrid";
        private static string XML_COLUMCOUNT_TAG = "ColumCount";
        private static string XML_ROWCOUNT_TAG = "RowCount";

        private static string XML_BACKGROUNDCOLOR_TAG = "BackGroundColor";
        private static string XML_GRIDLINECOLOR_TAG = "GridLineColor";
        private static string XML_TEXTCOLOR_TAG = "TextColor";

        private static string XML_FONTSIZE_TAG = "FontSize";
        private static string XML_FONTNAME_TAG = "FontName";

        private static string XML_BACKGROUNDIMAGE_TAG = "BackgroundImage";
        private static string XML_BGIMG_DEFAULT_TAG = "DefaultFile";
        private static string XML_BGIMG_TAG = "File";

        private static string XML_GRIDCELLOVERCOLOR_TAG = "GridCellOverColor";
        private static string XML_SWEEPSETTINGS_TAG = "SweepOptions";

        private static string XML_GRIDACTIONSSETTINGS_TAG = "GridActions";
        /// <summary>
        /// Same text as XML_AUTOHIDE_TAG. The two are told apart only by position: this one is a
        /// child of GridActions, the other is top-level.
        /// </summary>
        private static string XML_GA_AUTOHIDE_TAG = "AutoHide";
        private static string XML_DOUBLECLICK_TAG = "DoubleClick";

        private static string XML_SWEEP_ENABLE_TAG = "SweepEnable";

        private static string XML_MIVATROAUTORUN_TAG = "MivaTroAutoRun";
        private static string XML_AUTOHIDE_TAG = "AutoHide";
        private static string XML_AUTOHIDE_ENABLE_TAG = "Enable";
        private static string XML_AUTOHIDE_MILSECONDS_TAG = "MilSeconds";

        #endregion
    }
}
