// Stand-in for the Unity engine: Instantiate. A game object is cloned with its children and
// components; field values are copied and references into the cloned tree point at the clones,
// inside arrays, lists, serializable classes and event listeners too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Clone
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static T Instantiate<T>(T original, Action<Transform> place) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) RemapFields(c, c.GetType(), map);
            copy.name = source.name + "(Clone)";
            place?.Invoke(copy.transform);
            Host.Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = (GameObject)memberwise.Invoke(source, null);
            go.components = new List<Component>();
            go.asset = go.keep = go.destroyed = false;
            map[source] = go;
            Host.objects.Add(go);
            foreach (Component c in source.components)
            {
                // MemberwiseClone carries every field, private ones included; Unity's Instantiate
                // copies only serialized fields, so there a script's other fields start fresh in
                // the clone.
                Component copy = (Component)memberwise.Invoke(c, null);
                copy.gameObject = go;
                if (copy is MonoBehaviour b) b.awoken = b.started = b.live = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            go.transform = (Transform)map[source.transform];
            go.transform.children = new List<Transform>();
            go.transform.parentTransform = parent;
            if (parent != null) parent.children.Add(go.transform);
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void RemapFields(object target, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsInitOnly && !f.FieldType.IsValueType) f.SetValue(target, Remap(f.GetValue(target), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string) return value;
            if (value is Object o) return map.TryGetValue(o, out object c) ? c : o;
            // Delegates are copied with their target moved into the clone; Unity serializes no
            // delegates, so its clones keep only persistent event listeners.
            if (value is Delegate d)
                return d.Target == null ? d : Delegate.CreateDelegate(d.GetType(), Remap(d.Target, map), d.Method);
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (type.Assembly != typeof(object).Assembly && (type.IsDefined(typeof(SerializableAttribute), false) || type.IsDefined(typeof(CompilerGeneratedAttribute), false)))
            {
                object copy = memberwise.Invoke(value, null);
                RemapFields(copy, type, map);
                return copy;
            }
            return value;
        }
    }
}
