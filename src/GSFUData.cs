/*
 * Holds a web app address and sheet identifiers, and builds the GetData and SetData request URLs
 * from them.
 */
using UnityEngine;

[System.Serializable]
public class GSFUData
{
	public string url;
	public string sheetKey;
	public string sheetName;
	
	public string GetDataUrl()
	{
		// For url U, key K and name N this gives U?ssid=K&sheet=N&action=GetData, with nothing
		// escaped.
		return url + "?ssid=" + sheetKey + "&sheet=" + sheetName + "&action=GetData";
	}

	public string SetDataUrl()
	{
		return url + "?ssid=" + sheetKey + "&sheet=" + sheetName + "&action=SetData";
	}
}
