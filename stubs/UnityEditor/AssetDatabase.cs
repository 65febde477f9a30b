// Stand-in for UnityEditor.AssetDatabase (the editor is not on this machine; README, "Stand-ins"): the one
// member that libx's development mode calls. A project path "Assets/..." is the file under the data folder,
// made into an asset the way Resources.Load makes its files.
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    public static class AssetDatabase
    {
        public static Object LoadAssetAtPath(string assetPath, Type type)
        {
            const string root = "Assets/";
            if (!assetPath.StartsWith(root)) return null;
            string file = Path.Combine(Application.dataPath, assetPath.Substring(root.Length));
            return File.Exists(file) ? StandInAssets.Create(assetPath, File.ReadAllBytes(file), Path.GetExtension(file), type) : null;
        }
    }
}
