/*
 * Caches one Material per shader name, creating it from a shader found by name on first request
 * and returning the same instance afterwards. Dispose destroys every cached material through
 * GraphicsUtils and empties the cache, so materials handed out before it must not be used after
 * it.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        private Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                Shader shader = Shader.Find(shaderName);

                if (shader == null)
                {
                    // An unknown shader name throws here and leaves nothing cached, so a later
                    // call with the same name searches again.
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));
                }

                material = new Material(shader);
                // Keeps only the text after the last slash, e.g. "A/B/C" gives "PostFX - C"; with
                // no slash LastIndexOf returns -1 and the whole name is kept.
                material.name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1));
                material.hideFlags = HideFlags.DontSave;

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var material in m_Materials.Values)
            {
                GraphicsUtils.Destroy(material);
            }

            m_Materials.Clear();
        }
    }
}
