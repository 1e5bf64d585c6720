// Replaces the maker's common library (Obremex.CommonLib), which is not available.
// This file stands for its IO part: XML attribute access, file text and path names.
using System.Text;
using System.Xml;

namespace Obremex.CommonLib.IO
{
    public static class Xml
    {
        public static bool ReadBoolAttributeValue(XmlNode node, string name, bool defaultValue)
        {
            XmlAttribute attr = node.Attributes[name];
            bool value;
            if (attr != null && bool.TryParse(attr.Value, out value))
                return value;
            return defaultValue;
        }

        public static int ReadIntAttributeValue(XmlNode node, string name, int defaultValue)
        {
            XmlAttribute attr = node.Attributes[name];
            int value;
            if (attr != null && int.TryParse(attr.Value, out value))
                return value;
            return defaultValue;
        }

        public static string ReadStringAttributeValue(XmlNode node, string name, string defaultValue)
        {
            XmlAttribute attr = node.Attributes[name];
            return attr == null ? defaultValue : attr.Value;
        }

        public static void WriteBoolAttributeValue(XmlDocument doc, XmlNode node, string name, bool value)
        {
            WriteStringAttributeValue(doc, node, name, value.ToString());
        }

        public static void WriteIntAttributeValue(XmlDocument doc, XmlNode node, string name, int value)
        {
            WriteStringAttributeValue(doc, node, name, value.ToString());
        }

        // Creates the attribute or overwrites its value.
        public static void WriteStringAttributeValue(XmlDocument doc, XmlNode node, string name, string value)
        {
            XmlAttribute attr = node.Attributes[name];
            if (attr == null)
            {
                attr = doc.CreateAttribute(name);
                node.Attributes.Append(attr);
            }
            attr.Value = value;
        }
    }

    public class File
    {
        // Read with Encoding.Default, the encoding the program writes its files with.
        public static string readEntireFileContent(string path)
        {
            return System.IO.File.ReadAllText(path, Encoding.Default);
        }

        public static void WriteFileContent(string path, string content, Encoding encoding, bool append)
        {
            if (append)
                System.IO.File.AppendAllText(path, content, encoding);
            else
                System.IO.File.WriteAllText(path, content, encoding);
        }
    }

    public class Path
    {
        // Extension with the dot, e.g. ".xlsx".
        public static string getExtName(string path)
        {
            return System.IO.Path.GetExtension(path);
        }

        // File name with extension.
        public static string getFullFileName(string path)
        {
            return System.IO.Path.GetFileName(path);
        }
    }
}
