// The console host's scene builder: it does what the Unity player does when it loads a scene of the
// game (the scenes themselves are not in the repository). One GameObject per scene component, serialized
// fields filled as the scene would fill them, settings from src/Resources/Settings, then Awake/OnEnable.
// The host and the tests both build their scenes through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using Newtonsoft.Json.Linq;
using TaldeNix.GALMELIA.Behaviours;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GalmeliaHost
{
    public static class SceneBuilder
    {
        /// <summary>The main (management) scene: each entry is one GameObject and the components it holds.</summary>
        public static readonly string[][] MainScene =
        {
            new[] { "GameStartSetup" }, new[] { "GlobalManager" },
            new[] { "MainSceneGlobalSmanager", "PlayerTeamData" }, new[] { "MainSceneUISmanager" },
            new[] { "SaveDatasManager" }, new[] { "RosterManager" }, new[] { "OrderPartsManager" },
            new[] { "OrderPartsMenuManager" }, new[] { "OrderPartsRevealManager" }, new[] { "ReplacePartsManager" },
            new[] { "SavePartManager" }, new[] { "ShopManager" }, new[] { "HospitalityManager" }, new[] { "AdManager" },
            new[] { "SoundManager" }, new[] { "BadWordsManager" }, new[] { "RaceSetupManager" },
            new[] { "SimulationManager" }, new[] { "QualifyingPracticeManager" }, new[] { "StartingGridManager" },
            new[] { "PrizeMenuManager" }, new[] { "EndOfSeasonManager" }, new[] { "StandingsMenuBehaviour", "Canvas" },
            new[] { "ColorTextureLoaderManager" }, new[] { "ResetPrefabManager" }, new[] { "DebugRaceManager" },
        };

        /// <summary>The race scene; the track's objects come from the current track's race prefab.</summary>
        public static readonly string[][] RaceScene =
        {
            new[] { "RaceManager" }, new[] { "BikesManager" }, new[] { "PlayerManager" }, new[] { "UIManager" },
            new[] { "RaceStartBehaviour" }, new[] { "RaceCameraBehaviour", "Rigidbody" }, new[] { "DebugRaceManager" },
        };

        static readonly Dictionary<string, GameObject> DataHolders = new Dictionary<string, GameObject>();
        static readonly List<Component> SceneComponents = new List<Component>();
        static readonly List<GameObject> Roots = new List<GameObject>();

        /// <summary>Name of the scene that is loaded (Main or Race).</summary>
        public static string CurrentScene { get; private set; }

        /// <summary>The components that the scene holds, in the order they were built.</summary>
        public static IReadOnlyList<Component> Components => SceneComponents;

        /// <summary>A new game: every object and global is let go, the globals get their starting values, the main scene loads.</summary>
        public static void NewGame(int? seed = null)
        {
            Engine.UnloadScene();
            Engine.Reset();
            FsmVariables.ResetGlobals();
            PlayMakerFSM.SentEvents.Clear();
            DataHolders.Clear();
            if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
            string globals = Path.Combine(Engine.ResourcesRoot, "Settings", "Globals.json");
            if (File.Exists(globals))
                foreach (JProperty p in JObject.Parse(File.ReadAllText(globals)).Properties())
                    SetGlobal(p.Name, p.Value);
            LoadScene("Main");
        }

        /// <summary>Loads a scene as SceneManager.LoadScene would: the objects of the scene left are let go.</summary>
        public static void LoadScene(string name)
        {
            Engine.UnloadScene();
            SceneComponents.Clear();
            CurrentScene = name;
            bool race = name.Equals("Race", StringComparison.OrdinalIgnoreCase);
            if (!race) GlobalManagerTrack();
            Roots.Clear();
            var roots = Roots;
            foreach (string[] entry in race ? RaceScene : MainScene)
            {
                var go = new GameObject(entry[0]);
                go.SetActive(false);
                foreach (string typeName in entry) SceneComponents.Add(go.AddComponent(FindType(typeName)));
                roots.Add(go);
            }
            if (race) roots.Add(BuildTrack());
            foreach (Component c in SceneComponents.ToList()) Wire(c, 0);
            foreach (Component c in SceneComponents.ToList()) ApplySettings(c);
            foreach (GameObject go in roots) go.SetActive(true);
            if (race) PrepareRace(roots.Last());
            else SaveDatasManager.INSTANCE.InitSaveArrayLists();
            Engine.Frame();
        }

        /// <summary>The scene's component of that type (by short or full name), else such a component kept across scenes
        /// (GameGmanager), or null.</summary>
        public static Component Find(string typeName)
        {
            Func<Component, bool> named = c => c != null && (c.GetType().Name == typeName || c.GetType().FullName == typeName);
            return SceneComponents.FirstOrDefault(named) ?? Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(named);
        }

        public static T Find<T>() where T : Component
        {
            return SceneComponents.OfType<T>().FirstOrDefault();
        }

        /// <summary>Sets a PlayMaker global from a JSON value: its type decides the variable's.</summary>
        public static void SetGlobal(string name, JToken value)
        {
            var vars = FsmVariables.GlobalVariables;
            switch (value.Type)
            {
                case JTokenType.Integer: vars.GetFsmInt(name).Value = value.Value<int>(); break;
                case JTokenType.Float: vars.GetFsmFloat(name).Value = value.Value<float>(); break;
                case JTokenType.Boolean: vars.GetFsmBool(name).Value = value.Value<bool>(); break;
                case JTokenType.Array:
                    var c = value.Values<float>().ToArray();
                    vars.GetFsmColor(name).Value = new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f); break;
                default: vars.GetFsmString(name).Value = value.Value<string>(); break;
            }
        }

        #region Track

        /// <summary>The current track's race prefab (way and pit-lane splines, landmarks, grid positions) in the scene.</summary>
        static GameObject BuildTrack()
        {
            GameObject track = FsmVariables.GlobalVariables.GetFsmGameObject("CurrentTrackGO").Value ?? GlobalManagerTrack();
            string path = "Tracks/" + track.GetComponent<TrackData>().TrackName.Replace(" ", "") + "Race";
            GameObject res = Object.Instantiate(PrefabJson.Load(path));
            res.name = "Track";
            res.SetActive(false);
            return res;
        }

        /// <summary>What the race scene holds besides its managers: only as many grid positions as riders race (with more
        /// than 20, BikesManager fills every position with teamsRidersList[position - 1]), and the race management FSM's part.</summary>
        static void PrepareRace(GameObject track)
        {
            // Each read of teamsRidersList may add one more hired rider, as BikesManager's reads will: read until it holds them all.
            int riders = 0;
            while (riders != GameGmanager.globalTeamsController.teamsRidersList.Count) riders = GameGmanager.globalTeamsController.teamsRidersList.Count;
            foreach (GridStartPositionBehaviour grid in track.GetComponentsInChildren<GridStartPositionBehaviour>(true))
                if (grid.position > riders) Object.DestroyImmediate(grid.gameObject);
            new GameObject("RaceManagementFSM").AddComponent<RaceManagementFSM>();
        }

        /// <summary>The race management FSM's state that the host plays: LoadManagerScene brings back the main scene.</summary>
        class RaceManagementFSM : MonoBehaviour
        {
            int _seen = PlayMakerFSM.SentEvents.Count;

            void LateUpdate()
            {
                for (; _seen < PlayMakerFSM.SentEvents.Count; _seen++)
                    if (PlayMakerFSM.SentEvents[_seen].EndsWith(": " + BikesManager.LOAD_MANAGER_SCENE_STRING)) { LoadScene("Main"); return; }
            }
        }

        /// <summary>What the season FSM does as the main scene loads: CurrentTrackGO is the track of the current round.</summary>
        static GameObject GlobalManagerTrack()
        {
            List<object> tracks = DataList("Tracks");
            int round = Mathf.Clamp(FsmVariables.GlobalVariables.GetFsmInt("CurrentRoundInt").Value, 1, tracks.Count);
            var fsm = FsmVariables.GlobalVariables.GetFsmGameObject("CurrentTrackGO");
            fsm.Value = (GameObject)tracks[round - 1];
            return fsm.Value;
        }

        #endregion

        #region Wiring

        static Type FindType(string name)
        {
            return PrefabJson.FindType(name) ?? throw new ArgumentException("No type " + name);
        }

        /// <summary>Fills the serialized fields that a scene would fill: managers, blank UI objects and plain classes.</summary>
        static void Wire(object target, int depth)
        {
            var owner = target as Component;
            foreach (FieldInfo f in PrefabJson.SerializedFields(target.GetType()))
            {
                object value = f.GetValue(target);
                if (value != null && !(value is Object o && o == null)) { if (IsPlainClass(f.FieldType) && depth < 4) Wire(value, depth + 1); continue; }
                object made = Make(f.FieldType, f.Name, owner != null ? owner.transform : ParentOf(target), depth);
                if (made != null) f.SetValue(target, made);
            }
        }

        static readonly Dictionary<object, Transform> PlainParents = new Dictionary<object, Transform>();

        static Transform ParentOf(object plain)
        {
            Transform t;
            return PlainParents.TryGetValue(plain, out t) ? t : null;
        }

        static object Make(Type type, string fieldName, Transform parent, int depth)
        {
            string name = fieldName.TrimStart('_');
            if (typeof(Component).IsAssignableFrom(type))
            {
                Component manager = SceneComponents.FirstOrDefault(c => type.IsInstanceOfType(c));
                if (manager != null) return manager;
                if (type.IsAbstract || type == typeof(Data.PartData)) return null; // a part slot is empty until a part is ordered
                var go = new GameObject(name);
                go.transform.SetParent(parent, false);
                Component made = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                if (depth < 3 && !(made is Transform)) Wire(made, depth + 1);
                return made;
            }
            if (type == typeof(GameObject))
            {
                var go = new GameObject(name);
                go.transform.SetParent(parent, false);
                return go;
            }
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                return typeof(Resources).GetMethod("Load").MakeGenericMethod(type).Invoke(null, new object[] { name });
            }
            if (IsPlainClass(type) && depth < 4)
            {
                object plain = Activator.CreateInstance(type);
                PlainParents[plain] = parent;
                Wire(plain, depth + 1);
                return plain;
            }
            return null;
        }

        static bool IsPlainClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray
                && !typeof(IEnumerable).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                && t.GetConstructor(Type.EmptyTypes) != null;
        }

        #endregion

        #region Settings

        /// <summary>Applies Settings/&lt;ComponentType&gt;.json to the component (see DESIGN.md).</summary>
        static void ApplySettings(Component c)
        {
            string file = Path.Combine(Engine.ResourcesRoot, "Settings", c.GetType().Name + ".json");
            if (!File.Exists(file)) return;
            Apply(c, JObject.Parse(File.ReadAllText(file)), c.transform);
        }

        static void Apply(object target, JObject fields, Transform parent)
        {
            var plain = new JObject();
            foreach (JProperty p in fields.Properties())
            {
                FieldInfo f = PrefabJson.SerializedFields(target.GetType()).FirstOrDefault(x => x.Name == p.Name);
                object special = f == null ? null : Special(f, p.Value, parent);
                if (special != null) f.SetValue(target, special);
                else if (f != null && IsPlainClass(f.FieldType) && p.Value is JObject inner && f.GetValue(target) != null)
                    Apply(f.GetValue(target), inner, parent);
                else plain.Add(p.Name, p.Value);
            }
            if (plain.HasValues) PrefabJson.Apply(target, plain, ResolveRef);
        }

        /// <summary>The host's own kinds of value: {"data"} (and lists of them), {"node"}, {"instance"}, {"blanks"}.</summary>
        static object Special(FieldInfo f, JToken value, Transform parent)
        {
            var obj = value as JObject;
            if (f.FieldType == typeof(GameObject) && value is JArray arr && arr.All(x => x is JObject o && o["data"] != null))
            {
                var holder = new GameObject(f.Name.TrimStart('_'));
                holder.transform.SetParent(parent, false);
                foreach (JObject d in arr) AddProxy(holder, d);
                return holder;
            }
            if (obj == null) return null;
            if (obj["data"] != null && f.FieldType == typeof(GameObject))
            {
                var holder = new GameObject(f.Name.TrimStart('_'));
                holder.transform.SetParent(parent, false);
                AddProxy(holder, obj);
                return holder;
            }
            if (obj["node"] != null)
            {
                GameObject go = PrefabJson.Build((JObject)obj["node"], false, ResolveRef);
                go.transform.SetParent(parent, false);
                return typeof(Component).IsAssignableFrom(f.FieldType) ? (object)go.GetComponent(f.FieldType) : go;
            }
            if (obj["instance"] != null)
            {
                GameObject go = Object.Instantiate(PrefabJson.Load((string)obj["instance"]), parent);
                go.name = f.Name.TrimStart('_');
                return go;
            }
            if (obj["blanks"] != null)
            {
                Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
                int n = obj["blanks"].Value<int>();
                IList list = f.FieldType.IsArray ? (IList)Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(f.FieldType);
                for (int i = 0; i < n; i++)
                {
                    object made = Make(element, f.Name + (i + 1), parent, 1);
                    if (f.FieldType.IsArray) list[i] = made; else list.Add(made);
                }
                return list;
            }
            return null;
        }

        static void AddProxy(GameObject holder, JObject d)
        {
            var proxy = holder.AddComponent<PlayMakerArrayListProxy>();
            proxy.referenceName = (string)d["referenceName"] ?? (string)d["data"];
            if ((string)d["data"] == "") return;
            foreach (object o in DataList((string)d["data"]))
            {
                proxy._arrayList.Add(o);
                proxy.preFillGameObjectList.Add((GameObject)o);
            }
        }

        /// <summary>The data objects of Data/&lt;name&gt; (the prefab's children), the same objects for every proxy.</summary>
        public static List<object> DataList(string name)
        {
            GameObject root;
            if (!DataHolders.TryGetValue(name, out root) || root == null)
            {
                root = PrefabJson.Load("Data/" + name);
                DataHolders[name] = root;
            }
            var res = new List<object>();
            foreach (Transform child in root.transform) res.Add(child.gameObject);
            return res;
        }

        /// <summary>{"ref": "Name/child/path"}: the object of a scene component (by type) or a root (Track), or a child of it.</summary>
        static Object ResolveRef(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            Component c = Find(parts[0]);
            GameObject root = c != null ? c.gameObject : Roots.FirstOrDefault(r => r.name == parts[0]);
            if (root == null) return null;
            return parts.Length == 1 ? root : root.transform.Find(parts[1])?.gameObject;
        }

        #endregion
    }
}
