// Stand-in for UnityEngine (Unity 2018): GameObject, Component, Behaviour, MonoBehaviour (components, active state,
// lifecycle callbacks found by reflection, coroutines). Written from the project's callers; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, dontDestroyOnLoad;
        bool _activeSelf = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        /// <summary>An asset (prefab) stays out of the scene: no callbacks until Engine.EnterScene.</summary>
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            // Every object here gets a RectTransform; a new GameObject in Unity gets a plain
            // Transform.
            transform = new RectTransform();
            transform.go = this;
            components.Add(transform);
            if (!asset) { inScene = true; Engine.Register(this); }
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is kept; Unity rejects a tag that is not defined in the project's tag
        /// settings.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        #region Active state
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value)
        {
            if (value == _activeSelf) return;
            ChangeActive(this, () => _activeSelf = value);
        }
        internal void SetActiveRaw(bool value) { _activeSelf = value; }

        /// <summary>Runs a change that may alter activeInHierarchy below root, then sends OnEnable/OnDisable (and the
        /// first Awake) to the behaviours whose state changed.</summary>
        internal static void ChangeActive(GameObject root, Action change)
        {
            var before = root.Tree().Select(g => new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy)).ToList();
            change();
            foreach (var pair in before)
                if (pair.Key.inScene && !pair.Key.destroyed && pair.Key.activeInHierarchy != pair.Value)
                    pair.Key.RefreshBehaviours();
        }
        internal void RefreshBehaviours()
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (!activeInHierarchy) Engine.StopCoroutines(mb);
                mb.RefreshState();
            }
        }
        /// <summary>This object and all below it, parents first.</summary>
        internal List<GameObject> Tree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            return list;
        }
        #endregion

        #region Components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (inScene && c is MonoBehaviour mb) mb.RefreshState();
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
        #endregion

        #region Find
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                return Engine.SceneObjects.Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy)
                    .Select(g => g.transform.Find(parts[1])).FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
            }
            return Engine.SceneObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        #endregion

        internal override void DestroyNow(bool callbacks)
        {
            if (destroyed) return;
            var tree = Tree();
            if (callbacks && inScene)
            {
                var behaviours = tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (var mb in behaviours) { mb.destroying = true; mb.RefreshState(); }
                foreach (var mb in behaviours) if (mb.awoken) Engine.Call(mb, "OnDestroy");
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
            foreach (var g in tree)
            {
                g.destroyed = true;
                foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) Engine.StopCoroutines(mb); }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        internal override string GetName() { return go != null ? go.name : base.GetName(); }
        internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }

        internal override void DestroyNow(bool callbacks)
        {
            // Destroying a Transform is silently ignored here; Unity refuses it with an error
            // message.
            if (destroyed || this is Transform) return;
            if (this is MonoBehaviour mb && callbacks && go.inScene)
            {
                mb.destroying = true; mb.RefreshState();
                if (mb.awoken) Engine.Call(mb, "OnDestroy");
                Engine.StopCoroutines(mb);
            }
            go.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; if (go != null && go.inScene && this is MonoBehaviour mb) mb.RefreshState(); }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live, destroying;
        public bool useGUILayout { get; set; } = true;

        /// <summary>Sends Awake (once, when first active) and OnEnable/OnDisable when the live state changes.</summary>
        internal void RefreshState()
        {
            if (destroyed) return;
            if (!awoken && !destroying && go.activeInHierarchy) { awoken = true; Engine.Call(this, "Awake"); }
            bool shouldLive = awoken && !destroying && !destroyed && enabled && go.activeInHierarchy;
            if (shouldLive == live) return;
            live = shouldLive;
            Engine.Call(this, shouldLive ? "OnEnable" : "OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started: the game object '" + name + "' is inactive");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
    }
}
