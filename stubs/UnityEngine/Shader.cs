// Stands in for Unity's engine: shaders by name; only those the host names are found.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        internal static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        internal static readonly List<string> names = new List<string>();

        /// <summary>Not part of Unity's API: the host names a shader that the project holds.</summary>
        public static void Add(string name) { known[name] = new Shader { name = name }; }

        public static Shader Find(string name) { return known.TryGetValue(name, out Shader s) ? s : null; }

        public static int PropertyToID(string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }
    }
}
