// Host surface of the plug-in stand-ins (Reset of their static state) and a stand-in for the Prime31
// plug-ins' object logger.
using System.Collections;
using System.Reflection;
using UnityEngine;

public static class PluginStandIns
{
	// Clears the stand-ins' state; subscribers of their events stay.
	public static void Reset()
	{
		PlayGameServices.Reset();
		EtceteraAndroid.Reset();
		GoogleIAB.owned.Clear();
		AdMob.Reset();
		Chartboost.Reset();
		Localization.Reset();
		UICamera.currentCamera = null;
		UICamera.lastTouchPosition = default(Vector2);
		UIPopupList.current = null;
	}
}

namespace Prime31
{
	public static class Utils
	{
		// Prints the object on one line: lists and dictionaries item by item, other objects field by field.
		public static void logObject(object obj)
		{
			Debug.Log(Describe(obj));
		}

		static string Describe(object obj)
		{
			if (obj == null) return "null";
			if (obj is string || obj.GetType().IsPrimitive || obj.GetType().IsEnum) return obj.ToString();
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			if (obj is IDictionary)
			{
				foreach (DictionaryEntry e in (IDictionary)obj)
					b.Append(b.Length == 0 ? "" : ", ").Append(e.Key).Append(": ").Append(Describe(e.Value));
				return "{" + b + "}";
			}
			if (obj is IEnumerable)
			{
				foreach (object item in (IEnumerable)obj)
					b.Append(b.Length == 0 ? "" : ", ").Append(Describe(item));
				return "[" + b + "]";
			}
			foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				b.Append(b.Length == 0 ? "" : ", ").Append(f.Name).Append(": ").Append(Describe(f.GetValue(obj)));
			return obj.GetType().Name + " {" + b + "}";
		}
	}
}
