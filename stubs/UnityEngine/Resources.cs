// Stand-in for Unity's UnityEngine (bundled resources): Resources.Load reads
// Resources/<path>.<any extension> beside the running program into a TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>A TextAsset named after the file; null when there is none (or the type cannot hold one).</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null || (systemTypeInstance != null && !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))))
                return null;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(folder))
                return null;
            string[] files = Directory.GetFiles(folder);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
                if (Path.GetFileNameWithoutExtension(f) == file)
                    return new TextAsset(File.ReadAllText(f)) { name = file };
            return null;
        }

        /// <summary>Nothing to free here.</summary>
        public static object UnloadUnusedAssets() => null;
    }
}
