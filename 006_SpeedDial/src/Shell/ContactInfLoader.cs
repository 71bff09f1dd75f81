/*
 * Reads and writes a whole QuickCallTree with XmlSerializer, so the file layout follows the type's
 * public serializable members rather than the tag names QuickCallTreeXMLParser uses.
 */
using System.Xml.Serialization;
using System.IO;
using SpeedDial.Model.CallStruct;
using SpeedDial.DataValue;
using SpeedDial.Shell.DataValue;

namespace SpeedDial.Shell
{
    /// <summary>Загружает Дерево.</summary>
    public class ContactInfLoader
    {
        public static QuickCallTree LoadContactTree(string fileName)
        {
            // A missing file is not an error: a new QuickCallTree constructed with "Test" is
            // returned instead.
            if (File.Exists(fileName) == false)
            {
                return new QuickCallTree("Test");
            }

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(QuickCallTree));
            
            QuickCallTree quickCallTree;
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                quickCallTree = (QuickCallTree)xmlSerializer.Deserialize(fileStream);
            }

            return quickCallTree;
        }

        public static void SaveContactTree(QuickCallTree tree, string fileName)
        {
            // Path.GetDirectoryName gives an empty string for a bare file name, and the length
            // test then skips creating a directory.
            if (Path.GetDirectoryName(fileName).Length > 0 && !Directory.Exists(Path.GetDirectoryName(fileName)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            }

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(QuickCallTree));

            // FileMode.Create truncates an existing file, so saving a smaller tree leaves no old
            // bytes behind.
            using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            {
                xmlSerializer.Serialize(fileStream, tree);
            }
        }




    }
}
