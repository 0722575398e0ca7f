// Stand-in for UnityEngine (Unity 2018): Object (identity, destroyed == null, Destroy, Instantiate) and the
// serialization attributes. Written from the project's callers; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        int _id = ++_nextId;
        string _name = "";
        internal bool destroyed;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string value) { _name = value ?? ""; }
        /// <summary>
        /// Only stored in this stub; in Unity these flags decide whether an object is shown in the
        /// editor, saved with the scene or unloaded.
        /// </summary>
        public HideFlags hideFlags { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return _id; }
        public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        // --- Destroy ---
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) obj.DestroyNow(true); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }
        /// <summary>Marks the object destroyed (GameObjects and Components override this to run OnDisable/OnDestroy).</summary>
        internal virtual void DestroyNow(bool callbacks) { destroyed = true; }

        /// <summary>A copy of a plain asset (Material overrides it to copy its property tables).</summary>
        internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

        // --- Find ---
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components on active scene objects are searched here, so for T = GameObject or
            // a non-component type such as a ScriptableObject this stub returns an empty array,
            // whereas Unity also returns active GameObjects and loaded objects of type T.
            return Engine.SceneObjects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).OfType<T>().Where(c => c).ToArray();
        }

        // --- Instantiate ---
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, false, position, rotation); }

        /// <summary>Copies a GameObject tree (or a component's tree, returning the copied component) into the scene,
        /// or makes a shallow copy of any other Object.</summary>
        static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = original.CloneAsset();
                copy._id = ++_nextId; copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(srcRoot, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                Serialized.CopyFields(pair.Key, pair.Value, map);
            Transform t = root.transform, src = srcRoot.transform;
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            else if (parent == null || worldPositionStays) { t.position = src.position; t.rotation = src.rotation; }
            Engine.EnterScene(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
            go.SetActiveRaw(src.activeSelf);
            map[src] = go; map[src.transform] = go.transform;
            Serialized.CopyFields(src.transform, go.transform, map);
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in src.transform)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }
    }

    /// <summary>Kept and saved by the project (ES2); it changes nothing here.</summary>
    [Flags] public enum HideFlags { None = 0 }

    // --- Attributes (only markers; SerializeField and NonSerialized decide what is serialized) ---
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
