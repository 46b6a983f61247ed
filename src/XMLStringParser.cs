using UnityEngine;
using System.Xml;

/// <summary>
/// Reads an XML string; with an XPath, getNodeString reads the child elements of the nodes it
/// selects.
/// </summary>
public class XMLStringParser
{
	private XmlDocument document = new XmlDocument();
	private XmlNodeList nodes;

	public XMLStringParser(string xml)
	{
		document.LoadXml(xml);
	}

	public XMLStringParser(string xml, string xpath)
	{
		document.LoadXml(xml);
		nodes = document.SelectNodes(xpath);
	}

	/// <summary>
	/// The first node at the XPath, or null.
	/// </summary>
	public XmlNode nodeFromPath(string path)
	{
		return document.SelectSingleNode(path);
	}

	/// <summary>
	/// The text of the child element name of the index-th selected node; null when missing.
	/// </summary>
	public string getNodeString(int index, string name)
	{
		if (nodes == null || index < 0 || index >= nodes.Count)
		{
			return null;
		}
		XmlElement element = nodes[index][name];
		if (element == null)
		{
			return null;
		}
		return element.InnerText;
	}
}
