// Stand-in for UnityEngine.Resources: Load finds what the host registered under that path, else null.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) => registered[path] = asset;

        internal static void Clear() => registered.Clear();

        public static Object Load(string path) => registered.TryGetValue(path, out Object asset) && asset ? asset : null;
    }
}
