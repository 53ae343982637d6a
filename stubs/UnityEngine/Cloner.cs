// Stand-in for Unity's Instantiate: deep copy of a GameObject tree (or asset), references inside the copy pointed at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> copyFields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (Object.IsNull(parent)) parent = null;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject || original is Component)
            {
                GameObject source = original as GameObject ?? ((Component)original).gameObject;
                GameObject copy = CloneTree(source, map);
                foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                    if (kv.Key is Component c) CopyFields(c, kv.Value, map);
                foreach (object c in map.Values)
                    if (c is Component) AfterDeserialize(c);
                copy.name = source.name + "(Clone)";
                Place(copy.transform, source.transform, parent, worldPositionStays, position, rotation);
                foreach (GameObject go in Engine.Tree(copy)) go.isLive = true;
                if (copy.transform.parentTransform == null) Engine.AddRoot(copy);
                Engine.SyncTree(copy);
                return (Object)map[original];
            }
            var asset = (Object)Create(original.GetType());
            map[original] = asset;
            CopyFields(original, asset, map);
            AfterDeserialize(asset);
            asset.name = original.name + "(Clone)";
            return asset;
        }

        static void Place(Transform t, Transform source, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
                if (worldPositionStays)
                {
                    t.position = source.position;
                    t.rotation = source.rotation;
                }
            }
            else if (source.parentTransform != null)
            {
                t.localPosition = source.position;
                t.localRotation = source.rotation;
                t.localScale = source.lossyScale;
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, false) { active = source.active, tag = source.tag };
            map[source] = go;
            Transform st = source.transform;
            Transform t = st.GetType() == typeof(Transform) ? go.transform : go.AddComponent(st.GetType()) as Transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Create(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = t;
                t.children.Add(cc.transform);
            }
            return go;
        }

        internal static void AfterDeserialize(object o)
        {
            MethodInfo m = Messages.Find(o.GetType(), "OnAfterDeserialize", 0);
            if (m != null) Engine.Call(o, m, null);
        }

        internal static object Create(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }

        static FieldInfo[] FieldsToCopy(Type type)
        {
            if (copyFields.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Transform) || t == typeof(GameObject)) continue;
                // This stub copies every instance field that is not readonly and not
                // delegate-like, private ones included, whatever attributes they carry. Unity's
                // Instantiate copies only serialized fields, so in Unity a private field without
                // SerializeField, or any field marked NonSerialized, keeps the value its
                // constructor set.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Behaviour) && f.Name != "isEnabled") continue;
                    if (f.IsInitOnly || IsDelegateLike(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            return copyFields[type] = list.ToArray();
        }

        internal static bool IsDelegateLike(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return true;
            if (t.IsArray) return IsDelegateLike(t.GetElementType());
            if (t.IsGenericType && typeof(IEnumerable).IsAssignableFrom(t))
                foreach (Type a in t.GetGenericArguments())
                    if (typeof(Delegate).IsAssignableFrom(a)) return true;
            return false;
        }

        internal static bool IsPlainClass(Type t) =>
            t.IsClass && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t)
            && !typeof(IList).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);

        internal static bool IsSerializableClass(Type t) =>
            IsPlainClass(t) && (t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith("System");

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in FieldsToCopy(source.GetType()))
            {
                object value = f.GetValue(source);
                if (value != null && IsPlainClass(value.GetType()) && !IsSerializableClass(value.GetType())) continue;
                f.SetValue(target, Map(value, map));
            }
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            // A null field stays null in this stub. In Unity, a null field whose type is a
            // serializable plain class comes back as a new instance after cloning.
            if (value == null) return null;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal) return value;
            if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (value is Delegate) return null;
            if (t.IsValueType)
            {
                if ((t.Namespace ?? "").StartsWith("System") || t.Namespace == "UnityEngine") return value;
                object boxed = RuntimeHelpers.GetObjectValue(value);
                CopyFields(value, boxed, map);
                return boxed;
            }
            if (map.TryGetValue(value, out object done)) return done;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(t.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            // This stub deep-copies dictionaries. Unity does not serialize dictionary fields, so
            // in Unity the clone keeps whatever its constructor or field initializer set.
            if (value is IDictionary dict)
            {
                var copy = (IDictionary)Create(t);
                map[value] = copy;
                copy.Clear();
                foreach (DictionaryEntry e in dict) copy[Map(e.Key, map)] = Map(e.Value, map);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Create(t);
                map[value] = copy;
                copy.Clear();
                foreach (object e in list) copy.Add(Map(e, map));
                return copy;
            }
            if (IsSerializableClass(t))
            {
                object copy = Create(t);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
