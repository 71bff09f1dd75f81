/*
 * Saves a QuickCallTree to an XML file with XmlWriter and loads it back with XmlReader, rebuilding
 * folders, contact items and shell items. Saving walks the tree recursively. Each folder writes
 * its name, image key, own appearance, child appearance, placement and child list. Contact and
 * application leaves store only an IdInf attribute, their appearance and their placement. Loading
 * reads the same elements in the same fixed order and checks the current node's name to tell
 * whether an optional element is present. It looks up each leaf's id in the given data sources, so
 * any change to the write order must be matched in the read methods.
 */
using System;
using System.Drawing;
using System.Xml;
using System.IO;
using SpeedDial.DataValue;
using SpeedDial.Model.ContactCallInf;
using SpeedDial.Model.ShellCallInf;
using SpeedDial.Shell.DataValue;

namespace SpeedDial.Model.CallStruct
{
    public class QuickCallTreeXMLParser
    {

        /// <summary>
        /// The writer and the reader share the tag and attribute names below, and the reader
        /// matches them exactly. Renaming one changes the file format, and files saved with the old
        /// name no longer load.
        /// </summary>
        private static string XML_ROOT_TAG = "QuickCallTree";

        #region Items Tags
        private static string XML_FOLDER_NODE_TAG = "FolderNode";

        private static string XML_FOLDER_NAME_TAG = "Name";

        private static string XML_FOLDER_IMAGEKEY_TAG = "ImageKey";

        /// <summary>
        /// Childs is the list element of the root and of every folder. ReadChilds stops on its end
        /// tag.
        /// </summary>
        private static string XML_CHILD_ITEMS_TAG = "Childs";

        private static string XML_CONTACT_NODE_TAG = "ContactNode";

        private static string XML_APPLICATION_NODE_TAG = "ApplicationNode";

        /// <summary>
        /// SystemState is recognised only while loading, where it is skipped whole. No write method
        /// here produces it.
        /// </summary>
        private static string XML_SYSTEMSTATE_NODE_TAG = "SystemState";

        /// <summary>
        /// IdInf is an attribute on ContactNode and ApplicationNode, not a child element, so it is
        /// read from the start tag before the reader moves inside.
        /// </summary>
        private static string XML_ITEM_ID_ATTR = "IdInf";

        #endregion

        #region Apperance Tags
        private static string XML_APPEARANCE_TAG = "Appearance";

        private static string XML_APPEARANCECHILDS_TAG = "AppearanceChild";

        private static string XML_VERTICALDOCK = "VerticalDock";

        private static string XML_HORIZONTALDOCK = "HorizontalDock";
        
        private static string XML_TEXTDOCK_TAG = "TextDock";

        private static string XML_TEXTOPTIONS_TAG = "TextOption";

        private static string XML_IMAGEOPTIONS_TAG = "ImageOption";

        private static string XML_IMAGEDOCK_TAG = "ImageDock";

        private static string XML_INNERSPACE_TAG = "InnerSpace";

        private static string XML_IMAGEINNERSPACE_TAG = "ImageInnerSpace";

        private static string XML_TEXTINNERSPACE_TAG = "TextInnerSpace";
        
        private static string XML_FONTSIZE_TAG = "FontSize";

        private static string XML_FONT_INFO_TAG = "FontInfo";

        private static string XML_FONT_NAME_TAG = "FontName";

        /// <summary>
        /// XML_FONT_STYLE_TAG and XML_FONT_STYLE_ITEM_TAG hold the same text, so a style list is
        /// FontStyle items nested in a FontStyle element. ReadFontStyle relies on this when it
        /// decides where the list ends.
        /// </summary>
        private static string XML_FONT_STYLE_TAG = "FontStyle";

        public static string XML_FONT_STYLE_ITEM_TAG = "FontStyle";
        #endregion

        #region PlanarInfo
        private static string XML_PLANARINFO_TAG = "PlanarInf";

        private static string XML_XPosition_TAG = "X";

        private static string XML_YPosition_TAG = "Y";

        /// <summary>
        /// SubMaxX and SubMaxY are optional in the file. They are written only when positive and
        /// read only when their element is the current node.
        /// </summary>
        private static string XML_XMax_TAG = "SubMaxX";

        private static string XML_YMax_TAG = "SubMaxY";
        
        #endregion

        #region OutPut
        /// <summary>
        /// Writes the root element, then the tree's two appearance blocks, its placement and its
        /// children, in exactly the order LoadQuickCallTree reads them. Default writer settings add
        /// no indentation, and the reader ignores whitespace, so layout does not matter.
        /// </summary>
        public static void SaveQuickCallTree(string fileName, QuickCallTree quickCallTree)
        {
            XmlWriter xmlWriter = XmlWriter.Create(fileName);

            xmlWriter.WriteStartElement(XML_ROOT_TAG);

            // The tree's own appearance, then its childs' one, which the loader reads back into
            // ApperanceChilds.
            WriteAppeareance(quickCallTree.AppearanceAbstractTreeItem, XML_APPEARANCE_TAG, xmlWriter);

            WriteAppeareance(quickCallTree.ApperanceChilds, XML_APPEARANCECHILDS_TAG, xmlWriter);

            WritePlanarInfo(quickCallTree.PlanarInfo, XML_PLANARINFO_TAG, xmlWriter);

            WriteChilds(quickCallTree, xmlWriter);

            xmlWriter.WriteEndElement();

            // Close flushes the writer's buffered output to the file. Without it the saved file
            // can be left incomplete.
            xmlWriter.Close();

            xmlWriter = null;
        }
    

