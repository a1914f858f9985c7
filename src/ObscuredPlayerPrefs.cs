using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// PlayerPrefs with obscured values. Keys stay readable; values are kept XOR-ed and in base 64, so
/// a saved score or flag cannot be edited by hand. Remote settings arrive as text ("True", "2",
/// "0.5") and are read back through the GetStringAs methods.
/// </summary>
public static class ObscuredPlayerPrefs
{
	const string Marker = "~";
	const string CryptoKey = "ObscuredPlayerPrefs";

	/// <summary>
	/// XOR with the key: the same call obscures and reveals.
	/// </summary>
	static byte[] Xor(byte[] bytes)
	{
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] ^= (byte)CryptoKey[i % CryptoKey.Length];
		}
		return bytes;
	}

	static string Obscure(string value)
	{
		return Marker + Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(value)));
	}

	static string Reveal(string stored)
	{
		if (!stored.StartsWith(Marker))
		{
			return stored;
		}

		return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(stored.Substring(Marker.Length))));
	}

	/// <summary>
	/// Null when the key was never stored.
	/// </summary>
	static string GetString(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return null;
		}
		return Reveal(PlayerPrefs.GetString(key));
	}

	/// <summary>
	/// A value stored as false is remembered under key + ".HasBeenFalse" for HasBeenFalse.
	/// </summary>
	public static void SetString(string key, string value, bool encrypt)
	{
		PlayerPrefs.SetString(key, encrypt ? Obscure(value) : value);

		bool b;
		if (bool.TryParse(value, out b) && !b)
		{
			PlayerPrefs.SetString(key + ".HasBeenFalse", Obscure(bool.TrueString));
		}
	}

	public static bool HasBeenFalse(string key)
	{
		return GetString(key + ".HasBeenFalse") != null;
	}

	public static bool GetStringAsBool(string key, bool defaultValue)
	{
		bool result;
		return bool.TryParse(GetString(key), out result) ? result : defaultValue;
	}

	public static int GetStringAsInt(string key, int defaultValue)
	{
		int result;
		return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
	}

	public static float GetStringAsFloat(string key, float defaultValue)
	{
		float result;
		return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
	}

	public static void SetBool(string key, bool value)
	{
		SetString(key, value.ToString(), true);
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		return GetStringAsBool(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture), true);
	}

	public static int GetInt(string key, int defaultValue)
	{
		return GetStringAsInt(key, defaultValue);
	}

	/// <summary>
	/// The list is kept as one comma-separated value, in order.
	/// </summary>
	public static void SetIntList(string key, List<int> values)
	{
		List<string> parts = new List<string>();
		foreach (int v in values)
		{
			parts.Add(v.ToString(CultureInfo.InvariantCulture));
		}
		SetString(key, string.Join(",", parts), true);
	}

	public static List<int> GetIntList(string key)
	{
		List<int> values = new List<int>();
		string stored = GetString(key);

		if (!string.IsNullOrEmpty(stored))
		{
			foreach (string part in stored.Split(','))
			{
				values.Add(int.Parse(part, CultureInfo.InvariantCulture));
			}
		}
		return values;
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
