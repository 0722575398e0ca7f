// The console host's commands: what a user's touches on the scenes' buttons, toggles and sliders, and the
// FSMs' Call Method actions, would do (see DESIGN.md, "The host").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DigitalRubyShared;
using HutongGames.PlayMaker;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GalmeliaHost
{
    /// <summary>
    /// Runs one console command at a time. Run splits the line into words and sends them to a
    /// handler. The handlers reach scene objects by reflection, through Resolve's Type.field paths
    /// or SceneBuilder's component lookup, and print to Engine.Output.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// save and load use this same path, so load reads back what save last wrote for the
        /// scene's PlayerTeamData.
        /// </summary>
        const string SaveFile = "defaultFile.txt?tag=PlayerTeamData";
        /// <summary>
        /// Numbers are parsed and printed with the invariant culture, so "1.5" means one and a half
        /// whatever the machine's locale.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static TextWriter Out => Engine.Output;

        /// <summary>Runs one command line; false when the user quits.</summary>
        public static bool Run(string line)
        {
            List<string> words = Split(line);
            // Blank lines and lines whose first word starts with "#" do nothing and keep the input
            // loop running, so piped scripts can carry comments.
            if (words.Count == 0 || words[0].StartsWith("#")) return true;
            string[] args = words.Skip(1).ToArray();
            try
            {
                switch (words[0])
                {
                    case "quit": return false;
                    // A command given too few words fails at args[0] with an
                    // IndexOutOfRangeException, which the catch below prints without ending the
                    // host.
                    case "call": Call(args[0], args.Skip(1).ToArray()); break;
                    case "click": Click(args[0], args.Length > 1 ? args[1] : null); break;
                    case "set":
                        // A dotted name is a field path into a scene component; a bare name is a
                        // PlayMaker global. The remaining words are joined with single spaces, so
                        // a value keeps runs of spaces only when it is quoted.
                        if (args[0].Contains(".")) SetField(args[0], string.Join(" ", args.Skip(1)));
                        else SetVariable(args[0], string.Join(" ", args.Skip(1)));
                        break;
                    case "get": Out.WriteLine(args[0] + " = " + Show(args[0].Contains(".") ? Resolve(args[0]) : Variable(args[0]).RawValue)); break;
                    case "frames": Engine.Frames(int.Parse(args[0])); break;
                    case "scene": SceneBuilder.LoadScene(args[0]); break;
                    case "texts": Texts(args.Length > 0 ? args[0] : null); break;
                    case "save": ES2.Save(SceneBuilder.Find<PlayerTeamData>(), SaveFile); Out.WriteLine("Saved " + SaveFile); break;
                    case "load":
                        ES2.Load<PlayerTeamData>(SaveFile, SceneBuilder.Find<PlayerTeamData>());
                        Out.WriteLine("Loaded " + SaveFile); break;
                    default: Out.WriteLine("Unknown command: " + words[0]); break;
                }
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps whatever the called method threw; unwrapping it prints
                // the game's own exception type and message.
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
                // Only the top stack frame is printed, which places the throw without flooding the
                // console; a null trace prints an empty line.
                Out.WriteLine(e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            }
            return true;
        }

        static List<string> Split(string line)
        {
            // Each match is either a double-quoted run, which becomes one word without its quotes,
            // or a run of non-space characters; for example, set Team.name "Big Bikes" gives set,
            // Team.name and Big Bikes.
            return Regex.Matches(line.Trim(), "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
        }

        #region call

        /// <summary>call Type.Method args: the public (or static) method on the scene's component.</summary>
        static void Call(string target, string[] args)
        {
            // The split is at the last dot, so a full type name such as Ns.ShopManager.Buy keeps
            // its namespace in typeName, and Find matches it against FullName.
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
            Component component = SceneBuilder.Find(typeName);
            // When the scene has no such component, the type is still looked up, so static methods
            // can be called; instance methods then fail below.
            Type type = component != null ? component.GetType() : FindType(typeName);
            // A ShopManager method starting with BuyMoneyPack first goes to AppStore.Purchase with
            // its first three letters dropped, e.g. BuyMoneyPack2 asks for "MoneyPack2". When that
            // returns false, the method is never invoked.
            if (typeof(ShopManager).IsAssignableFrom(type) && methodName.StartsWith("BuyMoneyPack") && !AppStore.Purchase(methodName.Substring(3)))
            {
                Out.WriteLine("Nothing credited: the store did not take a payment.");
                return;
            }
            // The first public instance or static method is taken whose name matches and whose
            // parameter count equals the number of words given. Overloads that differ only in
            // parameter types can't be told apart.
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null) throw new MissingMethodException(typeName, methodName + " with " + args.Length + " argument(s)");
            if (!method.IsStatic && component == null) throw new InvalidOperationException("No " + typeName + " in this scene");
            // Each word is converted to the type of its parameter, in order; a failed parse throws
            // before the method is called.
            object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            object result = method.Invoke(method.IsStatic ? null : component, values);
            // Void methods print nothing; the others print their result through Show.
            if (method.ReturnType != typeof(void)) Out.WriteLine("=> " + Show(result));
        }

        static Type FindType(string name)
        {
            return PrefabJson.FindType(name) ?? throw new ArgumentException("No type " + name);
        }

        static object Convert(string arg, Type type)
        {
            if (type == typeof(string)) return arg;
            // Ints and floats parse with the invariant culture, bool.Parse takes True or False in
            // any letter case, and enum names are matched ignoring case.
            if (type == typeof(int)) return int.Parse(arg, Inv);
            if (type == typeof(float)) return float.Parse(arg, Inv);
            if (type == typeof(bool)) return bool.Parse(arg);
            if (type.IsEnum) return Enum.Parse(type, arg, true);
            if (type == typeof(TextMeshProUGUI))
            {
                // A method that reads a text field gets a new GameObject named "Input", holding a
                // TextMeshProUGUI whose text is the word; one is made for each such argument.
                var text = new GameObject("Input").AddComponent<TextMeshProUGUI>();
                text.text = arg;
                return text;
            }
            // Any other component parameter takes a Type.field path, as click does.
            if (typeof(Component).IsAssignableFrom(type)) return Resolve(arg);
            throw new ArgumentException("Cannot give '" + arg + "' as " + type.Name);
        }

        #endregion

        #region click

        /// <summary>click Type.field[.field] [value]: press that Button, switch on that Toggle, move that Slider or Dropdown, tap that tap gesture.</summary>
        static void Click(string path, string value)
        {
            object control = Resolve(path);
            // A disabled or inactive Selectable would not take a touch, so the command reports it
            // and fires none of its handlers.
            if (control is Selectable sel && (!sel.interactable || !sel.gameObject.activeInHierarchy))
            {
                Out.WriteLine(path + " is not interactable now");
                return;
            }
            switch (control)
            {
                case Button b: b.onClick.Invoke(); break;
                // With no value, the toggle is switched on; "false" switches it off.
                case Toggle t: t.isOn = value == null || bool.Parse(value); break;
                // Sliders and dropdowns need a value; without one the parse throws and Run prints
                // the exception.
                case Slider s: s.value = float.Parse(value, Inv); break;
                case Dropdown d: d.value = int.Parse(value, Inv); break;
                case TapGestureRecognizer tap: tap.Raise(GestureRecognizerState.Ended); break;
                default: throw new ArgumentException(path + " is no button, toggle, slider, dropdown or tap gesture");
            }
        }

        /// <summary>The object at Type.field[.field|.index]...: a path through the scene component's serialized fields.</summary>
        static object Resolve(string path)
        {
            // For example, RosterManager._riders.2 finds the RosterManager component, reads its
            // _riders field, then takes element 2 of that list, counting from zero.
            string[] parts = path.Split('.');
            object current = SceneBuilder.Find(parts[0]) ?? throw new ArgumentException("No " + parts[0] + " in this scene");
            foreach (string part in parts.Skip(1))
            {
                int index;
                // A numeric part indexes only when the current value is a list; otherwise it is
                // looked up as a field name.
                if (current is IList list && int.TryParse(part, out index)) { current = list[index]; continue; }
                FieldInfo f = null;
                // GetField with NonPublic doesn't return private fields declared on base classes,
                // so the search climbs the type chain until it finds one.
                for (Type t = current.GetType(); t != null && f == null; t = t.BaseType)
                    f = t.GetField(part, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) throw new ArgumentException("No field " + part + " in " + current.GetType().Name);
                // A null value partway along makes the next part fail with a
                // NullReferenceException, which Run reports.
                current = f.GetValue(current);
            }
            return current;
        }

        /// <summary>set Type.field[.field] value: what an FSM's Set Property action does (the team's hires, fame...).
        /// "Riders/5" gives the fifth rider of the data (its component of the field's type).</summary>
        static void SetField(string path, string text)
        {
            int dot = path.LastIndexOf('.');
            // Everything before the last dot is resolved as get does; the last part names the
            // field to write, searched the same way up the base types.
            object owner = Resolve(path.Substring(0, dot));
            FieldInfo f = null;
            for (Type t = owner.GetType(); t != null && f == null; t = t.BaseType)
                f = t.GetField(path.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f == null) throw new ArgumentException("No field " + path);
            object value;
            // A component field takes a data reference such as "Riders/5" and gets that data
            // object's component of the field's type. A GameObject field takes the object itself,
            // and other types go through Convert.
            if (typeof(Component).IsAssignableFrom(f.FieldType)) value = ((GameObject)DataObject(text)).GetComponent(f.FieldType);
            else if (f.FieldType == typeof(GameObject)) value = DataObject(text);
            else value = Convert(text, f.FieldType);
            f.SetValue(owner, value);
        }

        #endregion

        #region globals

        static NamedVariable Variable(string name)
        {
            // get fails on an unknown global name, whereas set creates one.
            return FsmVariables.GlobalVariables.FindVariable(name) ?? throw new ArgumentException("No global variable " + name);
        }

        static void SetVariable(string name, string text)
        {
            NamedVariable v = FsmVariables.GlobalVariables.FindVariable(name);
            // An unknown name becomes a new string global holding the text, because the JSON token
            // built from a string is a string token.
            if (v == null) SceneBuilder.SetGlobal(name, Newtonsoft.Json.Linq.JToken.FromObject(text));
            else if (v is FsmGameObject go) go.Value = (GameObject)DataObject(text);
            else v.RawValue = text;
        }

        /// <summary>"Tracks/3": the third object of the data Tracks; else the scene's object of that name.</summary>
        static object DataObject(string text)
        {
            string[] parts = text.Split('/');
            int n;
            // The number counts from one: "Tracks/3" gives index 2 of DataList("Tracks"). Any
            // other text, including a slash path whose last part isn't a number, goes to
            // GameObject.Find.
            if (parts.Length == 2 && int.TryParse(parts[1], out n)) return SceneBuilder.DataList(parts[0])[n - 1];
            return GameObject.Find(text);
        }

        #endregion

        #region texts

        /// <summary>texts [filter]: each non-empty text on screen as Type.field = text.</summary>
        static void Texts(string filter)
        {
            // Texts reached through component fields are listed first, under their Type.field
            // names. The seen set keeps the scene-wide pass below from listing them a second time.
            var seen = new HashSet<TextMeshProUGUI>();
            var lines = new List<string>();
            foreach (Component c in SceneBuilder.Components)
                Collect(c, c.GetType().Name, 0, seen, lines);
            // The remaining active, non-empty texts anywhere in the scene are listed by hierarchy
            // path, as Parent/Child = text.
            foreach (TextMeshProUGUI t in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
                if (!seen.Contains(t) && !string.IsNullOrEmpty(t.text) && t.gameObject.activeInHierarchy)
                    lines.Add(PathOf(t.transform) + " = " + t.text);
            foreach (string l in lines)
                if (filter == null || l.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0) Out.WriteLine(l);
        }

        static void Collect(object owner, string prefix, int depth, HashSet<TextMeshProUGUI> seen, List<string> lines)
        {
            // The depth limit stops recursion after four levels of nested plain objects, which
            // also ends any loop of objects referring to each other.
            if (owner == null || depth > 3) return;
            foreach (FieldInfo f in PrefabJson.SerializedFields(owner.GetType()))
            {
                object v = f.GetValue(owner);
                // Unity's null check also skips destroyed texts. Field texts are listed whether
                // they are active or not. Empty ones are still marked seen, so the scene-wide pass
                // skips them too.
                if (v is TextMeshProUGUI t && t != null)
                {
                    if (seen.Add(t) && !string.IsNullOrEmpty(t.text)) lines.Add(prefix + "." + f.Name + " = " + t.text);
                }
                else if (v is IList list && !(v is Array a && a.Rank > 1))
                {
                    for (int i = 0; i < list.Count; i++)
                        if (list[i] is TextMeshProUGUI lt && lt != null && seen.Add(lt) && !string.IsNullOrEmpty(lt.text))
                            lines.Add(prefix + "." + f.Name + "." + i + " = " + lt.text);
                }
                else if (v != null && !(v is UnityEngine.Object) && v.GetType().IsClass && v.GetType() != typeof(string))
                    Collect(v, prefix + "." + f.Name, depth + 1, seen, lines);
            }
        }

        static string PathOf(Transform t)
        {
            // Builds the slash path from the root down, e.g. Canvas/Panel/Title.
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        #endregion

        static string Show(object value)
        {
            if (value == null) return "null";
            // Unity's equality treats destroyed objects as null; live objects are shown by name
            // rather than by type.
            if (value is UnityEngine.Object o) return o == null ? "null" : o.name;
            if (value is float f) return f.ToString(Inv);
            // For example, half-transparent red prints RGBA(1, 0, 0, 0.5).
            if (value is Color c) return "RGBA(" + c.r.ToString(Inv) + ", " + c.g.ToString(Inv) + ", " + c.b.ToString(Inv) + ", " + c.a.ToString(Inv) + ")";
            return value.ToString();
        }
    }
}
