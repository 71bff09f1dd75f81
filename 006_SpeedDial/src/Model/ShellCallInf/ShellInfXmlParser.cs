/*
 * Reads and writes the shortcut item list as XML: a QuickCallAppInf root holding a
 * GENERATOR/GENVALUE counter, followed by AppInfItems with one AppInf per item. Each AppInf holds
 * Name, ImageKey, Path, an optional Params and ID, in that fixed order. Load walks the file with
 * sequential ReadStartElement and ReadEndElement calls, so an element out of order throws
 * XmlException and leaves the items read so far in the list. Save creates the target folder if
 * needed and writes the whole file from scratch.
 */
using System.Xml;
using SpeedDial.DataValue;

namespace SpeedDial.Model.ShellCallInf
{
    public class ShellInfXmlParser
    {
        protected static string XML_ROOT_TAG = "QuickCallAppInf";

        protected static string XML_ITEMS_TAG = "AppInfItems";
        protected static string XML_ITEM_TAG = "AppInf";

        protected static string XML_ITEM_NAME_TAG = "Name";
        protected static string XML_ITEM_PATH_TAG = "Path";
        protected static string XML_ITEM_PARAMS_TAG = "Params";
        protected static string XML_ITEM_IMAGEKEY_TAG = "ImageKey";
        protected static string XML_ITEM_ID_TAG = "ID";

        /// <summary>
        /// These tag strings are the on-disk format, and changing their spelling makes files saved
        /// before the change unreadable.
        /// </summary>
        protected static string XML_GENERTATOR_TAG = "GENERATOR";
        protected static string XML_GENETATOR_CURRENT_VALUE = "GENVALUE";

        #region Load
        /// <summary>
        /// Загрузка контактов из файла 
        /// </summary>
        /// <param name="fileName">Имя файла, с которого производим 
        /// загрузка контактов</param>
        public static void Load(string fileName, ref ShellItemInfList list, ref int gen_value)
        {
            XmlReader xmlReader = null;
            try
            {
                XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
                // Skips the indentation that Save writes, so it does not appear as nodes between
                // elements.
                xmlReaderSettings.IgnoreWhitespace = true;

                xmlReader = XmlReader.Create(fileName, xmlReaderSettings);

                xmlReader.ReadStartElement(XML_ROOT_TAG);
                    // The counter is read before the items because Save writes it first.
                    gen_value = ReadGeneratorValue(xmlReader);

                    xmlReader.ReadStartElement(XML_ITEMS_TAG);
                        // With no items, the next node is an end tag whether the items element was
                        // written self-closed or with its own end tag, and the list is left
                        // untouched.
                        if (xmlReader.NodeType == XmlNodeType.EndElement)
                        {
                            xmlReader.Close();
                            return;
                        }

                    while (!xmlReader.EOF)
                    {
                        // ReadAppliactionInf consumes each AppInf whole, leaving the reader on the
                        // next sibling, and reaching the items end tag stops the loop.
                        if (xmlReader.Name == XML_ITEM_TAG)
                        {
                            list.Add(ReadAppliactionInf(xmlReader));
                        }
                        else if (xmlReader.Name == XML_ITEMS_TAG)
                        {
                            break;
                        }
                    };
            }
            finally
            {
                // The reader is closed on success and on exceptions, and any parse error still
                // reaches the caller.
                if (xmlReader != null)
                {
                    xmlReader.Close();
                    xmlReader = null;
                }
            }
        }
        #endregion
        #region Save
        /// <summary>
        /// Сохранение контактов в XML формат
        /// </summary>
        /// <param name="fileName">Файл, в который сохраняем контакты</param>
        /// <param name="list">Список программ и ссылок</param>
        public static void Save(string fileName, ShellItemInfList list, int currentGenValue)
        {
            string sDir = System.IO.Path.GetDirectoryName(fileName);
            // Ensures the folder exists before XmlWriter.Create opens the file.
            if (!System.IO.Directory.Exists(sDir))
            {
                System.IO.Directory.CreateDirectory(sDir);
            }

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Indent = true;
            xmlWriterSettings.NewLineHandling = NewLineHandling.Entitize;

            XmlWriter xmlWriter = XmlWriter.Create(fileName, xmlWriterSettings);

            xmlWriter.WriteStartElement(XML_ROOT_TAG);
                 // The counter is written before the items, matching the order Load expects.
                 WriteGeneratorValue(currentGenValue, xmlWriter);
                
                 xmlWriter.WriteStartElement(XML_ITEMS_TAG);
                     for (int i = 0; i < list.Count; i++)
                     {
                         WriteApplicationInf(xmlWriter, list[i]);
                     }
                 xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();

            xmlWriter.Close();
            xmlWriter = null;
        }
        #endregion


