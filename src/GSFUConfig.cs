using UnityEngine;
using LitJson;

/// <summary>
/// Reads the loaded sheet as settings: each row's "key" and "value" columns are handed to
/// OnLoadDataSucceeded(key, value) before the base raises its event. Rows without both columns are
/// skipped.
/// </summary>
public class GSFUConfig : GSFUBase 
{
	public override void OnLoadDataSucceeded(JsonData[] ssObjects)
	{
		foreach(JsonData row in ssObjects)
		{
			if(row.IsObject && row.ContainsKey("key") && row.ContainsKey("value"))
			{
				OnLoadDataSucceeded(row["key"].ToString(), row["value"].ToString());
			}
		}

		base.OnLoadDataSucceeded(ssObjects);
	}

	public virtual void OnLoadDataSucceeded(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
