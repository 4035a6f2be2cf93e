using System.IO;
using System.Xml;

namespace StoreDemo
{
    /// <summary>
    /// The settings store: one attribute of the first node that an XPath selects. Per-language
    /// texts use the language (for example "en-us") as the attribute's name.
    /// </summary>
    public static class XMLControler
    {
        /// <summary>
        /// Returns "" when the file, the node or the attribute is missing.
        /// </summary>
        public static string readXML(string path, string xpath, string attribute)
        {
            if (!File.Exists(path))
            {
                return "";
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement node = doc.SelectSingleNode(xpath) as XmlElement;
            return node == null ? "" : node.GetAttribute(attribute);
        }

        /// <summary>
        /// Sets the attribute on the selected node and saves the file.
        /// </summary>
        public static void writeXML(string path, string xpath, string attribute, string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            ((XmlElement)doc.SelectSingleNode(xpath)).SetAttribute(attribute, value);
            doc.Save(path);
        }
    }
}
