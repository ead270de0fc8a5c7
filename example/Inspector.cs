// The host's part: what the screen holds (the show command), and an object's components with their
// field values as the inspector shows them.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the text for the show command by walking transforms and reading component members
    /// through reflection.
    /// </summary>
    static class Inspector
    {
        /// <summary>
        /// With no name, every root object is walked with Screen, in the reverse of the order
        /// FindObjectsOfType returns them. With a name, GameObject.Find picks the object and Tree
        /// prints it in full.
        /// </summary>
        public static string Show(string name)
        {
            var text = new StringBuilder();
            if (name == null)
            {
                foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>().Reverse().Where(go => go.transform.parent == null))
                    Screen(root.transform, 0, text);
            }
            else if (GameObject.Find(name) is GameObject go && go) Tree(go.transform, 0, text);
            else text.AppendLine("No active object " + name);
            return text.ToString();
        }

        static void Screen(Transform t, int depth, StringBuilder text)
        {
            // Returning here, before the child loop, hides an inactive object's whole subtree and
            // not just its own line.
            if (!t.gameObject.activeSelf) return;
            text.Append(' ', depth * 2).Append(t.name).Append(' ').Append(t.position);
            foreach (Component c in t.GetComponents<Component>())
            {
                // Only what is on screen is added: an enabled Text's string, an enabled Image's
                // colour and a camera's viewport rect.
                if (c is Text label && label.enabled) text.Append(" text \"").Append(label.text).Append('"');
                if (c is Image image && image.enabled) text.Append(" color ").Append(image.color);
                if (c is Camera camera) text.Append(" rect ").Append(camera.rect);
            }
            text.AppendLine();
            foreach (Transform child in t) Screen(child, depth + 1, text);
        }

        static void Tree(Transform t, int depth, StringBuilder text)
        {
            // Unlike Screen, this prints inactive objects, marks them as inactive, and still walks
            // their children.
            text.Append(' ', depth * 2).Append(t.name).Append(t.gameObject.activeSelf ? " " : " (inactive) ").Append(t.position)
                .Append(" rotation ").Append(t.eulerAngles).Append(" tag ").Append(t.tag).Append(" layer ").Append(t.gameObject.layer).AppendLine();
            foreach (Component c in t.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                text.Append(' ', depth * 2 + 2).Append(c.GetType().Name);
                foreach (string field in Fields(c)) text.Append(' ').Append(field);
                text.AppendLine();
            }
            foreach (Transform child in t) Tree(child, depth + 1, text);
        }

        /// <summary>
        /// DeclaredOnly makes each step of the walk up the base types in Fields list only that
        /// class's own members, so no member is printed twice.
        /// </summary>
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static System.Collections.Generic.IEnumerable<string> Fields(Component c)
        {
            // The walk stops at Component or MonoBehaviour, so their own members never print.
            // Engine types show their public readable properties without index parameters, and
            // script types show their public or SerializeField fields, as the inspector does.
            for (Type t = c.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))
                {
                    // Material and Material[] properties are skipped here; a renderer's materials
                    // are read from its m_Materials field below instead.
                    foreach (PropertyInfo p in t.GetProperties(Declared).Where(p => p.GetMethod != null && p.GetMethod.IsPublic && p.GetIndexParameters().Length == 0 && p.PropertyType != typeof(Material) && p.PropertyType != typeof(Material[])))
                        yield return p.Name + "=" + Value(p.GetValue(c));
                }
                else
                {
                    foreach (FieldInfo f in t.GetFields(Declared).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f.Name + "=" + Value(f.GetValue(c));
                }
            }
            if (c is Renderer renderer) yield return "materials=" + Value(typeof(Renderer).GetField("m_Materials", Declared).GetValue(renderer));
            if (c is Animator animator)
                foreach (var parameter in (System.Collections.Generic.Dictionary<string, object>)typeof(Animator).GetField("parameters", Declared).GetValue(animator))
                    yield return parameter.Key + "=" + Value(parameter.Value);
        }

        /// <summary>A material's named colours or floats, as name=value.</summary>
        static System.Collections.Generic.IEnumerable<string> Named(Material m, string field)
        {
            foreach (DictionaryEntry entry in (IDictionary)typeof(Material).GetField(field, Declared).GetValue(m))
                yield return entry.Key + "=" + Value(entry.Value);
        }

        /// <summary>
        /// Case order matters: Material comes before UnityEngine.Object so its colours and floats
        /// are added, and string comes before IEnumerable so text is quoted rather than split into
        /// characters. Floats keep at most three decimals, so 2f prints 2 and 0.30001f prints 0.3.
        /// Collections recurse, so new[] { 1f, 2.5f } prints [1, 2.5].
        /// </summary>
        static string Value(object v)
        {
            switch (v)
            {
                case null: return "null";
                // The bool tests on m and o use Unity's object check, so a destroyed object prints
                // null just like a real null.
                case Material m: return m ? m.name + " " + string.Join(" ", Named(m, "colors").Concat(Named(m, "floats"))) : "null";
                case UnityEngine.Object o: return o ? o.name : "null";
                case string s: return "\"" + s + "\"";
                case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
                case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Value)) + "]";
                default: return v.ToString();
            }
        }
    }
}
