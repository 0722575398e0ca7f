// Stand-in for PlayMaker (HutongGames.PlayMaker): the FSM variables and the global variables. Written from the project's callers; not PlayMaker's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>A named FSM variable. RawValue gets or sets its value as an object (converted to the variable's type).</summary>
    public abstract class NamedVariable
    {
        public abstract object RawValue { get; set; }

        public override string ToString()
        {
            object value = RawValue;
            if (value == null) return "";
            if (value is IFormattable formattable) return formattable.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }
    }

    public class FsmInt : NamedVariable
    {
        public int Value { get; set; }

        public override object RawValue
        {
            get { return Value; }
            set { Value = value is string s ? int.Parse(s, CultureInfo.InvariantCulture) : Convert.ToInt32(value, CultureInfo.InvariantCulture); }
        }
    }

    public class FsmFloat : NamedVariable
    {
        public float Value { get; set; }

        public override object RawValue
        {
            get { return Value; }
            set { Value = value is string s ? float.Parse(s, CultureInfo.InvariantCulture) : Convert.ToSingle(value, CultureInfo.InvariantCulture); }
        }
    }

    public class FsmBool : NamedVariable
    {
        public bool Value { get; set; }

        public override object RawValue
        {
            get { return Value; }
            set
            {
                if (value is string s)
                {
                    s = s.Trim();
                    Value = s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
                    if (!Value && s != "0" && !string.Equals(s, "false", StringComparison.OrdinalIgnoreCase))
                        throw new FormatException("Not a bool: " + s);
                }
                else
                {
                    Value = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                }
            }
        }
    }

    public class FsmString : NamedVariable
    {
        private string _value = "";

        public string Value
        {
            get { return _value; }
            set { _value = value ?? ""; }
        }

        public override object RawValue
        {
            get { return Value; }
            set { Value = value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture); }
        }
    }

    public class FsmColor : NamedVariable
    {
        public Color Value { get; set; }

        /// <summary>Set: a Color, or an HTML colour string such as "#FF8000" or "red".</summary>
        public override object RawValue
        {
            get { return Value; }
            set
            {
                if (value is string s)
                {
                    Color parsed;
                    if (!ColorUtility.TryParseHtmlString(s, out parsed)) throw new FormatException("Not a colour: " + s);
                    Value = parsed;
                }
                else
                {
                    Value = (Color)value;
                }
            }
        }
    }

    public class FsmGameObject : NamedVariable
    {
        public GameObject Value { get; set; }

        public override object RawValue
        {
            get { return Value; }
            set { Value = (GameObject)value; }
        }
    }

    public class FsmObject : NamedVariable
    {
        public UnityEngine.Object Value { get; set; }

        public override object RawValue
        {
            get { return Value; }
            set { Value = (UnityEngine.Object)value; }
        }
    }

    /// <summary>
    /// A set of named variables. The global set (GlobalVariables) creates a variable the first time it is asked
    /// for, as if the globals asset held every global the FSMs use; ResetGlobals starts a fresh set.
    /// </summary>
    public class FsmVariables
    {
        private static FsmVariables _globalVariables = new FsmVariables();

        private readonly Dictionary<string, NamedVariable> _variables = new Dictionary<string, NamedVariable>();

        public static FsmVariables GlobalVariables
        {
            get { return _globalVariables; }
        }

        /// <summary>Drops every global variable (a fresh start, as when the game is launched again).</summary>
        public static void ResetGlobals()
        {
            _globalVariables = new FsmVariables();
        }

        /// <summary>The variable with that name, of any type; null when there is none.</summary>
        public NamedVariable FindVariable(string name)
        {
            NamedVariable variable;
            return _variables.TryGetValue(name, out variable) ? variable : null;
        }

        public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
        public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }
        public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
        public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
        public FsmColor GetFsmColor(string name) { return Get<FsmColor>(name); }
        public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }
        public FsmObject GetFsmObject(string name) { return Get<FsmObject>(name); }

        /// <summary>
        /// A missing name creates the variable here, unlike PlayMaker, where FindFsmInt gives null.
        /// </summary>
        public FsmInt FindFsmInt(string name) { return Get<FsmInt>(name); }

        private T Get<T>(string name) where T : NamedVariable, new()
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            NamedVariable variable;
            if (!_variables.TryGetValue(name, out variable))
            {
                variable = new T();
                _variables.Add(name, variable);
            }
            T typed = variable as T;
            if (typed == null)
                throw new InvalidOperationException("Global variable " + name + " is an " + variable.GetType().Name + ", not an " + typeof(T).Name);
            return typed;
        }
    }
}