        static void WriteGeneratorValue(int currentGenValue, XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_GENERTATOR_TAG);
                xmlWriter.WriteStartElement(XML_GENETATOR_CURRENT_VALUE);
                     // Written as a decimal string, which ReadGeneratorValue reads back with
                     // int.Parse.
                     xmlWriter.WriteString(currentGenValue.ToString()); 
                xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }

        static int ReadGeneratorValue(XmlReader xmlReader)
        {
            xmlReader.ReadStartElement(XML_GENERTATOR_TAG);
                xmlReader.ReadStartElement(XML_GENETATOR_CURRENT_VALUE);
                    // A non-numeric value throws FormatException, which propagates out of Load.
                    int value = int.Parse(xmlReader.ReadString());
                xmlReader.ReadEndElement();
            xmlReader.ReadEndElement();

            return value;
        }

        /// <summary>
        /// Запись мгового контакта
        /// </summary>
        /// <param name="xmlWriter">Объект Xml Писателя</param>
        /// <param name="appInf">Быстрый контакт для записи в Xml</param>
        public static void WriteApplicationInf(XmlWriter xmlWriter, ShellItemInf appInf)
        {
            xmlWriter.WriteStartElement(XML_ITEM_TAG);
            xmlWriter.WriteStartElement(XML_ITEM_NAME_TAG);
            // Text fields are written as CDATA, so markup characters in names or paths need no
            // escaping, and ReadString returns their content on load.
            xmlWriter.WriteCData(appInf.Name);
            xmlWriter.WriteEndElement();


            xmlWriter.WriteStartElement(XML_ITEM_IMAGEKEY_TAG);
            xmlWriter.WriteCData(appInf.ImageKey);
            xmlWriter.WriteEndElement();


            xmlWriter.WriteStartElement(XML_ITEM_PATH_TAG);
            xmlWriter.WriteCData(appInf.ExecPath);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_ITEM_PARAMS_TAG);
            xmlWriter.WriteCData(appInf.ExecParams);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_ITEM_ID_TAG);
                // Unlike the text fields, the Id is written as plain element text.
                xmlWriter.WriteValue(appInf.Id);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

        }
        /// <summary>
        /// Чтение контакта с Xml
        /// </summary>
        /// <param name="xmlReader">Объект Xml читателя</param>
        public static ShellItemInf ReadAppliactionInf(XmlReader xmlReader)
        {
            ShellItemInf appInf = new ShellItemInf();

            // The reader must be positioned on an AppInf start tag, and the method leaves it just
            // past the matching end tag.
            xmlReader.ReadStartElement(XML_ITEM_TAG);

                xmlReader.ReadStartElement(XML_ITEM_NAME_TAG);
                    appInf.Name = xmlReader.ReadString();
                xmlReader.ReadEndElement();

                xmlReader.ReadStartElement(XML_ITEM_IMAGEKEY_TAG);
                    appInf.ImageKey = xmlReader.ReadString();
                xmlReader.ReadEndElement();

                xmlReader.ReadStartElement(XML_ITEM_PATH_TAG);
                    appInf.ExecPath = xmlReader.ReadString();
                xmlReader.ReadEndElement();

                // Params is the only optional child, so an item without it still loads and
                // ExecParams keeps its default value.
                if (xmlReader.Name == XML_ITEM_PARAMS_TAG)
                {
                    xmlReader.ReadStartElement(XML_ITEM_PARAMS_TAG);
                    appInf.ExecParams = xmlReader.ReadString();
                    xmlReader.ReadEndElement();
                }

                xmlReader.ReadStartElement(XML_ITEM_ID_TAG);
                    // int.Parse throws for a non-numeric ID, which aborts the whole Load.
                    appInf.Id = int.Parse(xmlReader.ReadString());
                xmlReader.ReadEndElement();

            xmlReader.ReadEndElement();

            return appInf;
        }
    
    }
}
