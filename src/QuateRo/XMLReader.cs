/*
 * Converts an XML string into an XMLNode tree with System.Xml, copying each element's name and
 * attributes and recursing into its child elements.
 */
using System.Xml;

namespace QuateRo
{
    /// <summary>
    /// 把XML文本解析成XMLNode树，返回的根节点children[0]为文档元素
    /// </summary>
    public class XMLReader
    {
        public XMLNode read(string content)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the text loads.
            xmldoc.XmlResolver = null;
            // LoadXml throws XmlException on malformed text, and nothing here catches it.
            xmldoc.LoadXml(content);
            XMLNode root = new XMLNode();
            root.children.Add(ReadElement(xmldoc.DocumentElement));
            return root;
        }

        private XMLNode ReadElement(XmlElement element)
        {
            XMLNode node = new XMLNode();
            node.tagName = element.Name;
            foreach (XmlAttribute attribute in element.Attributes)
            {
                node.attributes[attribute.Name] = attribute.Value;
            }
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement)
                {
                    node.children.Add(ReadElement((XmlElement)child));
                }
                else if (child is XmlText || child is XmlCDataSection)
                {
                    // Text and CDATA pieces are appended in document order, so <a>x<b/>y</a> gives
                    // cdata "xy"; comments and processing instructions are dropped.
                    node.cdata += child.Value;
                }
            }
            return node;
        }
    }
}
