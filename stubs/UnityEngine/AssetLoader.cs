// Stand-in for Unity's editor-saved scenes, prefabs and data assets: builds them from the JSON files under assets/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class AssetLoader
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Filling of nested serializable classes stops six levels down here; Unity's serializer
        /// allows ten.
        /// </summary>
        const int MaxFillDepth = 6;

        static readonly Dictionary<string, ScriptableObject> data = new Dictionary<string, ScriptableObject>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), Object> placeholders = new Dictionary<(Type, string), Object>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static readonly Dictionary<(Type, string), MemberInfo> memberCache = new Dictionary<(Type, string), MemberInfo>();
        static readonly Dictionary<Type, FieldInfo[]> serializedCache = new Dictionary<Type, FieldInfo[]>();

        public static Func<string, Type> ResolveType;

        class Build
        {
            public readonly List<GameObject> roots = new List<GameObject>();
            public readonly List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
            public readonly List<Component> created = new List<Component>();
            public readonly HashSet<Component> filled = new HashSet<Component>();
            public readonly HashSet<(object, string)> givenNull = new HashSet<(object, string)>(ReferencePairComparer.Instance);
            public bool isData;
        }

        public static T LoadData<T>(string name) where T : ScriptableObject => LoadData(name) as T;

        static ScriptableObject LoadData(string name)
        {
            if (data.TryGetValue(name, out ScriptableObject so)) return so;
            string path = Path.Combine(Engine.AssetsRoot, "data", name + ".json");
            if (!File.Exists(path))
            {
                Console.WriteLine("Data file missing: assets/data/" + name + ".json");
                return null;
            }
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), Options);
            return BuildData(doc.RootElement, name, null, true);
        }

        static ScriptableObject BuildData(JsonElement e, string name, Type expected, bool cache)
        {
            Type type = Resolve(Str(e, "type"), typeof(ScriptableObject)) ?? expected;
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Debug.LogError("Unknown data asset type '" + Str(e, "type") + "' in " + name);
                return null;
            }
            var so = (ScriptableObject)Cloner.Create(type);
            so.name = name;
            if (cache) data[name] = so;
            var build = new Build { isData = true };
            if (e.TryGetProperty("fields", out JsonElement f)) SetFields(so, f, build);
            Fill(so, null, build, 0, new HashSet<Type>());
            Cloner.AfterDeserialize(so);
            return so;
        }

        internal static IEnumerable<ScriptableObject> LoadedData() => new List<ScriptableObject>(data.Values);

        public static GameObject LoadPrefab(string name)
        {
            if (prefabs.TryGetValue(name, out GameObject go)) return go;
            string path = Path.Combine(Engine.AssetsRoot, "prefabs", name + ".json");
            if (!File.Exists(path))
            {
                Console.WriteLine("Prefab file missing: assets/prefabs/" + name + ".json");
                return null;
            }
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), Options);
            var build = new Build();
            go = CreateObject(doc.RootElement, null, build);
            prefabs[name] = go;
            Finish(build);
            return go;
        }

        internal static void BuildScene(string name)
        {
            string path = Path.Combine(Engine.AssetsRoot, "scenes", name + ".json");
            if (!File.Exists(path))
            {
                Console.WriteLine("Scene file missing: assets/scenes/" + name + ".json");
                return;
            }
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), Options);
            JsonElement list = doc.RootElement;
            if (list.ValueKind == JsonValueKind.Object) list = list.GetProperty("objects");
            var build = new Build();
            foreach (JsonElement e in list.EnumerateArray()) CreateObject(e, null, build);
            Finish(build);
            foreach (GameObject root in build.roots)
            {
                foreach (GameObject go in Engine.Tree(root)) go.isLive = true;
                Engine.AddRoot(root);
            }
            foreach (GameObject root in build.roots) Engine.SyncTree(root);
        }

        internal static void Reset()
        {
            data.Clear();
            prefabs.Clear();
            placeholders.Clear();
        }

        static readonly JsonDocumentOptions Options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

        static string Str(JsonElement e, string key) =>
            e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;

        // ---- objects ----

        static GameObject CreateObject(JsonElement e, Transform parent, Build build)
        {
            var go = new GameObject(Str(e, "name") ?? "GameObject", false);
            if (e.TryGetProperty("active", out JsonElement a) && a.ValueKind == JsonValueKind.False) go.active = false;
            if (Str(e, "tag") is string tag) go.tag = tag;
            if (parent != null) Attach(go, parent);
            else build.roots.Add(go);
            var claimed = new HashSet<Component>();
            if (e.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement ce in comps.EnumerateArray())
                {
                    string typeName = Str(ce, "type");
                    Type type = Resolve(typeName, typeof(Component));
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                    {
                        Debug.LogError("Unknown component type '" + typeName + "' on " + go.name);
                        continue;
                    }
                    Component c = null;
                    foreach (Component existing in go.components)
                        if (existing.GetType() == type && !claimed.Contains(existing)) { c = existing; break; }
                    int before = go.components.Count;
                    if (c == null) c = go.AddComponent(type);
                    claimed.Add(c);
                    for (int i = before; i < go.components.Count; i++) build.created.Add(go.components[i]);
                    if (!build.created.Contains(c)) build.created.Add(c);
                    if (ce.TryGetProperty("fields", out JsonElement f)) build.fields.Add(new KeyValuePair<Component, JsonElement>(c, f.Clone()));
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement ch in children.EnumerateArray()) CreateObject(ch, go.transform, build);
            return go;
        }

        static void Attach(GameObject go, Transform parent)
        {
            if (parent is RectTransform) go.AddComponent<RectTransform>();
            go.transform.parentTransform = parent;
            parent.children.Add(go.transform);
        }

        static void Finish(Build build)
        {
            foreach (KeyValuePair<Component, JsonElement> kv in build.fields) SetFields(kv.Key, kv.Value, build);
            foreach (Component c in build.created.ToArray()) FillComponent(c, build, 0, new HashSet<Type>());
            foreach (Component c in build.filled) Cloner.AfterDeserialize(c);
        }

        // ---- field values ----

        static void SetFields(object target, JsonElement fields, Build build)
        {
            if (fields.ValueKind != JsonValueKind.Object) return;
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                MemberInfo m = FindMember(target.GetType(), p.Name);
                if (m == null)
                {
                    Debug.LogWarning("No field '" + p.Name + "' on " + target.GetType().Name);
                    continue;
                }
                if (p.Value.ValueKind == JsonValueKind.Null) build.givenNull.Add((target, m.Name));
                try
                {
                    if (m is FieldInfo fi) fi.SetValue(target, Convert(p.Value, fi.FieldType, build));
                    else if (m is PropertyInfo pi) pi.SetValue(target, Convert(p.Value, pi.PropertyType, build));
                }
                catch (Exception ex)
                {
                    Debug.LogError("Field '" + p.Name + "' of " + target.GetType().Name + ": " + (ex.InnerException ?? ex).Message);
                }
            }
        }

        static MemberInfo FindMember(Type type, string name)
        {
            if (memberCache.TryGetValue((type, name), out MemberInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                    if (f.Name == name || f.GetCustomAttribute<Serialization.FormerlySerializedAsAttribute>()?.oldName == name)
                    { found = f; break; }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, Members);
                // Properties with a setter can be given values here, as a fallback when no field
                // matches; Unity's serializer restores fields only.
                if (p != null && p.GetSetMethod(true) != null && p.GetIndexParameters().Length == 0) found = p;
            }
            return memberCache[(type, name)] = found;
        }

        static object Convert(JsonElement v, Type t, Build build)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (v.ValueKind == JsonValueKind.Object)
            {
                if (Str(v, "asset") is string asset)
                {
                    ScriptableObject so = LoadData(asset);
                    return t.IsInstanceOfType(so) ? so : null;
                }
                if (Str(v, "prefab") is string prefab) return AsType(LoadPrefab(prefab), t);
                if (Str(v, "ref") is string path)
                {
                    if (build.isData) return null;
                    GameObject target = FindPath(build, path);
                    if (target == null) Debug.LogError("Reference not found: " + path);
                    return AsType(target, t);
                }
            }
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.GetBoolean();
            if (t.IsEnum)
            {
                if (v.ValueKind == JsonValueKind.Number) return Enum.ToObject(t, v.GetInt64());
                return Enum.Parse(t, v.GetString(), true);
            }
            if (t.IsPrimitive)
            {
                if (v.ValueKind == JsonValueKind.String) return System.Convert.ChangeType(v.GetString(), t, System.Globalization.CultureInfo.InvariantCulture);
                return System.Convert.ChangeType(v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(t)) return ConvertObject(v, t, build);
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                var items = new List<object>();
                if (v.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement item in v.EnumerateArray()) items.Add(Convert(item, et, build));
                Array arr = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (DictionaryTypes(t, out Type kt, out Type vt))
            {
                var dict = (IDictionary)Cloner.Create(t.IsInterface ? typeof(Dictionary<,>).MakeGenericType(kt, vt) : t);
                if (v.ValueKind == JsonValueKind.Object)
                    foreach (JsonProperty p in v.EnumerateObject()) dict[ConvertKey(p.Name, kt)] = Convert(p.Value, vt, build);
                return dict;
            }
            if (typeof(IList).IsAssignableFrom(t) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>))
            {
                Type et = ElementType(t);
                var list = (IList)Cloner.Create(t.IsInterface ? typeof(List<>).MakeGenericType(et) : t);
                if (v.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement item in v.EnumerateArray()) list.Add(Convert(item, et, build));
                return list;
            }
            if (t.IsValueType) return ConvertStruct(v, t, build);
            if (v.ValueKind == JsonValueKind.Object)
            {
                Type concrete = t;
                JsonElement fields = v;
                if (Str(v, "type") is string typeName && v.TryGetProperty("fields", out JsonElement f))
                {
                    concrete = Resolve(typeName, t) ?? t;
                    fields = f;
                }
                if (concrete.IsAbstract || concrete.IsInterface) return null;
                object obj = Cloner.Create(concrete);
                SetFields(obj, fields, build);
                Fill(obj, null, build, 1, new HashSet<Type>());
                return obj;
            }
            throw new FormatException("cannot read " + v.ValueKind + " as " + t.Name);
        }

        static object ConvertStruct(JsonElement v, Type t, Build build)
        {
            object boxed = Activator.CreateInstance(t);
            if (v.ValueKind == JsonValueKind.Array)
            {
                var fields = new List<FieldInfo>(t.GetFields(BindingFlags.Instance | BindingFlags.Public));
                fields.Sort((a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray())
                {
                    if (i >= fields.Count) break;
                    fields[i].SetValue(boxed, Convert(item, fields[i].FieldType, build));
                    i++;
                }
            }
            else SetFields(boxed, v, build);
            return boxed;
        }

        static object ConvertKey(string key, Type kt)
        {
            if (kt == typeof(string)) return key;
            if (kt.IsEnum) return Enum.Parse(kt, key, true);
            return System.Convert.ChangeType(key, kt, System.Globalization.CultureInfo.InvariantCulture);
        }

        static bool DictionaryTypes(Type t, out Type kt, out Type vt)
        {
            kt = vt = null;
            if (!typeof(IDictionary).IsAssignableFrom(t) && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IDictionary<,>))) return false;
            var all = new List<Type>(t.GetInterfaces()) { t };
            foreach (Type i in all)
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>))
                {
                    Type[] args = i.GetGenericArguments();
                    kt = args[0];
                    vt = args[1];
                    return true;
                }
            return false;
        }

        static Type ElementType(Type t)
        {
            foreach (Type i in new List<Type>(t.GetInterfaces()) { t })
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)) return i.GetGenericArguments()[0];
            return typeof(object);
        }

        static object ConvertObject(JsonElement v, Type t, Build build)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(t))
            {
                if (v.ValueKind == JsonValueKind.Object) return BuildData(v, t.Name, t, false);
                if (v.ValueKind != JsonValueKind.String) return null;
                string name = v.GetString();
                if (File.Exists(Path.Combine(Engine.AssetsRoot, "data", name + ".json")))
                {
                    ScriptableObject so = LoadData(name);
                    if (t.IsInstanceOfType(so)) return so;
                }
                return Placeholder(t, name);
            }
            if (v.ValueKind == JsonValueKind.String && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
                return Placeholder(t, v.GetString());
            throw new FormatException("a " + t.Name + " needs {\"ref\": …} or {\"prefab\": …}");
        }

        static object AsType(GameObject go, Type t)
        {
            if (go == null) return null;
            if (t.IsAssignableFrom(typeof(GameObject))) return go;
            if (typeof(Transform).IsAssignableFrom(t)) return t.IsInstanceOfType(go.transform) ? go.transform : null;
            return go.GetComponent(t);
        }

        static GameObject FindPath(Build build, string path)
        {
            string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject root in build.roots)
                if (root.name == parts[0])
                {
                    if (parts.Length == 1) return root;
                    Transform t = root.transform.Find(parts[1]);
                    if (t != null) return t.gameObject;
                }
            foreach (GameObject root in build.roots)
            {
                Transform t = root.transform.Find(path.Trim('/'));
                if (t != null) return t.gameObject;
            }
            return null;
        }

        static Object Placeholder(Type t, string name)
        {
            if (t.IsAbstract || t == typeof(Object)) return null;
            if (placeholders.TryGetValue((t, name), out Object found)) return found;
            Object o = null;
            if (t.Name == "TextAsset")
            {
                string text = ReadText(name);
                o = (Object)(text == null ? Cloner.Create(t) : Activator.CreateInstance(t, text));
                o.name = Path.GetFileNameWithoutExtension(name);
            }
            else
            {
                o = (Object)Cloner.Create(t);
                o.name = name;
            }
            return placeholders[(t, name)] = o;
        }

        static string ReadText(string name)
        {
            foreach (string ext in new[] { "", ".csv", ".txt", ".json" })
            {
                string path = Path.Combine(Engine.AssetsRoot, "texts", name + ext);
                if (File.Exists(path)) return File.ReadAllText(path);
            }
            return null;
        }

        // ---- editor-like fill ----

        sealed class ReferencePairComparer : IEqualityComparer<(object, string)>
        {
            public static readonly ReferencePairComparer Instance = new ReferencePairComparer();
            public bool Equals((object, string) a, (object, string) b) => ReferenceEquals(a.Item1, b.Item1) && a.Item2 == b.Item2;
            public int GetHashCode((object, string) k) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(k.Item1) ^ k.Item2.GetHashCode();
        }

        static FieldInfo[] SerializedFields(Type type)
        {
            if (serializedCache.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && (t.Namespace ?? "") != "UnityEngine"; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsLiteral
                        && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !Cloner.IsDelegateLike(f.FieldType))
                        list.Add(f);
            return serializedCache[type] = list.ToArray();
        }

        static void FillComponent(Component c, Build build, int depth, HashSet<Type> path)
        {
            if (!build.filled.Add(c)) return;
            path = new HashSet<Type>(path) { c.GetType() };
            Fill(c, c.gameObject, build, depth, path);
        }

        static void Fill(object target, GameObject owner, Build build, int depth, HashSet<Type> path)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                // A field given null in the JSON keeps that null, so a string, array, list or
                // serializable class can stay null here; Unity's deserializer gives an empty
                // string, an empty array or list, or a new instance instead.
                if (build.givenNull.Contains((target, f.Name))) continue;
                object value = f.GetValue(target);
                Type t = f.FieldType;
                if (value is Object uo ? !Object.IsNull(uo) : value != null)
                {
                    if (depth < MaxFillDepth && Cloner.IsSerializableClass(value.GetType()) && !path.Contains(value.GetType()))
                        Fill(value, owner, build, depth + 1, new HashSet<Type>(path) { value.GetType() });
                    continue;
                }
                object made = null;
                if (t == typeof(string)) made = "";
                else if (t.IsArray) made = Array.CreateInstance(t.GetElementType(), 0);
                else if ((typeof(IList).IsAssignableFrom(t) || typeof(IDictionary).IsAssignableFrom(t)) && !t.IsAbstract && !t.IsInterface) made = Cloner.Create(t);
                else if (t.IsAbstract || t.IsInterface || depth >= MaxFillDepth || path.Contains(t)) continue;
                else if (typeof(Object).IsAssignableFrom(t))
                {
                    if (typeof(ScriptableObject).IsAssignableFrom(t)) continue;
                    // Unlike Unity, which leaves an unassigned object reference null, a null
                    // GameObject or Component field without HideInInspector on a scene or prefab
                    // object gets a new child object named after the field, with its new
                    // components filled in turn, and other engine object types get a placeholder
                    // cached by type and field name; ScriptableObject fields stay null as in
                    // Unity.
                    bool isObject = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
                    if (isObject)
                    {
                        if (owner == null || f.IsDefined(typeof(HideInInspector))) continue;
                        var child = new GameObject(f.Name, false);
                        Attach(child, owner.transform);
                        if (t == typeof(GameObject)) made = child;
                        else
                        {
                            made = t == typeof(Transform) ? child.transform : child.AddComponent(t);
                            foreach (Component cc in child.components.ToArray())
                                if (!(cc is Transform)) FillComponent(cc, build, depth + 1, path);
                        }
                    }
                    else made = Placeholder(t, f.Name);
                }
                else if (Cloner.IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    made = Activator.CreateInstance(t);
                    Fill(made, owner, build, depth + 1, new HashSet<Type>(path) { t });
                }
                if (made != null) f.SetValue(target, made);
            }
        }

        // ---- types ----

        static Type Resolve(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Type t = ResolveType?.Invoke(name);
            if (t != null) return t;
            string key = name + "|" + baseType?.FullName;
            if (typeCache.TryGetValue(key, out t)) return t;
            try { Assembly.Load("Game"); } catch (Exception) { }
            Type fallback = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, x => x != null); }
                foreach (Type candidate in types)
                    if ((candidate.Name == name || candidate.FullName == name) && !candidate.IsGenericTypeDefinition)
                    {
                        if (baseType == null || baseType.IsAssignableFrom(candidate)) { t = candidate; break; }
                        fallback ??= candidate;
                    }
                if (t != null) break;
            }
            t ??= fallback;
            if (t != null) typeCache[key] = t;
            return t;
        }
    }
}
