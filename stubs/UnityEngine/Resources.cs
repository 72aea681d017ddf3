// Stand-in for UnityEngine's Resources and TextAsset: prefabs the host registered, text assets from the output's Resources folder.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, Load first checks objects the host registered, then reads .txt, .bytes, .xml,
    /// .json or .csv files from disk into a TextAsset, and UnloadAsset does nothing.
    /// </summary>
    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".bytes", ".xml", ".json", ".csv" };

        public static Object Load(string path)
        {
            if (Scene.prefabs.TryGetValue(path, out var registered) && registered != null) return registered;
            foreach (var ext in textExtensions)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            var o = Load(path);
            return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public byte[] bytes { get { return m_bytes; } }
        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }
}
