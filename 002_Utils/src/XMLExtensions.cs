/*
 * Helpers that create an attribute or child element through the given document and attach it to
 * the node.
 */
using System.Xml;

namespace Utils
{
    public static class XMLExtensions
    {
        public static void AppendAttribute(this XmlNode node, XmlDocument doc, string name, string value)
        {
            XmlAttribute attribute = doc.CreateAttribute(name);
            attribute.InnerText = value;
            node.Attributes.Append(attribute);
        }

        public static XmlNode AppendChild(this XmlNode node, XmlDocument doc, string name, string value)
        {
            XmlNode child = doc.CreateElement(name);

            // A null or empty value leaves the new element without any text node.
            if (value != null && value.Length>0)
                child.InnerText = value;

            node.AppendChild(child);
            return child;
        }
    }
}
