/*
 * One parsed element as XMLReader fills it: the tag name, its direct text and CDATA joined, its
 * attributes keyed by name, and its child XMLNode objects in an untyped ArrayList.
 */
using System.Collections;
using System.Collections.Generic;

namespace QuateRo
{
    /// <summary>
    /// XML节点：标签名、文本内容、属性和子节点
    /// </summary>
    public class XMLNode
    {
        public string tagName = string.Empty;
        public string cdata = string.Empty;
        public Dictionary<string, string> attributes = new Dictionary<string, string>();
        public ArrayList children = new ArrayList();
    }
}
