// Stand-in for what the Unity editor serializes: scenes (src/Scenes/<name>.json), prefabs and assets
// (src/Resources/<path>.json), Resources.Load, and Instantiate's deep copy. The content format and the
// placeholder rules are those of the project's DESIGN notes: fields a file leaves out get what the
// scene would have held (a child object, the component already in the scene, a blank asset ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class Engine
    {
        private static Dictionary<string, string> resourceFiles;
        private static readonly Dictionary<string, Object> resourceCache = new Dictionary<string, Object>();
        private static Dictionary<string, Type> typeByName;
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        private static readonly JsonDocumentOptions jsonOptions = new JsonDocumentOptions
        {
            CommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        private sealed class Build
        {
            public readonly List<GameObject> roots = new List<GameObject>();
            public readonly List<Component> all = new List<Component>();
            public readonly List<(Component comp, JsonElement fields)> pending = new List<(Component, JsonElement)>();
            public readonly HashSet<(object, string)> explicitNull = new HashSet<(object, string)>();
            public bool asset;
            public string file;
        }

        private static void ResetContent()
        {
            resourceCache.Clear();
            resourceFiles = null;
        }

        // ---------------------------------------------------------------- Resources

        internal static Object LoadResource(string path)
        {
            path = path.Replace('\\', '/').Trim('/');
            var key = path.ToLowerInvariant();
            if (resourceCache.TryGetValue(key, out var cached)) return cached;
            if (resourceFiles == null)
            {
                resourceFiles = new Dictionary<string, string>();
                var dir = Path.Combine(ContentRoot, "Resources");
                if (Directory.Exists(dir))
                    foreach (var f in Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories))
                        resourceFiles[Path.GetRelativePath(dir, f).Replace('\\', '/')[..^5].ToLowerInvariant()] = f;
            }
            Object result;
            // A path with no file under Resources yields a blank GameObject here, whereas Unity's
            // Resources.Load returns null when nothing is found at the path.
            if (resourceFiles.TryGetValue(key, out var file)) result = BuildResource(file);
            else
            {
                // Art that isn't here: a blank prefab named after the path's last segment.
                var blank = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
                blank.asset = true;
                result = blank;
            }
            resourceCache[key] = result;
            return result;
        }

        private static Object BuildResource(string file)
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(file), jsonOptions);
            var e = doc.RootElement;
            if (e.TryGetProperty("asset", out var typeName))
            {
                var type = ResolveType(typeName.GetString(), file);
                var obj = (Object)Activator.CreateInstance(type, true);
                obj.name = Path.GetFileNameWithoutExtension(file);
                var ctx = new Build { asset = true, file = file };
                foreach (var p in e.EnumerateObject())
                    if (p.Name != "asset") SetMember(obj, type, p.Name, p.Value, null, ctx);
                FillPlaceholders(obj, type, null, ctx, 0);
                return obj;
            }
            return BuildFile(file, true)[0];
        }

        /// <summary>Builds a scene ({"objects": [...]}) or a prefab (one object tree) from a file.</summary>
        private static List<GameObject> BuildFile(string file, bool asset)
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(file), jsonOptions);
            var ctx = new Build { asset = asset, file = file };
            if (!asset)
                foreach (var p in persistent)
                    foreach (var g in Subtree(p)) ctx.all.AddRange(g.components);
            if (asset) CreateTree(doc.RootElement, null, ctx);
            else foreach (var o in doc.RootElement.GetProperty("objects").EnumerateArray()) CreateTree(o, null, ctx);
            foreach (var (comp, fields) in ctx.pending.ToList())
                foreach (var p in fields.EnumerateObject())
                {
                    if (p.Name == "enabled" && comp is Behaviour b) { b.enabledFlag = p.Value.GetBoolean(); continue; }
                    SetMember(comp, comp.GetType(), p.Name, p.Value, comp.gameObject, ctx);
                }
            for (int i = 0; i < ctx.all.Count; i++)
            {
                var c = ctx.all[i];
                if (!c.destroyed && c is not Transform) FillPlaceholders(c, c.GetType(), c.gameObject, ctx, 0);
            }
            return ctx.roots;
        }

        private static GameObject NewObject(string name, Transform parent, Build ctx)
        {
            var go = new GameObject(name, false) { asset = ctx.asset };
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            else
            {
                ctx.roots.Add(go);
                if (!ctx.asset) roots.Add(go);
            }
            return go;
        }

        private static void CreateTree(JsonElement e, Transform parent, Build ctx)
        {
            var go = NewObject(e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject", parent, ctx);
            foreach (var p in e.EnumerateObject())
            {
                switch (p.Name)
                {
                    case "name": case "components": case "children": break;
                    case "active": go.selfActive = p.Value.GetBoolean(); break;
                    case "tag": go.tag = p.Value.GetString(); break;
                    case "layer": go.layer = p.Value.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(p.Value.GetString()) : p.Value.GetInt32(); break;
                    case "position": go.transform.localPosition = (Vector3)ReadValue(p.Value, typeof(Vector3), null, null, ctx); break;
                    case "rotation": go.transform.localEulerAngles = (Vector3)ReadValue(p.Value, typeof(Vector3), null, null, ctx); break;
                    case "scale": go.transform.localScale = (Vector3)ReadValue(p.Value, typeof(Vector3), null, null, ctx); break;
                    default: throw new InvalidDataException(ctx.file + ": unknown key '" + p.Name + "' on object " + go.name);
                }
            }
            ctx.all.Add(go.transform);
            if (e.TryGetProperty("components", out var comps))
                foreach (var c in comps.EnumerateObject())
                {
                    var type = ResolveType(c.Name, ctx.file);
                    if (type == typeof(Transform)) continue;
                    var comp = CreateComponent(type, go);
                    ctx.all.Add(comp);
                    ctx.pending.Add((comp, c.Value));
                }
            if (e.TryGetProperty("children", out var kids))
                foreach (var k in kids.EnumerateArray()) CreateTree(k, go.transform, ctx);
        }

        private static Type ResolveType(string name, string file)
        {
            if (typeByName == null)
            {
                typeByName = new Dictionary<string, Type>();
                foreach (var t in typeof(Engine).Assembly.GetTypes().Concat(ScriptTypes(true)))
                {
                    if (!typeof(Object).IsAssignableFrom(t)) continue;
                    typeByName[t.FullName] = t;
                    if (!typeByName.ContainsKey(t.Name) || t.Namespace == null) typeByName[t.Name] = t;
                }
            }
            if (typeByName.TryGetValue(name, out var type)) return type;
            throw new InvalidDataException(file + ": no type named " + name);
        }

        // ---------------------------------------------------------------- fields

        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            // Only public fields are read from the content files and copied by Instantiate; Unity
            // also serializes private fields marked [SerializeField], which this stub leaves at
            // the values their declarations or constructors give.
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && IsSerializable(f.FieldType, true))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        private static bool IsCore(Type t) => t.Assembly == typeof(object).Assembly;

        private static bool IsSerializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t)) return true;
            if (allowCollection && t.IsArray && t.GetArrayRank() == 1) return IsSerializable(t.GetElementType(), false);
            if (allowCollection && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0], false);
            return !IsCore(t) && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                   && !typeof(Delegate).IsAssignableFrom(t);
        }

        private static void SetMember(object target, Type type, string member, JsonElement value, GameObject host, Build ctx)
        {
            var f = SerializedFields(type).FirstOrDefault(x => x.Name == member);
            if (f != null)
            {
                if (value.ValueKind == JsonValueKind.Null) { ctx.explicitNull.Add((target, member)); f.SetValue(target, null); return; }
                f.SetValue(target, ReadValue(value, f.FieldType, host, member, ctx));
                return;
            }
            var prop = type.GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
            if (prop != null && prop.CanWrite)
            {
                prop.SetValue(target, ReadValue(value, prop.PropertyType, host, member, ctx));
                return;
            }
            throw new InvalidDataException(ctx.file + ": " + type.Name + " has no serialized field '" + member + "'");
        }

        private static object ReadValue(JsonElement v, Type t, GameObject host, string fieldName, Build ctx)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color) || t == typeof(Quaternion))
            {
                var n = v.ValueKind == JsonValueKind.Array
                    ? v.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray()
                    : new[] { "x", "y", "z", "w" }.Select(k => v.TryGetProperty(k, out var c) ? (float)c.GetDouble() : 0f).ToArray();
                float At(int i, float d = 0f) => i < n.Length ? n[i] : d;
                if (t == typeof(Vector3)) return new Vector3(At(0), At(1), At(2));
                if (t == typeof(Vector2)) return new Vector2(At(0), At(1));
                if (t == typeof(Quaternion)) return Quaternion.Euler(new Vector3(At(0), At(1), At(2)));
                return new Color(At(0), At(1), At(2), At(3, 1f));
            }
            if (typeof(Object).IsAssignableFrom(t)) return ReadReference(v.GetString(), t, ctx);
            var elem = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (elem != null)
            {
                var items = new List<object>();
                if (v.ValueKind == JsonValueKind.Number)
                    for (int i = 0; i < v.GetInt32(); i++) items.Add(Placeholder(elem, host, fieldName + i, ctx, 1));
                else
                    foreach (var x in v.EnumerateArray()) items.Add(ReadValue(x, elem, host, fieldName, ctx));
                return MakeCollection(t, elem, items);
            }
            var obj = Activator.CreateInstance(t, true);
            foreach (var p in v.EnumerateObject())
            {
                if (t.IsValueType) throw new InvalidDataException(ctx.file + ": cannot set fields of struct " + t.Name);
                SetMember(obj, t, p.Name, p.Value, host, ctx);
            }
            FillPlaceholders(obj, t, host, ctx, 1);
            return obj;
        }

        private static object MakeCollection(Type t, Type elem, List<object> items)
        {
            if (t.IsArray)
            {
                var a = Array.CreateInstance(elem, items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }
            var list = (IList)Activator.CreateInstance(t);
            foreach (var i in items) list.Add(i);
            return list;
        }

        private static Object ReadReference(string r, Type t, Build ctx)
        {
            Object found;
            if (r.StartsWith("res:")) found = LoadResource(r.Substring(4));
            else if (r.StartsWith("/"))
            {
                var parts = r.Substring(1).Split('/', 2);
                var root = ctx.roots.FirstOrDefault(g => g.name == parts[0]);
                var tr = root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (tr == null) throw new InvalidDataException(ctx.file + ": no object at " + r);
                found = tr.gameObject;
            }
            else throw new InvalidDataException(ctx.file + ": a reference is \"/path\" or \"res:path\", not " + r);
            if (t.IsInstanceOfType(found)) return found;
            if (found is GameObject go && typeof(Component).IsAssignableFrom(t))
            {
                var c = go.GetComponent(t);
                if (c != null) return c;
            }
            throw new InvalidDataException(ctx.file + ": " + r + " holds no " + t.Name);
        }

        // ---------------------------------------------------------------- placeholders

        private static void FillPlaceholders(object target, Type type, GameObject host, Build ctx, int depth)
        {
            foreach (var f in SerializedFields(type))
            {
                // A reference field the file leaves out is filled with a new child object or a
                // component of that type that already exists, whereas in Unity an unassigned
                // reference field stays null.
                if (f.FieldType.IsValueType || f.GetValue(target) != null || ctx.explicitNull.Contains((target, f.Name))) continue;
                var value = Placeholder(f.FieldType, host, f.Name, ctx, depth);
                if (value != null) f.SetValue(target, value);
            }
        }

        private static object Placeholder(Type t, GameObject host, string name, Build ctx, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t.IsAbstract || depth > 7) return null;
            if (t == typeof(GameObject) || t == typeof(Transform))
            {
                if (host == null) return null;
                var child = NewObject(name, host.transform, ctx);
                ctx.all.Add(child.transform);
                return t == typeof(GameObject) ? child : child.transform;
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.Assembly != typeof(Engine).Assembly)
                {
                    var existing = ctx.all.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
                    if (existing != null) return existing;
                }
                if (host == null) return null;
                var child = NewObject(name, host.transform, ctx);
                ctx.all.Add(child.transform);
                var comp = CreateComponent(t, child);
                ctx.all.Add(comp);
                return comp;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                var asset = (Object)Activator.CreateInstance(t, true);
                asset.name = name;
                FillPlaceholders(asset, t, null, ctx, depth + 1);
                return asset;
            }
            if (!IsSerializable(t, false) || t.IsValueType) return null;
            var obj = Activator.CreateInstance(t, true);
            FillPlaceholders(obj, t, host, ctx, depth + 1);
            return obj;
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var pairs = new List<(Component from, Component to)>();
            var root = CloneTree(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            if (parent != null)
            {
                root.transform.parentTransform = parent;
                parent.children.Add(root.transform);
            }
            else roots.Add(root);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            RefreshActive(root);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, selfActive = src.selfActive };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localEulerAngles = src.transform.localEulerAngles;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = CreateComponent(c.GetType(), go);
                if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.children)
            {
                var k = CloneTree(child.gameObject, map, pairs);
                k.transform.parentTransform = go.transform;
                go.transform.children.Add(k.transform);
            }
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
        }

        private static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var x in list) copy.Add(CloneValue(x, map, depth));
                return copy;
            }
            if (depth > 10 || !IsSerializable(t, false)) return v;
            var obj = Activator.CreateInstance(t, true);
            foreach (var f in SerializedFields(t)) f.SetValue(obj, CloneValue(f.GetValue(v), map, depth + 1));
            return obj;
        }
    }
}