        /// <summary>Записывает в поток массив дочерних объектов</summary>
        private static void WriteChilds(QuickCallTreeFolder quickCallTreeFolder, XmlWriter xmlWriter)
        {
            // Every folder level writes its own Childs element, so the lists nest. A folder with
            // no children produces a self-closing <Childs />, and ReadChilds checks for that case.
            xmlWriter.WriteStartElement(XML_CHILD_ITEMS_TAG);
            
            for (int i = 0; i < quickCallTreeFolder.Childs.Count; i++)
            {
                AbstractTreeItem currItem = quickCallTreeFolder.Childs[i];

                // Only folders, contact items and shell nodes pass these three tests. A child of
                // any other type is not written and is absent after a reload.
                if (currItem is QuickCallTreeFolder)
                {
                    QuickCallTreeFolder subFolder = (currItem as QuickCallTreeFolder);

                    // A folder has no id and is stored in full. Name and ImageKey come first
                    // because the reader requires these two elements before the appearance blocks.
                    xmlWriter.WriteStartElement(XML_FOLDER_NODE_TAG);

                    xmlWriter.WriteStartElement(XML_FOLDER_NAME_TAG);
                    
                    xmlWriter.WriteString(subFolder.Name);

                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(XML_FOLDER_IMAGEKEY_TAG);

                    xmlWriter.WriteString(subFolder.ImageKey);

                    xmlWriter.WriteEndElement();

                    // parent apprearance
                    WriteAppeareance(subFolder.AppearanceAbstractTreeItem, XML_APPEARANCE_TAG, xmlWriter);
 
                    // child apprearance
                    WriteAppeareance(subFolder.ApperanceChilds, XML_APPEARANCECHILDS_TAG, xmlWriter);

                    WritePlanarInfo(subFolder.PlanarInfo, XML_PLANARINFO_TAG, xmlWriter);

                    // The recursive call writes the nested folder's children inside its FolderNode
                    // before that element is closed.
                    WriteChilds(subFolder, xmlWriter);
                    
                    xmlWriter.WriteEndElement();
                }
                else if (currItem is ContactTreeItem)
                {
                    ContactTreeItem contactTreeItem = (currItem as ContactTreeItem);

                    // A contact leaf stores only the id of its ContactInf. On load, the contact is
                    // looked up again through IContactInfDataSource with this id.
                    WriteTreeNode(XML_CONTACT_NODE_TAG, contactTreeItem.ContactInf.Id, currItem.AppearanceAbstractTreeItem, 
                                                     currItem.PlanarInfo, xmlWriter);                    

               }
                else if (currItem is ShellCallTreeNode)
                {
                    ShellCallTreeNode applicationTreeNode = (currItem as ShellCallTreeNode);

                    // A shell node likewise stores only ShellInf.Id, which is resolved through
                    // IShellInfDataSource when loading.
                    WriteTreeNode(XML_APPLICATION_NODE_TAG, applicationTreeNode.ShellInf.Id, currItem.AppearanceAbstractTreeItem,
                                                            currItem.PlanarInfo, xmlWriter);
                }
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>Записывет в поток информцию о дислокации элемента</summary>
        private static void WritePlanarInfo(PlanarInfo planarInfo, string tag_name, XmlWriter xmlWriter)
        {
            // X and Y are always written, as integers in the current culture's ToString form, and
            // ReadPlanarInfo parses them back with int.Parse.
            xmlWriter.WriteStartElement(tag_name);

            xmlWriter.WriteStartElement(XML_XPosition_TAG);

            xmlWriter.WriteString(planarInfo.X.ToString());

            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_YPosition_TAG);

            xmlWriter.WriteString(planarInfo.Y.ToString());

            xmlWriter.WriteEndElement();

            // A SubMaxX of zero or less is left out, and the reader then keeps whatever a new
            // PlanarInfo holds. Example: SubMaxX 0 and SubMaxY 5 write only <SubMaxY>5</SubMaxY>
            // after X and Y.
            if (planarInfo.SubMaxX > 0)
            {
                xmlWriter.WriteStartElement(XML_XMax_TAG);

                xmlWriter.WriteString(planarInfo.SubMaxX.ToString());

                xmlWriter.WriteEndElement();
            }

            if (planarInfo.SubMaxY > 0)
            {
                xmlWriter.WriteStartElement(XML_YMax_TAG);

                xmlWriter.WriteString(planarInfo.SubMaxY.ToString());

                xmlWriter.WriteEndElement();
            }
            


            xmlWriter.WriteEndElement();
        }

        /// <summary>Записывает свойства отображения макета(объекта)</summary>
        protected static void WriteAppeareance(AppearanceAbstractTreeItem appearance, string tag_name, XmlWriter xmlWriter)
        {
            // Each part below is written only when it differs from its inherited setting, so an
            // item that takes everything from its parent is stored as a bare element pair. The
            // order must stay as it is: text dock, image dock, text option, image option, inner
            // space, font.
            xmlWriter.WriteStartElement(tag_name);

            // текст позиционируется относительно родительского компонента
            // нужно задавать туда тег только в том случае если свойство не равно ByParent

            if (!appearance.TargetTextDock.ByParent)
            {
                // The dock is always stored as separate vertical and horizontal parts, never as
                // the single-word text form that NodeToDock also accepts.
                xmlWriter.WriteStartElement(XML_TEXTDOCK_TAG);

                WriteDockInfo(xmlWriter, appearance.TargetTextDock);

                xmlWriter.WriteEndElement();
            }

            if (!appearance.TargetImageDock.ByParent)
            {
                xmlWriter.WriteStartElement(XML_IMAGEDOCK_TAG);

                WriteDockInfo(xmlWriter, appearance.TargetImageDock);

                xmlWriter.WriteEndElement();
            }

            // Options are written by their enum name and read back with Enum.Parse ignoring case.
            // Parent means inherited, so it is never written.
            if (appearance.TargetTextOption != ShowingTextOption.Parent)
            {
                xmlWriter.WriteStartElement(XML_TEXTOPTIONS_TAG);

                xmlWriter.WriteString(appearance.TargetTextOption.ToString());

                xmlWriter.WriteEndElement();
            }

            if (appearance.TargetImageOption != ShowingImageOption.Parent)
            {
                xmlWriter.WriteStartElement(XML_IMAGEOPTIONS_TAG);

                xmlWriter.WriteString(appearance.TargetImageOption.ToString());

                xmlWriter.WriteEndElement();
            }

            // WriteInnerSpace decides by itself whether anything is written.
            WriteInnerSpace(appearance, xmlWriter);

            // The FontInfo block is written only when it is not empty. Its own members are
            // optional again inside WriteFontInfo.
            if (appearance.FontInfo.IsEmpty == false)
            {
                WriteFontInfo(xmlWriter, appearance.FontInfo);
            }
            
            // A full end tag even when nothing is written inside: the reader cannot read back an
            // empty element.
            xmlWriter.WriteFullEndElement();
        }

        /// <summary>Оорматирует запись отступов ячейки</summary>
        private static void WriteInnerSpace(AppearanceAbstractTreeItem appearance, XmlWriter xmlWriter)
        {
            // The InnerSpace block is written when either space is positive; it holds only the
            // positive ones.
            if (appearance.TextInnerSpace > 0 || appearance.ImageInnerSpace > 0)
            {
                xmlWriter.WriteStartElement(XML_INNERSPACE_TAG);
                
                // Image space is written before text space, the order in which ReadInnerSpace
                // checks for them. Example: ImageInnerSpace 0 and TextInnerSpace 4 give
                // <InnerSpace><TextInnerSpace>4</TextInnerSpace></InnerSpace>.
                if (appearance.ImageInnerSpace > 0)
                {
                    xmlWriter.WriteStartElement(XML_IMAGEINNERSPACE_TAG);

                    xmlWriter.WriteString(appearance.ImageInnerSpace.ToString());

                    xmlWriter.WriteEndElement();
                }

                if (appearance.TextInnerSpace > 0)
                {
                    xmlWriter.WriteStartElement(XML_TEXTINNERSPACE_TAG);

                    xmlWriter.WriteString(appearance.TextInnerSpace.ToString());

                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>Записывет информацию о прикреплении компонента</summary>
        private static void WriteDockInfo(XmlWriter xmlWriter, Dock dock)
        {
            // Both axes are always written, vertical first, because ReadDockInfo checks
            // VerticalDock before HorizontalDock.
            xmlWriter.WriteStartElement(XML_VERTICALDOCK);

            xmlWriter.WriteString(dock.Vertical.ToString());

            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_HORIZONTALDOCK);

            xmlWriter.WriteString(dock.Horizontal.ToString());

            xmlWriter.WriteEndElement();
        }

        /// <summary>Сохраняет информацию о шрифте <c>fontInfo</c> в <c>XmlWriter xmlWriter</c></summary>
        public static void WriteFontInfo(XmlWriter xmlWriter, FontInfo fontInfo)
        {
            xmlWriter.WriteStartElement(XML_FONT_INFO_TAG);

            // A null or empty family name is left out, and ReadFontInfo then leaves FamilyName
            // untouched.
            if (!string.IsNullOrEmpty(fontInfo.FamilyName))
            {
                xmlWriter.WriteStartElement(XML_FONT_NAME_TAG);

                xmlWriter.WriteString(fontInfo.FamilyName);

                xmlWriter.WriteEndElement();
            }

            FontStyle fs = fontInfo.FontStyle;

            // Regular is the zero value of FontStyle, so nothing is written for it, and
            // ReadFontStyle returns Regular when no style element is present.
            if (fs != FontStyle.Regular)
            {
                WriteFontStyle(xmlWriter, fs);
            }

            // A size of zero or less is left out of the file.
            if (fontInfo.Size > 0)
            {
                xmlWriter.WriteStartElement(XML_FONTSIZE_TAG);

                xmlWriter.WriteValue(fontInfo.Size);

                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>Записывает FontStyle</summary>
        public static void WriteFontStyle(XmlWriter xmlWriter, FontStyle fs)
        {
            // Bold, Italic and Underline each become their own child element when set in fs, and
            // no other flag is written. Example: Bold | Underline writes
            // <FontStyle><FontStyle>Bold</FontStyle><FontStyle>Underline</FontStyle></FontStyle>.
            xmlWriter.WriteStartElement(XML_FONT_STYLE_TAG);

            if ((fs & FontStyle.Bold) == FontStyle.Bold)
            {
                WriteFontStyleNode(xmlWriter, FontStyle.Bold);
            }

            if ((fs & FontStyle.Italic) == FontStyle.Italic)
            {
                WriteFontStyleNode(xmlWriter, FontStyle.Italic);
            }

            if ((fs & FontStyle.Underline) == FontStyle.Underline)
            {
                WriteFontStyleNode(xmlWriter, FontStyle.Underline);
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>Записывет узел FontStyle (с текстовым значением fontStyle)</summary>
        private static void WriteFontStyleNode(XmlWriter xmlWriter, FontStyle fontStyle)
        {
            xmlWriter.WriteStartElement(XML_FONT_STYLE_ITEM_TAG);

            // The element text is the enum name of one flag, for example Italic, which
            // ReadFontStyle parses back and ORs together with the others.
            xmlWriter.WriteString(fontStyle.ToString());

            xmlWriter.WriteEndElement();
        }
        #endregion

        #region InPut

        /// <summary>Загружает дерево из файла <c>fileName</c></summary>
        public static QuickCallTree LoadQuickCallTree(string fileName, IContactInfDataSource contactInfDataSource, IShellInfDataSource appInfDataSource)
        {
            // The tree is created first and filled in while reading. If anything throws, the
            // finally block closes the file and the exception propagates, so no partly read tree
            // is returned.
            QuickCallTree quickCallTree = new QuickCallTree();

            XmlReader xmlReader = null;

            try
            {
                XmlReaderSettings rs = new XmlReaderSettings();
                // Whitespace must be ignored because optional elements are detected by checking
                // xmlReader.Name right after ReadEndElement. A whitespace node there has an empty
                // name, and the element after it would be missed.
                rs.IgnoreWhitespace = true;
                xmlReader = XmlReader.Create(fileName, rs);

                // ReadStartElement throws XmlException when the first element is not
                // QuickCallTree, so an unrelated file fails here.
                xmlReader.ReadStartElement(XML_ROOT_TAG);

                ReadAppeareance(quickCallTree.AppearanceAbstractTreeItem, XML_APPEARANCE_TAG, xmlReader);

                ReadAppeareance(quickCallTree.ApperanceChilds, XML_APPEARANCECHILDS_TAG, xmlReader);

                // значение по умолчанию для внутреннего элемента иконки 
                if (quickCallTree.AppearanceAbstractTreeItem.TargetImageDock.ByParent)
                {
                    // Only the root's own appearance gets these defaults when its file leaves the
                    // docks out: the image is centred on both axes and the text sits at the bottom
                    // centre. Folders, leaves and ApperanceChilds keep ByParent in that case.
                    quickCallTree.AppearanceAbstractTreeItem.TargetImageDock.Vertical = DataValue.DockVertical.Center;

                    quickCallTree.AppearanceAbstractTreeItem.TargetImageDock.Horizontal = DataValue.DockHorizontal.Center;

                    quickCallTree.AppearanceAbstractTreeItem.TargetImageDock.ByParent = false;
                }

                // значение по умолчанию для внутреннего элемента текст объекта
                if (quickCallTree.AppearanceAbstractTreeItem.TargetTextDock.ByParent)
                {
                    quickCallTree.AppearanceAbstractTreeItem.TargetTextDock.Vertical = DataValue.DockVertical.Bottom;

                    quickCallTree.AppearanceAbstractTreeItem.TargetTextDock.Horizontal = DataValue.DockHorizontal.Center;

                    quickCallTree.AppearanceAbstractTreeItem.TargetTextDock.ByParent = false;
                }

                // A new PlanarInfo is created before reading so that an omitted SubMaxX or SubMaxY
                // keeps that object's value. Every folder and leaf below follows the same pattern.
                quickCallTree.PlanarInfo = new SpeedDial.DataValue.PlanarInfo();

                ReadPlanarInfo(quickCallTree.PlanarInfo, XML_PLANARINFO_TAG, xmlReader);

                // The root's Childs start tag is consumed here, so ReadChilds starts on the first
                // child, or on </QuickCallTree> when the list was saved as <Childs />. The closing
                // tags after the children are never read, and closing the reader ends the load.
                xmlReader.ReadStartElement(XML_CHILD_ITEMS_TAG);

                ReadChilds(xmlReader, quickCallTree, contactInfDataSource, appInfDataSource);
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
            return quickCallTree;
        }

        // Загружает дочерние элементы
        private static void ReadChilds(XmlReader xmlReader, SpeedDial.DataValue.QuickCallTreeFolder quickCallTreeFolder, 
                                        IContactInfDataSource contactInfDataSource, IShellInfDataSource appInfDataSource)
        {
            // The reader enters just inside a Childs element and normally leaves on that list's
            // </Childs> end tag, which the caller consumes. Each branch must leave the reader on
            // the next sibling for the name tests to work.
            while (!(xmlReader.Name == XML_CHILD_ITEMS_TAG && xmlReader.NodeType == XmlNodeType.EndElement))
            {
                if (xmlReader.Name == XML_FOLDER_NODE_TAG)
                {
                    // The folder is attached to its parent before its contents are read and then
                    // filled in place, so siblings keep file order.
                    SpeedDial.DataValue.QuickCallTreeFolder folder = new SpeedDial.DataValue.QuickCallTreeFolder();

                    quickCallTreeFolder.AddChild(folder);

                    xmlReader.ReadStartElement(XML_FOLDER_NODE_TAG);

                    // Name and ImageKey are required and must come in this order, because
                    // ReadStartElement throws on any other element name.
                    xmlReader.ReadStartElement(XML_FOLDER_NAME_TAG);

                    folder.Name = xmlReader.ReadString();

                    xmlReader.ReadEndElement();

                    xmlReader.ReadStartElement(XML_FOLDER_IMAGEKEY_TAG);

                    folder.ImageKey = xmlReader.ReadString();

                    xmlReader.ReadEndElement();

                    ReadAppeareance(folder.AppearanceAbstractTreeItem, XML_APPEARANCE_TAG, xmlReader);

                    ReadAppeareance(folder.ApperanceChilds, XML_APPEARANCECHILDS_TAG, xmlReader);

                    folder.PlanarInfo = new SpeedDial.DataValue.PlanarInfo();

                    ReadPlanarInfo(folder.PlanarInfo, XML_PLANARINFO_TAG, xmlReader);

                    // смотрим, есть ли у папки дочернии элементы
                    
                    xmlReader.ReadStartElement(XML_CHILD_ITEMS_TAG);

                    // An empty folder was saved as <Childs />. ReadStartElement passes it whole
                    // and leaves the reader on </FolderNode>, so recursion and the extra
                    // ReadEndElement are skipped. Otherwise the recursive call stops on </Childs>,
                    // ReadEndElement consumes it, and the next ReadEndElement closes FolderNode.
                    if (!(xmlReader.Name == XML_FOLDER_NODE_TAG && xmlReader.NodeType == XmlNodeType.EndElement))
                    {
                        ReadChilds(xmlReader, folder, contactInfDataSource, appInfDataSource);

                        xmlReader.ReadEndElement();
                    }

                    xmlReader.ReadEndElement();
                    

                }
                else if (xmlReader.Name == XML_CONTACT_NODE_TAG)
                {
                    // The id must be read while the reader is still on the ContactNode start tag.
                    // ReadStartElement below moves inside, where the attribute is no longer on the
                    // current node.
                    int id = ReadTreeNodeKey(XML_CONTACT_NODE_TAG, xmlReader);

                    ContactInf cInf = contactInfDataSource.FindContactInf(id);

                    DataValue.ContactTreeItem contactTreeItem = new SpeedDial.DataValue.ContactTreeItem(cInf);
                    
                    xmlReader.ReadStartElement(XML_CONTACT_NODE_TAG);

                    ReadAppeareance(contactTreeItem.AppearanceAbstractTreeItem, XML_APPEARANCE_TAG, xmlReader);

                    contactTreeItem.PlanarInfo = new SpeedDial.DataValue.PlanarInfo();

                    ReadPlanarInfo(contactTreeItem.PlanarInfo, XML_PLANARINFO_TAG, xmlReader);

                    xmlReader.ReadEndElement();

                    // The element is consumed in full before this check, so a contact that
                    // FindContactInf cannot return is dropped without putting the reader out of
                    // step with the rest of the list.
                    if (cInf != null)
                    {
                        quickCallTreeFolder.AddChild(contactTreeItem);
                    }
                }
                else if (xmlReader.Name == XML_APPLICATION_NODE_TAG)
                {
                    int id = ReadTreeNodeKey(XML_APPLICATION_NODE_TAG, xmlReader);

                    SpeedDial.DataValue.ShellItemInf appInf = appInfDataSource.FindAppInf(id);

                    DataValue.ShellCallTreeNode applicationTreeNode = new SpeedDial.DataValue.ShellCallTreeNode(appInf);

                    xmlReader.ReadStartElement(XML_APPLICATION_NODE_TAG);

                    ReadAppeareance(applicationTreeNode.AppearanceAbstractTreeItem, XML_APPEARANCE_TAG, xmlReader);

                    applicationTreeNode.PlanarInfo = new SpeedDial.DataValue.PlanarInfo();

                    ReadPlanarInfo(applicationTreeNode.PlanarInfo, XML_PLANARINFO_TAG, xmlReader);

                    // The same rule applies to shell items: an id that FindAppInf does not resolve
                    // drops the node, and the reader is still positioned on the next sibling.
                    if (appInf != null)
                    {
                        quickCallTreeFolder.AddChild(applicationTreeNode);
                    }
                    xmlReader.ReadEndElement();

                }
                else if (xmlReader.Name == XML_SYSTEMSTATE_NODE_TAG)
                {
                    
                    // Skip consumes the whole SystemState element with its content and leaves the
                    // reader on the following node.
                    xmlReader.Skip();
                }
                else
                {
                    // Any other node ends the loop and is left for the caller. At the root, an
                    // empty <Childs /> leaves the reader on </QuickCallTree>, and the load ends
                    // through this branch.
                    break;
                }
            }

        }

        // читает информацию о позиционировании элемента дерева
        private static void ReadPlanarInfo(SpeedDial.DataValue.PlanarInfo planarInfo, string tag_name, XmlReader xmlReader)
        {
            // X and Y must both be present and in this order. They are parsed with int.Parse in
            // the current culture, and a non-numeric value throws FormatException.
            xmlReader.ReadStartElement(tag_name);

            xmlReader.ReadStartElement(XML_XPosition_TAG);

            string xText = xmlReader.ReadString();

            xmlReader.ReadEndElement();

            xmlReader.ReadStartElement(XML_YPosition_TAG);

            string yText = xmlReader.ReadString();

            xmlReader.ReadEndElement();

            planarInfo.X = int.Parse(xText);

            planarInfo.Y = int.Parse(yText);

            // эти данные записываются не всегда
            if (xmlReader.Name == XML_XMax_TAG)
            {
                // Presence is judged by the current element name only, so SubMaxX has to precede
                // SubMaxY, as WritePlanarInfo writes them.
                xmlReader.ReadStartElement(XML_XMax_TAG);

                string subMaxXText = xmlReader.ReadString();

                xmlReader.ReadEndElement();

                planarInfo.SubMaxX = int.Parse(subMaxXText);
            }

            // эти данные записываются не всегда
            if (xmlReader.Name == XML_YMax_TAG)
            {
                xmlReader.ReadStartElement(XML_YMax_TAG);

                string subMaxYText = xmlReader.ReadString();

                xmlReader.ReadEndElement();

                planarInfo.SubMaxY = int.Parse(subMaxYText);
            }

            xmlReader.ReadEndElement();
        }
        
        /// <summary>Читает информацию о внешнем виде элемента дерева</summary>
        protected static void ReadAppeareance(AppearanceAbstractTreeItem appereance, string tag_name, XmlReader xmlReader)
        {
            // Every part is optional and is recognised by the current element name in the writer's
            // order. A part found out of that order is not read, and the final ReadEndElement then
            // throws because the reader is not on the end tag.
            xmlReader.ReadStartElement(tag_name);

            // TextDock is tested before ImageDock, so a block that holds only an ImageDock still
            // reaches the second test.
            if (xmlReader.Name == XML_TEXTDOCK_TAG || xmlReader.Name == XML_IMAGEDOCK_TAG)
            {
                if (xmlReader.Name == XML_TEXTDOCK_TAG)
                {
                    xmlReader.ReadStartElement(XML_TEXTDOCK_TAG);

                    // NodeToDock accepts either VerticalDock and HorizontalDock children or one
                    // keyword as text. Passing by ref makes it update the appearance's own field.
                    NodeToDock(xmlReader, ref appereance.TargetTextDock);

                    xmlReader.ReadEndElement();
                }

                if (xmlReader.Name == XML_IMAGEDOCK_TAG)
                {
                    xmlReader.ReadStartElement(XML_IMAGEDOCK_TAG);

                    NodeToDock(xmlReader, ref appereance.TargetImageDock);

                    xmlReader.ReadEndElement();
                }
            }


            if (xmlReader.Name == XML_TEXTOPTIONS_TAG)
            {
                xmlReader.ReadStartElement(XML_TEXTOPTIONS_TAG);

                string val = xmlReader.ReadString();

                // Enum.Parse ignores case here and throws ArgumentException for a name that
                // ShowingTextOption does not define.
                object textOption = Enum.Parse(typeof(ShowingTextOption), val, true);

                appereance.TargetTextOption = (ShowingTextOption)textOption;

                xmlReader.ReadEndElement();
            }

            if (xmlReader.Name == XML_IMAGEOPTIONS_TAG)
            {
                xmlReader.ReadStartElement(XML_IMAGEOPTIONS_TAG);

                string val = xmlReader.ReadString();

                object imageOption = Enum.Parse(typeof(ShowingImageOption), val, true);

                appereance.TargetImageOption = (ShowingImageOption)imageOption;

                xmlReader.ReadEndElement();
            }

            if (xmlReader.Name.ToLower() == XML_INNERSPACE_TAG.ToLower())
            {
                ReadInnerSpace(xmlReader, appereance);
            }

            // The writer only emits FontInfo at this position. A direct FontSize element is also
            // accepted and parsed as an int into FontSize.
            if (xmlReader.Name.ToLower() == XML_FONTSIZE_TAG.ToLower())
            {
                xmlReader.ReadStartElement(XML_FONTSIZE_TAG);

                string val = xmlReader.ReadString();

                appereance.FontSize = int.Parse(val);

                xmlReader.ReadEndElement();
            }
            else if (xmlReader.Name == XML_FONT_INFO_TAG)
            {
                ReadFontInfo(xmlReader, appereance.FontInfo);
            }

            // This end tag is always expected. When no optional part is present, the reader goes
            // straight from the start tag to here.
            xmlReader.ReadEndElement();
        }

        /// <summary>Читает информацию о внутреннем оступе</summary>
        public static void ReadInnerSpace(XmlReader xmlReader, AppearanceAbstractTreeItem appereance)
        {
            // Does nothing unless the current element is InnerSpace, so a caller can invoke it
            // without checking first.
            if (xmlReader.Name == XML_INNERSPACE_TAG)
            {
                xmlReader.ReadStartElement(XML_INNERSPACE_TAG);

                // ImageInnerSpace is checked before TextInnerSpace, the same order WriteInnerSpace
                // uses.
                if (xmlReader.Name == XML_IMAGEINNERSPACE_TAG)
                {
                    xmlReader.ReadStartElement(XML_IMAGEINNERSPACE_TAG);

                    string val = xmlReader.ReadString();

                    appereance.ImageInnerSpace = int.Parse(val);

                    xmlReader.ReadEndElement();
                }

                if (xmlReader.Name == XML_TEXTINNERSPACE_TAG)
                {
                    xmlReader.ReadStartElement(XML_TEXTINNERSPACE_TAG);

                    string val = xmlReader.ReadString();

                    appereance.TextInnerSpace = int.Parse(val);

                    xmlReader.ReadEndElement();
                }
                else if (xmlReader.NodeType == XmlNodeType.Text)
                {
                    // When InnerSpace holds no TextInnerSpace child but text, that text is read as
                    // one shared InnerSpace value.
                    string val = xmlReader.ReadString();

                    appereance.InnerSpace = int.Parse(val);
                }
                

                xmlReader.ReadEndElement();
            }
        }

        /// <summary>Считывает внешний вид шрифта</summary>
        public static FontStyle ReadFontStyle(XmlReader xmlReader)
        {
            // Regular is returned when no FontStyle element is present. Each item that is read is
            // ORed onto this value.
            FontStyle fontStyle = FontStyle.Regular;

            if (xmlReader.Name == XML_FONT_STYLE_TAG)
            {
                xmlReader.ReadStartElement(XML_FONT_STYLE_TAG);

                // The outer element and its items share the name FontStyle, so this test alone
                // matches both an item's start tag and the outer end tag.
                while (xmlReader.Name == XML_FONT_STYLE_ITEM_TAG)
                {
                    xmlReader.ReadStartElement(XML_FONT_STYLE_ITEM_TAG);

                    string val = xmlReader.ReadString();

                    // FontStyle.Parse is Enum.Parse reached through the FontStyle type. It ignores
                    // case and throws for an unknown name.
                    fontStyle |= (FontStyle)FontStyle.Parse(typeof(FontStyle), val, true);

                    xmlReader.ReadEndElement();

                    // After an item, an end tag here can only be the outer </FontStyle>, which the
                    // while test would mistake for another item. Example: Bold then Italic gives
                    // Bold, then Bold | Italic, then this end tag stops the loop and
                    // ReadEndElement below consumes it.
                    if (xmlReader.NodeType == XmlNodeType.EndElement)
                    {
                        // если дочерние элементы не были считаны, то выходим
                        break;
                    }
                }

                xmlReader.ReadEndElement();                
            }
            return fontStyle;
        }

        /// <summary>Считывает информацию о шрифте</summary>
        public static void ReadFontInfo(XmlReader xmlReader, FontInfo fontInfo)
        {
            // FontName, FontStyle and FontSize are each optional but are recognised only in this
            // order, which is the order WriteFontInfo writes them.
            xmlReader.ReadStartElement(XML_FONT_INFO_TAG);

            if (xmlReader.Name == XML_FONT_NAME_TAG)
            {
                xmlReader.ReadStartElement(XML_FONT_NAME_TAG);

                fontInfo.FamilyName = xmlReader.ReadString();

                xmlReader.ReadEndElement();
            }

            if (xmlReader.Name == XML_FONT_STYLE_TAG)
            {
                fontInfo.FontStyle = ReadFontStyle(xmlReader);
            }

            if (xmlReader.Name == XML_FONTSIZE_TAG)
            {
                xmlReader.ReadStartElement(XML_FONTSIZE_TAG);

                string val = xmlReader.ReadString();

                // WriteValue writes it in the invariant culture, so it is read in the same one.
                fontInfo.Size = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);

                xmlReader.ReadEndElement();
            }

            xmlReader.ReadEndElement();
        }

        /// <summary>Свойства позиционирования элемента внтури родительского элемента</summary>
        private static void NodeToDock(XmlReader xmlReader, ref Dock dock)
        {

            // The name of the first node inside the dock element picks the format. Element
            // children go to ReadDockInfo, and anything else is read as a keyword text.
            string nextElemName = xmlReader.Name;

            if (nextElemName == XML_VERTICALDOCK || nextElemName == XML_HORIZONTALDOCK)
            {
                ReadDockInfo(xmlReader, ref dock);
            }
            else
            {
                // Keywords match only their exact spelling and case. Each one sets both axes and
                // clears ByParent. Example: "Bottom" gives Bottom vertically and Center
                // horizontally. A word not listed leaves dock unchanged, ByParent included.
                string val = xmlReader.ReadString();

                if (val == "Top")
                {
                    dock.Vertical = DataValue.DockVertical.Top;

                    dock.Horizontal = DataValue.DockHorizontal.Center;

                    dock.ByParent = false;
                }
                else if (val == "Centr")
                {
                    dock.Vertical = DataValue.DockVertical.Center;

                    dock.Horizontal = DataValue.DockHorizontal.Center;

                    dock.ByParent = false;
                }
                else if (val == "Bottom")
                {
                    dock.Vertical = DataValue.DockVertical.Bottom;

                    dock.Horizontal = DataValue.DockHorizontal.Center;

                    dock.ByParent = false;
                }
                else if (val == "Left")
                {
                    dock.Vertical = DataValue.DockVertical.Center;

                    dock.Horizontal = DataValue.DockHorizontal.Left;

                    dock.ByParent = false;
                }
                else if (val == "Rigth")
                {
                    dock.Vertical = DataValue.DockVertical.Center;

                    dock.Horizontal = DataValue.DockHorizontal.Right;

                    dock.ByParent = false;
                }
                else if (val == "CentrLeft")
                {
                    // CentrLeft and CentrRight give the same result as Left and Rigth.
                    dock.Vertical = DataValue.DockVertical.Center;

                    dock.Horizontal = DataValue.DockHorizontal.Left;

                    dock.ByParent = false;
                }
                else if (val == "CentrRight")
                {
                    dock.Vertical = DataValue.DockVertical.Center;

                    dock.Horizontal = DataValue.DockHorizontal.Right;

                    dock.ByParent = false;
                }
            }
        }

        /// <summary>Считывает информацию о прикреплении объекта</summary>
        private static void ReadDockInfo(XmlReader xmlReader, ref Dock textDock)
        {
            // Each axis is optional, and an axis that is absent keeps its previous value. Reading
            // either one clears ByParent, and names are parsed ignoring case.
            if (xmlReader.Name == XML_VERTICALDOCK)
            {
                xmlReader.ReadStartElement(XML_VERTICALDOCK);

                string val = xmlReader.ReadString();

                textDock.Vertical = (DataValue.DockVertical)Enum.Parse(typeof(DataValue.DockVertical), val, true);

                xmlReader.ReadEndElement();

                textDock.ByParent = false;
            }

            if (xmlReader.Name == XML_HORIZONTALDOCK)
            {
                xmlReader.ReadStartElement(XML_HORIZONTALDOCK);

                string val = xmlReader.ReadString();

                textDock.Horizontal = (DataValue.DockHorizontal)Enum.Parse(typeof(DataValue.DockHorizontal), val, true);

                xmlReader.ReadEndElement();

                textDock.ByParent = false;
            }
        }

        

        /// <summary>Записывает дерево.</summary>
        /// <param name="tag_name">Имя тэга начала и конца</param>
        /// <param name="key">Фактически id элемента</param>
        /// <param name="xmlWriter">Объект выходного потока данных</param>
        protected static void WriteTreeNode(string tag_name, object key, AppearanceAbstractTreeItem appearance, 
                                   SpeedDial.DataValue.PlanarInfo panarInfo, XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(tag_name);

            // The IdInf attribute has to be written right after the start tag, because XmlWriter
            // accepts attributes only before any child content. The key's ToString text is what
            // ReadTreeNodeKey parses back as an int.
            xmlWriter.WriteAttributeString(XML_ITEM_ID_ATTR, key.ToString());
            WriteAppeareance(appearance, XML_APPEARANCE_TAG, xmlWriter);

            WritePlanarInfo(panarInfo, XML_PLANARINFO_TAG, xmlWriter);

            xmlWriter.WriteEndElement();
        }
        
        /// <summary>Читает идентификатор элемента дерева, ID элемента хранится в Attribute(а не в Text) элемента</summary>
        protected static int ReadTreeNodeKey(string tag_name, XmlReader xmlReader)
        {
            // Parses the IdInf attribute of the current element. A missing attribute gives null,
            // and int.Parse then throws ArgumentNullException; a non-numeric value throws
            // FormatException.
            return int.Parse(ReadCurrentElementKeyAsString(xmlReader));
        }

        /// <summary>Возвращает идентификатор текущего элемента <c>xmlReader</c></summary>
        private static string ReadCurrentElementKeyAsString(XmlReader xmlReader)
        {
            // GetAttribute returns null when the attribute is absent. It has to be called while
            // the reader is on the element's start tag.
            return xmlReader.GetAttribute(XML_ITEM_ID_ATTR);
        }
        #endregion
    }
}
