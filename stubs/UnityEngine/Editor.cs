// Stand-in for the Unity engine's editor API (UnityEditor): asset files are small text files under the working folder.
using System.Collections.Generic;
using System.IO;
using Object = UnityEngine.Object;

namespace UnityEditor {
	public static class AssetDatabase {
		static readonly Dictionary<int, string> paths = new Dictionary<int, string>();

		// "" for an object that is not an asset.
		public static string GetAssetPath(Object assetObject) {
			return assetObject != null && paths.TryGetValue(assetObject.GetInstanceID(), out string path) ? path : "";
		}

		// "Assets/New X.asset", or "Assets/New X 1.asset" and so on when that is taken.
		public static string GenerateUniqueAssetPath(string path) {
			path = path.Replace('\\', '/');
			while (path.Contains("//")) path = path.Replace("//", "/");
			string stem = path.Substring(0, path.Length - Path.GetExtension(path).Length), result = path;
			for (int i = 1; File.Exists(result) || paths.ContainsValue(result); i++) result = stem + " " + i + Path.GetExtension(path);
			return result;
		}

		public static void CreateAsset(Object asset, string path) {
			string full = Path.GetFullPath(path);
			Directory.CreateDirectory(Path.GetDirectoryName(full));
			asset.name = Path.GetFileNameWithoutExtension(path);
			File.WriteAllText(full, "# asset\ntype: " + asset.GetType().FullName + "\nname: " + asset.name + "\n");
			paths[asset.GetInstanceID()] = path;
		}

		public static void SaveAssets() { }
	}

	public static class Selection {
		public static Object activeObject { get; set; }
	}

	public static class EditorUtility {
		public static void FocusProjectWindow() { }
	}
}
