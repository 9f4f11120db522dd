using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Reads an XML text into XMLNodes: each child element's name maps to an XMLNodeList of XMLNodes, an
/// element's text sits under "_text", and the returned top node holds the document element.
/// </summary>
public class XMLParser
{
    public virtual XMLNode Parse(string content)
    {
        XMLNode rootNode = new XMLNode();
        // An empty answer (no connection) gives an empty node.
        if(string.IsNullOrEmpty(content))
        {
            return rootNode;
        }
        Stack<XMLNode> parents = new Stack<XMLNode>();
        XMLNode current = rootNode;
        using (XmlReader reader = XmlReader.Create(new StringReader(content)))
        {
            while (reader.Read())
            {
                if(reader.NodeType == XmlNodeType.Element)
                {
                    XMLNodeList list = current[reader.Name] as XMLNodeList;
                    if(list == null)
                    {
                        list = new XMLNodeList();
                        current[reader.Name] = list;
                    }
                    XMLNode child = new XMLNode();
                    list.Add(child);
                    if(!reader.IsEmptyElement)
                    {
                        parents.Push(current);
                        current = child;
                    }
                }
                else if(reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA)
                {
                    current["_text"] = reader.Value;
                }
                else if(reader.NodeType == XmlNodeType.EndElement)
                {
                    current = parents.Pop();
                }
            }
        }
        return rootNode;
    }
}
