// Stands in for Unity's engine: a set of layers as bits, and the layers' names.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        internal static readonly string[] userNames = new string[32];

        [SerializeField] int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int mask) { return new LayerMask { m_Mask = mask }; }

        public static int NameToLayer(string layerName)
        {
            int index = Array.IndexOf(names, layerName);
            return index >= 0 ? index : Array.IndexOf(userNames, layerName);
        }

        /// <summary>Not part of Unity's API: the host names a user layer (8 to 31), as the editor's tag manager would.</summary>
        public static void SetLayerName(int layer, string layerName) { userNames[layer] = layerName; }
    }
}
