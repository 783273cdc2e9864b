// Stand-in for Unity's UnityEngine.Object: destroyed objects compare equal to null, Destroy takes
// effect at the end of the frame, and Instantiate copies a GameObject tree with its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o) { if (!(o is null)) Engine.destroyQueue.Add(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            if (o is GameObject g) g.kept = true;
            else if (o is Component c) c.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type t)
        {
            foreach (var b in Engine.components)
                if (t.IsInstanceOfType(b) && !b.destroyed && b.gameObject.activeInHierarchy) return b;
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Engine.suspendWake++;
            GameObject copy = CopyTree(src, map);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            Engine.suspendWake--;
            copy.transform.SetParent(parent, false);
            Engine.Wake(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name; Unity's Instantiate appends "(Clone)" to it.
            var go = new GameObject(src.name) { tag = src.tag };
            go.activeSelfValue = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.rect.localPosition = src.rect.localPosition;
            go.rect.localScale = src.rect.localScale;
            go.rect.sizeDelta = src.rect.sizeDelta;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                // Every field is cloned, private ones too; Unity copies only serialized fields and
                // leaves the others at their initial values.
                var n = (Component)c.MemberwiseClone();
                n.destroyed = false;
                n.gameObject = go;
                if (n is MonoBehaviour m) m.ResetState();
                go.components.Add(n);
                Engine.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // References into the copied tree point at the copy, as a prefab's do.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
                    else if (v is UnityEventBase e) f.SetValue(c, e.Copy(map));
                    else if (v is IList list && typeof(Object).IsAssignableFrom(f.FieldType.IsArray ? f.FieldType.GetElementType() : typeof(object)))
                    {
                        var a = (Array)((Array)list).Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) is Object e2 && map.TryGetValue(e2, out var m2)) a.SetValue(m2, i);
                        f.SetValue(c, a);
                    }
                }
        }
    }
}
