// Stand-in for the debug race's horse status loader: only the members the scripts call. It reads
// the debug horses from text/debugHorses (a header row of element names, then a row a horse) and
// gives them as <root><horseStatus>...</horseStatus>...</root>.
using UnityEngine;
using System.Security;
using System.Text;

public class LoadHorseStatus
{
	private string statusXml;

	public void setHorseData()
	{
		TextAsset data = (TextAsset)Resources.Load("text/debugHorses");
		string[] lines = data.text.Replace("\r\n", "\n").Trim().Split('\n');
		string[] names = lines[0].Split(',');
		StringBuilder xml = new StringBuilder("<root>");
		for (int i = 1; i < lines.Length; i++) {
			string[] values = lines[i].Split(',');
			xml.Append("<horseStatus>");
			for (int j = 0; j < names.Length; j++) {
				xml.Append("<" + names[j] + ">" + SecurityElement.Escape(values[j]) + "</" + names[j] + ">");
			}
			xml.Append("</horseStatus>");
		}
		statusXml = xml.Append("</root>").ToString();
	}

	public string getStatusXml()
	{
		return statusXml;
	}
}
