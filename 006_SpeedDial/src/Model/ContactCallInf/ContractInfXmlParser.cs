/*
 * Writes a contact list and an id counter to an XML file and reads them back. The file holds a
 * root element with a GENERATOR block for the counter, then an Items element with one ContactInf
 * element per contact; each ContactInf has eleven child elements in a fixed order. Reading moves
 * through an XmlReader strictly in sequence. WriteContactInf and ReadContactInf must therefore
 * list the children in the same order, and the counter must come before the items. The string
 * helpers write every child element, a null value as empty content, and can read a child either as
 * required or as optional.
 */
using System;
using System.IO;
using System.Xml;

namespace SpeedDial.Model.ContactCallInf
{
    public  class ContractInfXmlParser
    {
        /// <summary>
        /// These tag strings are the stored file format. Changing any of them, including the
        /// spelling of DefualtPhone, stops files saved earlier from loading.
        /// </summary>
        static private string XML_ROOT_TAG = "ContactInfs";
        
        static private string XML_GENERATOR_TAG = "GENERATOR";
        static private string XML_GENERATOR_VALUE_TAG = "GEN_VALUE";

        static private string XML_ITEMS_TAG = "Items";
        static private string XML_ITEM_TAG = "ContactInf";
        static private string XML_ITEM_NICK = "Nick";
        static private string XML_ITEM_SURNAME = "Surname";
        static private string XML_ITEM_NAME = "Name";
        static private string XML_ITEM_PATRONIM= "Patronim";
        static private string XML_ITEM_MOBILEPHONE = "MobilePhone";
        static private string XML_ITEM_WORKPHONE = "WorkPhone";
        static private string XML_ITEM_HOMEPHONE = "HomePhone";
        static private string XML_ITEM_DEFAULTPHOME = "DefualtPhone";
        static private string XML_ITEM_IMAGEKEY = "ImageKey";
        static private string XML_ITEM_ID = "Id";
        static private string XML_ITEM_EXTERNALID = "ExternalId";

        /// <summary>
        /// Writes the counter before the items so that LoadContactsInf can read it first. The
        /// finally block closes the writer even when writing a contact throws, and the exception
        /// still reaches the caller.
        /// </summary>
        public static void SaveContractsInf(string fileName, ContactItemInfList contactInfList, int id_counter)
        {
            XmlWriter xmlWriter = XmlWriter.Create(fileName);
            try
            {
                xmlWriter.WriteStartElement(XML_ROOT_TAG);
                WriteGenerator(id_counter, xmlWriter);
                xmlWriter.WriteStartElement(XML_ITEMS_TAG);
                for (int i = 0; i < contactInfList.Count; i++)
                {
                    SpeedDial.Shell.DataValue.ContactInf contactInf = contactInfList[i];
                    WriteContactInf(xmlWriter,contactInf);
                }
                xmlWriter.WriteEndElement();
            }
            finally
            {
                xmlWriter.Close();
            }
            xmlWriter = null;
        }

        /// <summary>
        /// Both ref arguments are only assigned, never replaced wholesale: contacts are appended to
        /// the list passed in, and a parse or IO error reaches the caller after whatever was read up
        /// to that point has been appended.
        /// </summary>
        public static void LoadContactsInf(string fileName, ref ContactItemInfList contactInfList, ref int id_counter)
        {
            // Declared outside the try so the finally block can close the reader when Create or
            // any read throws.
            XmlReader xmlReader = null;
            try
            {
                xmlReader = XmlReader.Create(fileName);

                // ReadStartElement with a name throws XmlException when the current element has
                // another name, so a file with a different root is rejected here.
                xmlReader.ReadStartElement(XML_ROOT_TAG);
                // id_counter is assigned before any contact is read, so it keeps the stored value
                // even when a later contact fails to parse.
                id_counter = ReadGenerator(xmlReader);

                xmlReader.ReadStartElement(XML_ITEMS_TAG);

                // With no contacts, SaveContractsInf writes Items with no content.
                // ReadStartElement then leaves the reader on an end tag, and there is nothing to
                // add.
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    xmlReader.Close();
                    return;
                }

                while (!xmlReader.EOF)
                {
                    // ReadContactInf consumes a whole ContactInf through its end tag. The reader
                    // then sits on the next ContactInf or on the closing Items tag, and the
                    // closing Items tag ends the loop.
                    if (xmlReader.Name == XML_ITEM_TAG)
                    {
                        SpeedDial.Shell.DataValue.ContactInf contactInf = ReadContactInf(xmlReader);
                        contactInfList.Add(contactInf);
                    }
                    else if (xmlReader.Name == XML_ITEMS_TAG)
                    {
                        break;
                    }
                }
            }
            finally
            {
                if (xmlReader != null) xmlReader.Close();
                xmlReader = null;
            }
        }

        /// <summary>
        /// Reads GENERATOR and GEN_VALUE as required nodes. A missing element, or a value that
        /// int.Parse rejects, throws before any contact is loaded.
        /// </summary>
        static int ReadGenerator(XmlReader xmlReader)
        {
            xmlReader.ReadStartElement(XML_GENERATOR_TAG);

            int gen_val = int.Parse(ReadNodeStringValue(xmlReader,XML_GENERATOR_VALUE_TAG, false));
            xmlReader.ReadEndElement();
            return gen_val;
        }

