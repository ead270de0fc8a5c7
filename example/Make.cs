// The host's part: builds objects as the editor would, setting fields as the inspector sets them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Extension helpers that change a GameObject and return it, so calls chain as
    /// Obj(...).Scaled(...).Box().Art(...).
    /// </summary>
    static class Make
    {
        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            // Parenting with worldPositionStays false before setting localPosition makes x, y and
            // z offsets from the parent. With no parent, they are world coordinates.
            if (parent) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static GameObject Scaled(this GameObject go, float x, float y, float z)
        {
            go.transform.localScale = new Vector3(x, y, z);
            return go;
        }

        /// <summary>Adds a component and sets its fields by name, public or serialized.</summary>
        public static T Add<T>(this GameObject go, params object[] fields) where T : Component
        {
            return Set(go.AddComponent<T>(), fields);
        }

        /// <summary>
        /// Arguments alternate between field name and value: each even index holds a name, and the
        /// value after it is assigned through FieldInfo.SetValue on the target's runtime type.
        /// </summary>
        public static T Set<T>(T target, params object[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2) Field(target.GetType(), (string)fields[i]).SetValue(target, fields[i + 1]);
            return target;
        }

        static FieldInfo Field(Type type, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            // Searches the type and then each base type in turn, private members included. It also
            // tries the <Name>k__BackingField form that an auto-property's backing field carries,
            // so a property such as Name can be set. If no level has the field,
            // MissingFieldException names the type and the field.
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all) ?? t.GetField("<" + name + ">k__BackingField", all);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        /// <summary>A blank placeholder for art: a renderer with its own plain material.</summary>
        public static GameObject Art(this GameObject go, Color color)
        {
            var material = new Material(Shader.Find("Standard")) { color = color };
            go.AddComponent<MeshRenderer>().sharedMaterial = material;
            return go;
        }

        public static GameObject Box(this GameObject go, float x = 1, float y = 1, float z = 1)
        {
            // The collider's size defaults to a unit cube and is stretched further by any scale
            // set on the transform, as with the floor.
            go.Add<BoxCollider>("size", new Vector3(x, y, z));
            return go;
        }

        public static GameObject UI(string name, Transform parent, float x = 0, float y = 0)
        {
            // The object is created with a RectTransform from the start, and x and y become its
            // local position.
            var go = new GameObject(name, typeof(RectTransform));
            if (parent) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static Text Text(string name, Transform parent, string text = "")
        {
            return UI(name, parent).Add<Text>("text", text);
        }

        public static Image Image(string name, Transform parent, float x = 0, float y = 0)
        {
            return UI(name, parent, x, y).Add<Image>();
        }

        /// <summary>A button whose onClick is wired to the target's method, as the inspector would.</summary>
        public static Button Button(string name, Transform parent, UnityEngine.Object target, string method)
        {
            Button button = UI(name, parent).Add<Button>();
            // Wired as a persistent listener by method name, the way the inspector stores a click
            // handler.
            button.onClick.AddPersistentListener(target, method);
            return button;
        }
    }
}
