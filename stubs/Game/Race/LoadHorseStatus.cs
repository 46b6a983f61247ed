// Stand-in for the debug race's horse status loader: only the members the scripts call.
using UnityEngine;

public class LoadHorseStatus
{
	public LoadHorseStatus()
	{
	}

	public void setHorseData()
	{
	}

	public string getStatusXml()
	{
		return null;
	}
}