        /// <summary>
        /// The element order here is the order ReadContactInf reads: Id, ExternalId, Nick, Surname,
        /// Name, Patronim, ImageKey, the three phones, DefualtPhone.
        /// </summary>
        static void WriteContactInf(XmlWriter xmlWriter, SpeedDial.Shell.DataValue.ContactInf contactInf)
        {
            xmlWriter.WriteStartElement(XML_ITEM_TAG);
            WriteNodeStringValue(xmlWriter,XML_ITEM_ID, contactInf.Id, false);
            WriteNodeStringValue(xmlWriter, XML_ITEM_EXTERNALID, contactInf.ExternalId, false);
            WriteNodeStringValue(xmlWriter, XML_ITEM_NICK, contactInf.Nick, true);
            WriteNodeStringValue(xmlWriter, XML_ITEM_SURNAME, contactInf.Surname, true);
            WriteNodeStringValue(xmlWriter, XML_ITEM_NAME, contactInf.Name, true);
            WriteNodeStringValue(xmlWriter, XML_ITEM_PATRONIM, contactInf.Patronim, true);
            WriteNodeStringValue(xmlWriter, XML_ITEM_IMAGEKEY, contactInf.AvatarKey, true);
            WriteNodeStringValue(xmlWriter, XML_ITEM_MOBILEPHONE, contactInf.MobilePhoneNumber, true);
            WriteNodeStringValue(xmlWriter, XML_ITEM_HOMEPHONE, contactInf.HomePhoneNumber, true);
            WriteNodeStringValue(xmlWriter, XML_ITEM_WORKPHONE, contactInf.WorkPhoneNumber, true);
            WriteNodeStringValue(xmlWriter, XML_ITEM_DEFAULTPHOME, contactInf.DefaultPhoneType, true);
            xmlWriter.WriteEndElement();
        }
        
        static SpeedDial.Shell.DataValue.ContactInf ReadContactInf(XmlReader xmlReader)
        {
            SpeedDial.Shell.DataValue.ContactInf resultContactInf = new SpeedDial.Shell.DataValue.ContactInf();
            xmlReader.ReadStartElement(XML_ITEM_TAG);
            // Id and ExternalId are required and go through int.Parse, so a missing or non-numeric
            // value throws. The remaining fields are optional and stay null when their element is
            // absent.
            resultContactInf.Id =   int.Parse(ReadNodeStringValue(xmlReader, XML_ITEM_ID, false));
            resultContactInf.ExternalId = int.Parse(ReadNodeStringValue(xmlReader, XML_ITEM_EXTERNALID, false));
            resultContactInf.Nick = ReadNodeStringValue(xmlReader, XML_ITEM_NICK, true);
            resultContactInf.Surname = ReadNodeStringValue(xmlReader, XML_ITEM_SURNAME, true);
            resultContactInf.Name = ReadNodeStringValue(xmlReader, XML_ITEM_NAME, true);
            resultContactInf.Patronim = ReadNodeStringValue(xmlReader, XML_ITEM_PATRONIM, true);
            resultContactInf.AvatarKey = ReadNodeStringValue(xmlReader, XML_ITEM_IMAGEKEY, true);
            

            resultContactInf.MobilePhoneNumber = ReadNodeStringValue(xmlReader, XML_ITEM_MOBILEPHONE, true);            
            resultContactInf.HomePhoneNumber = ReadNodeStringValue(xmlReader, XML_ITEM_HOMEPHONE, true);
            resultContactInf.WorkPhoneNumber = ReadNodeStringValue(xmlReader, XML_ITEM_WORKPHONE, true);
            // DefaultPhoneType is saved with ToString, and Enum.Parse here accepts that text in
            // any letter case. An empty or absent value leaves the property as the constructor set
            // it, and an unknown name throws ArgumentException.
            string defPhone = ReadNodeStringValue(xmlReader, XML_ITEM_DEFAULTPHOME, true);
            if (!string.IsNullOrEmpty(defPhone))
            {
                resultContactInf.DefaultPhoneType = (SpeedDial.Shell.DataValue.PhoneNumberType)Enum.Parse(typeof(SpeedDial.Shell.DataValue.PhoneNumberType),defPhone,true);
            }
            // Requires the reader to be on the ContactInf end tag, so an extra child element makes
            // this throw.
            xmlReader.ReadEndElement();
            return resultContactInf;
        }

        /// <summary>
        /// Every element name passed in this file is a non-empty constant. The condition therefore
        /// always holds, and each element is written whatever writeEmpty says. A null value is
        /// written with empty content, and any other value through its ToString.
        /// </summary>
        static void WriteNodeStringValue(XmlWriter xmlWriter, string elementName, object value, bool writeEmpty)
        {
            if ((!writeEmpty) || (!string.IsNullOrEmpty(elementName)))
            {
                xmlWriter.WriteStartElement(elementName);
                if (value != null)
                {
                    xmlWriter.WriteValue(value.ToString());
                }
                else
                {
                    xmlWriter.WriteValue(string.Empty);
                }
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// With safeRead true, an absent element (the current node has another name) returns null
        /// and leaves the reader in place, so the next call can try its own name. For example, a
        /// ContactInf without Nick: the Nick read returns null and the Surname read proceeds. With
        /// safeRead false, a name mismatch throws.
        /// </summary>
        static string ReadNodeStringValue(XmlReader xmlReader, string elementName, bool safeRead)
        {
            string resultStr = null;
            if ((xmlReader.Name == elementName) || (!safeRead))
            {
                xmlReader.ReadStartElement(elementName);
                resultStr = xmlReader.ReadString();
                xmlReader.ReadEndElement();
            }
            return resultStr;
        }

        /// <summary>
        /// Nests the counter in GEN_VALUE inside GENERATOR, the shape ReadGenerator expects.
        /// </summary>
        static void WriteGenerator(int id_counter, XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_GENERATOR_TAG);
            xmlWriter.WriteStartElement(XML_GENERATOR_VALUE_TAG);
            xmlWriter.WriteValue(id_counter);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }
    }
}
