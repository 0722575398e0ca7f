// Stand-in for Unity's prefab serialization (Unity 2018): PrefabJson (not a Unity class) builds GameObject trees
// from the project's prefab JSON format (see the shared contract). Written from the project's callers and the
// shared contract; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PrefabJson
    {
        static readonly Dictionary<string, GameObject> _cache = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        #region Building
        /// <summary>The prefab at &lt;ResourcesRoot&gt;/path.json, built once as an asset (no callbacks); null when there is no file.</summary>
        public static GameObject Load(string resourcesPath)
        {
            string key = resourcesPath.Replace('\\', '/');
            GameObject go;
            if (_cache.TryGetValue(key, out go) && go) return go;
            string file = Path.Combine(Engine.ResourcesRoot, key + ".json");
            if (!File.Exists(file)) return null;
            go = Build(JObject.Parse(File.ReadAllText(file)), true);
            _cache[key] = go;
            return go;
        }

        /// <summary>Builds a GameObject tree from a node; unless asAsset, it then enters the scene (Awake, OnEnable).
        /// A {"ref"} path that is not in the tree goes to sceneRef when one is given (the scene's objects).</summary>
        public static GameObject Build(JObject node, bool asAsset, Func<string, Object> sceneRef = null)
        {
            var pending = new List<KeyValuePair<Component, JObject>>();
            GameObject root = BuildNode(node, pending);
            Func<string, Object> resolve = path => sceneRef != null && !string.IsNullOrEmpty(path) && root.transform.Find(path) == null
                ? sceneRef(path) : FindPath(root, path);
            foreach (var p in pending) Apply(p.Key, p.Value, resolve);
            if (!asAsset) Engine.EnterScene(root);
            return root;
        }

        internal static void ClearCache()
        {
            foreach (GameObject go in _cache.Values) if (go) go.DestroyNow(false);
            _cache.Clear();
            Resources.ClearPlaceholders();
        }

        static GameObject BuildNode(JObject node, List<KeyValuePair<Component, JObject>> pending)
        {
            var go = new GameObject((string)node["name"] ?? "GameObject", true);
            if (node["active"] != null) go.SetActiveRaw((bool)node["active"]);
            if (node["tag"] != null) go.tag = (string)node["tag"];
            Transform t = go.transform;
            if (node["position"] != null) t.localPosition = (Vector3)Convert(node["position"], typeof(Vector3), null, null);
            // Rotation is read as Euler angles in degrees and turned into a quaternion, whereas
            // Unity's own prefab data stores localRotation as a quaternion.
            if (node["rotation"] != null) t.localRotation = Quaternion.Euler((Vector3)Convert(node["rotation"], typeof(Vector3), null, null));
            if (node["scale"] != null) t.localScale = (Vector3)Convert(node["scale"], typeof(Vector3), null, null);
            foreach (JObject c in node["components"] ?? new JArray())
            {
                Type type = FindType((string)c["type"]);
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                {
                    Warn("unknown component type '" + c["type"] + "' on " + go.name);
                    continue;
                }
                Component comp = go.AddComponent(type);
                if (c["fields"] is JObject fields) pending.Add(new KeyValuePair<Component, JObject>(comp, fields));
            }
            foreach (JObject child in node["children"] ?? new JArray())
                BuildNode(child, pending).transform.SetParent(t, false);
            return go;
        }

        static Object FindPath(GameObject root, string path)
        {
            Transform t = string.IsNullOrEmpty(path) ? root.transform : root.transform.Find(path);
            if (t == null) Warn("no object '" + path + "' under " + root.name);
            return t == null ? null : t.gameObject;
        }
        #endregion

        #region Fields
        /// <summary>Sets serialized fields from JSON (a public property of that name when no field has it); an unknown
        /// name or a bad value prints a warning and is skipped. resolveRef resolves {"ref": path}.</summary>
        public static void Apply(object target, JObject fields, Func<string, Object> resolveRef)
        {
            Type type = target.GetType();
            foreach (JProperty prop in fields.Properties())
            {
                try
                {
                    FieldInfo f = Serialized.Fields(type).LastOrDefault(x => x.Name == prop.Name);
                    if (f != null) { f.SetValue(target, Convert(prop.Value, f.FieldType, f.GetValue(target), resolveRef)); continue; }
                    // When no serialized field has the name, a writable public property is set
                    // through its setter, so any setter logic runs; Unity's deserialization writes
                    // only serialized fields and never calls property setters.
                    PropertyInfo p = type.GetProperty(prop.Name, BindingFlags.Instance | BindingFlags.Public);
                    if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                        p.SetValue(target, Convert(prop.Value, p.PropertyType, p.CanRead ? p.GetValue(target) : null, resolveRef));
                    else Warn(type.Name + " has no serialized field '" + prop.Name + "'");
                }
                catch (Exception e)
                {
                    Warn("cannot set " + type.Name + "." + prop.Name + " from " + prop.Value.ToString(Formatting.None) + ": " + e.Message);
                }
            }
        }

        static object Convert(JToken token, Type type, object existing, Func<string, Object> resolve)
        {
            if (token.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type)) return Reference(token, type, resolve);
            if (type == typeof(string)) return (string)token;
            if (type.IsEnum)
                return token.Type == JTokenType.String ? Enum.Parse(type, (string)token, true) : Enum.ToObject(type, (long)token);
            if (type.IsPrimitive) return token.ToObject(type);
            if (type == typeof(AnimationCurve))
            {
                var keys = (token is JObject o ? o["keys"] : token) ?? new JArray();
                return new AnimationCurve(keys.Select(k => k is JArray a
                    ? new Keyframe((float)a[0], (float)a[1]) : new Keyframe((float)k["time"], (float)k["value"]))
                    .OrderBy(k => k.time).ToArray());
            }
            if (token is JArray array)
            {
                Type element = Serialized.ElementType(type);
                if (element == null) return Numbers(array, type);
                var items = array.Select(item => Convert(item, element, null, resolve)).ToList();
                if (type.IsArray)
                {
                    Array result = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
                    return result;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            if (token is JObject obj)
            {
                object plain = existing ?? (type == typeof(Color) ? new Color(0, 0, 0, 1) : Serialized.Create(type));
                Apply(plain, obj, resolve);
                return plain;
            }
            return token.ToObject(type);
        }

        /// <summary>[x, y, z(, w)] into a Vector2/3/4 or Color (alpha 1 when not given); three numbers make a Quaternion from Euler angles.</summary>
        static object Numbers(JArray array, Type type)
        {
            if (type == typeof(Quaternion) && array.Count == 3) return Quaternion.Euler((float)array[0], (float)array[1], (float)array[2]);
            object boxed = type == typeof(Color) ? new Color(0, 0, 0, 1) : Activator.CreateInstance(type);
            FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < array.Count && i < fields.Length; i++) fields[i].SetValue(boxed, (float)array[i]);
            return boxed;
        }

        static Object Reference(JToken token, Type type, Func<string, Object> resolve)
        {
            if (token.Type == JTokenType.String)
            {
                if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
                    throw new FormatException("a GameObject or component needs {\"ref\": ...} or {\"prefab\": ...}");
                return Resources.Placeholder(type, (string)token);
            }
            var obj = token as JObject;
            Object found;
            if (obj != null && obj["ref"] != null) found = resolve((string)obj["ref"]);
            else if (obj != null && obj["prefab"] != null)
            {
                found = Load((string)obj["prefab"]);
                if (!found) throw new FileNotFoundException("no prefab '" + obj["prefab"] + "' under " + Engine.ResourcesRoot);
            }
            else throw new FormatException("expected {\"ref\": ...} or {\"prefab\": ...}");
            if (!found) return null;
            string componentName = (string)obj["component"];
            Type wanted = componentName != null ? FindType(componentName) : type;
            if (wanted == null) throw new TypeLoadException("unknown type '" + componentName + "'");
            GameObject go = found as GameObject ?? ((Component)found).gameObject;
            Object result = wanted.IsInstanceOfType(found) ? found
                : wanted == typeof(GameObject) ? go
                : go.GetComponent(wanted);
            if (!result || !type.IsInstanceOfType(result)) throw new MissingMemberException("no " + wanted.Name + " on " + go.name);
            return result;
        }
        #endregion

        /// <summary>The fields that Unity serializes for a type (the ones prefabs, settings and Instantiate set).</summary>
        public static FieldInfo[] SerializedFields(Type type) { return Serialized.Fields(type); }

        /// <summary>A type by full name, else by short class name, across the loaded assemblies (and those they reference).</summary>
        public static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Type type;
            if (_types.TryGetValue(name, out type)) return type;
            type = Search(name);
            if (type == null)
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().ToList())
                    foreach (AssemblyName r in a.GetReferencedAssemblies())
                        try { Assembly.Load(r); } catch (Exception) { }
                type = Search(name);
            }
            if (type != null) _types[name] = type;
            return type;
        }

        static Type Search(string name)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            Type full = assemblies.Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
            if (full != null) return full;
            return assemblies.Where(a => !a.IsDynamic).OrderBy(a => a.GetName().Name.StartsWith("System") || a.GetName().Name.StartsWith("Microsoft") ? 1 : 0)
                .SelectMany(Types).FirstOrDefault(t => t.Name == name && !t.IsNested);
        }

        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static void Warn(string message) { Debug.LogWarning("PrefabJson: " + message); }
    }
}
