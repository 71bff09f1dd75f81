using System;
using System.Xml;
using SpeedDial.Model.ContactCallInf;
using SpeedDial.MivaTroException;
using System.IO;
using SpeedDial.Model.Storage;
using SpeedDial.DataValue;

namespace SpeedDial.Model.ShellCallInf
{
    /// <summary>
    /// Reads and writes the shortcut list as XML: the root, a generator element holding the next
    /// id, then the items. The reader consumes elements in that fixed order.
    /// </summary>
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

        protected static string XML_GENERTATOR_TAG = "GENERATOR";
        protected static string XML_GENETATOR_CURRENT_VALUE = "GENVALUE";

        /// <summary>
        /// Items are appended to list, not replacing it, and gen_value is set before any item is
        /// read. XML and parse errors propagate, and the reader is closed in finally.
        /// </summary>
        public static void Load(string fileName, ref ShellItemInfList list, ref int gen_value)
        {
            XmlReader reader = null;

            try
            {
                XmlReaderSettings setting = new XmlReaderSettings();
                // Save indents its output, and without this ReadStartElement would land on
                // whitespace nodes.
                setting.IgnoreWhitespace = true;
                reader = XmlReader.Create(fileName, setting);
                reader.ReadStartElement(XML_ROOT_TAG);
                gen_value = ReadGeneratorValue(reader);
                reader.ReadStartElement(XML_ITEMS_TAG);
                // With no items the next node is already an end tag, so only the generator value
                // is loaded.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.Close();
                    return;
                }


                while (!reader.EOF)
                {
                    if (
                        (reader.Name == ShellInfXmlParser.XML_ITEM_TAG)
                       )
                    {
                        // Each call consumes one whole AppInf element and moves the reader past
                        // it.
                        list.Add(ReadAppliactionInf(reader));
                    }
                    else if (
                        (reader.Name == ShellInfXmlParser.XML_ITEMS_TAG)
                       )
                        break;


                }

            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }

            }

        }

        public static void Save(string fileName, ShellItemInfList contects, int currentGenValue)
        {
            // The folder is created first so the writer can create the file.
            string dirName = System.IO.Path.GetDirectoryName(fileName);
            if (!System.IO.Directory.Exists(dirName))
            {
                System.IO.Directory.CreateDirectory(dirName);
            }

            XmlWriterSettings setting = new XmlWriterSettings();
            setting.Indent = true;
            setting.NewLineHandling = NewLineHandling.Entitize;
            XmlWriter writer = XmlWriter.Create(fileName,setting);

            writer.WriteStartElement(XML_ROOT_TAG);
            // The write order must match the read order in Load and ReadAppliactionInf.
            WriteGeneratorValue(currentGenValue, writer);
            writer.WriteStartElement(XML_ITEMS_TAG);
            for (int i = 0; i < contects.Count; i++)
            {
                WriteApplicationInf(writer, contects[i]);
            }
            writer.WriteEndElement();// End XML_ITEMS_TAG
            writer.WriteEndElement();// End XML_ROOT_TAG

            writer.Close();
            writer = null;
        }

        private static void WriteGeneratorValue(int currentGenValue, XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_GENERTATOR_TAG);
            xmlWriter.WriteStartElement(XML_GENETATOR_CURRENT_VALUE);
            xmlWriter.WriteString(currentGenValue.ToString());
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }

        private static int ReadGeneratorValue(XmlReader xmlReader)
        {
            xmlReader.ReadStartElement(XML_GENERTATOR_TAG);
            xmlReader.ReadStartElement(XML_GENETATOR_CURRENT_VALUE);
            // The value is parsed as an int, and non-numeric text throws FormatException.
            int result =Int32.Parse(xmlReader.ReadString());
            xmlReader.ReadEndElement();
            xmlReader.ReadEndElement();
            return result;
           
        }



        public static void WriteApplicationInf(XmlWriter xmlWriter, ShellItemInf appInf)
        {
            xmlWriter.WriteStartElement(XML_ITEM_TAG);

            xmlWriter.WriteStartElement(XML_ITEM_NAME_TAG);
            // Text is written as CDATA, so names and paths containing markup characters are stored
            // without escaping.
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
            // The number is written as text and read back with Int32.Parse.
            xmlWriter.WriteValue(appInf.Id);
            xmlWriter.WriteEndElement();           

            xmlWriter.WriteEndElement();//XML_ITEM_TAG

        }

        public static ShellItemInf ReadAppliactionInf(XmlReader xmlReader)
        {
            ShellItemInf appInf = new ShellItemInf();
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


            // Params is optional on read, so items without it still load with ExecParams left as
            // it was. Save always writes it.
            if (xmlReader.Name == XML_ITEM_PARAMS_TAG)
            {
                xmlReader.ReadStartElement(XML_ITEM_PARAMS_TAG);
                appInf.ExecParams = xmlReader.ReadString();
                xmlReader.ReadEndElement();

            }

            // ID is required and must follow Path and the optional Params.
            xmlReader.ReadStartElement(XML_ITEM_ID_TAG);
            appInf.Id = Int32.Parse(xmlReader.ReadString());
            xmlReader.ReadEndElement();

            

            xmlReader.ReadEndElement();//XML_ITEM_TAG


            return appInf;

        }

        
    }
}
