// Stand-in for the parts of Unity a player touches: the event system that calls a UI button's
// listener (here a public method named by the host or a test) and sets a slider, toggle or input
// field's value, and what the screen shows (the scene's active objects and the labels under an
// object).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Every live component of type T, in scene order.</summary>
        public static IEnumerable<T> FindAll<T>() => AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).Where(c => !c.destroyed && c is T).Cast<T>();

        /// <summary>The first component whose type is named typeName, on an object named objectName
        /// when one is given: an active one first, else one on an inactive object (a UI button's
        /// listener may target a closed panel).</summary>
        public static Component Find(string typeName, string objectName = null)
        {
            var all = AllObjects().Where(g => objectName == null || g.name == objectName)
                .SelectMany(g => g.components)
                .Where(c => !c.destroyed && TypeChain(c.GetType()).Any(t => t.Name == typeName || t.FullName == typeName)).ToList();
            return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
        }

        private static IEnumerable<Type> TypeChain(Type t)
        {
            for (; t != null && t != typeof(Component); t = t.BaseType) yield return t;
        }

        /// <summary>Calls a public method as a UI button's listener would. target is a component type
        /// name, optionally "@objectName"; arg, if given, is converted to the method's parameter.</summary>
        public static string Tap(string target, string method, string arg = null)
        {
            var parts = target.Split('@', 2);
            var comp = Find(parts[0], parts.Length > 1 ? parts[1] : null);
            if (comp == null) return "no active " + target;
            var candidates = comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name == method && (arg == null ? m.GetParameters().All(p => p.HasDefaultValue) : m.GetParameters().Length >= 1
                        && m.GetParameters().Skip(1).All(p => p.HasDefaultValue)))
                .ToList();
            if (candidates.Count == 0) return target + " has no public " + method + (arg == null ? "()" : "(arg)");
            var mi = candidates[0];
            var ps = mi.GetParameters();
            var args = ps.Select((p, i) => i == 0 && arg != null ? ConvertArg(arg, p.ParameterType) : p.DefaultValue).ToArray();
            Invoke(comp, mi, args);
            return "tapped " + comp.GetType().Name + "@" + comp.name + "." + method + (arg == null ? "" : "(" + arg + ")");
        }

        /// <summary>Sets the value of the Slider, Toggle or InputField on the named object, as a drag,
        /// a click or typing would; the control's listener is tapped after it, as today.</summary>
        public static string Set(string objectName, string value)
        {
            switch (Find("Selectable", objectName))
            {
                case UI.Slider s: s.value = float.Parse(value, CultureInfo.InvariantCulture); break;
                case UI.Toggle t: t.isOn = bool.Parse(value); break;
                case UI.InputField f: f.text = value; break;
                default: return "no slider, toggle or input field on " + objectName;
            }
            return "set " + objectName + " to " + value;
        }

        /// <summary>The labels (UI Text and TextMesh Pro) and typed text (InputField) shown under an object, with their paths.</summary>
        public static List<(string path, string text)> Texts(GameObject root)
        {
            var list = new List<(string, string)>();
            foreach (var g in Subtree(root))
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components)
                {
                    string text = c is UI.Text t ? t.text : c is TMPro.TMP_Text tm ? tm.text : c is UI.InputField f ? f.text : null;
                    if (text != null) list.Add((PathOf(g), text));
                }
            }
            return list;
        }

        public static string PathOf(GameObject g)
        {
            var names = new List<string>();
            for (var t = g.transform; t != null; t = t.parentTransform) names.Insert(0, t.gameObject.name);
            return "/" + string.Join("/", names);
        }
    }
}
