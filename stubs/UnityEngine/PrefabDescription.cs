// Stand-in for Unity's prefab assets: builds a GameObject template (never live) from a prefab description text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class PrefabDescription
    {
        internal static bool Loading;
        static Dictionary<string, List<Type>> types;
        static int assemblyCount;

        /// <summary>The template described by text; its root is named assetName.</summary>
        public static GameObject Load(string assetName, string text)
        {
            bool wasLoading = Loading;
            Loading = true;
            try
            {
                var root = new GameObject(assetName);
                GameObject node = root;
                Component comp = null;
                var clicks = new List<(Button button, string target, string path)>();
                int lineNo = 0;
                foreach (var raw in text.Split('\n'))
                {
                    lineNo++;
                    var line = raw.Trim();
                    if (line.Length == 0 || line[0] == '#') continue;
                    var m = Regex.Match(line, @"^(\S+)\s+(\S+)(?:\s+(.*))?$");
                    string verb = m.Groups[1].Value, a1 = m.Groups[2].Value, rest = m.Groups[3].Value.Trim();
                    try
                    {
                        if (!m.Success) throw new FormatException("expected INSTRUCTION ARGUMENT");
                        switch (verb)
                        {
                            case "node":
                                node = Node(root, a1);
                                comp = null;
                                break;
                            case "active":
                                node.SetActive(bool.Parse(a1));
                                break;
                            case "comp":
                                var type = FindType(a1);
                                comp = node.components.FirstOrDefault(c => c.GetType() == type) ?? node.AddComponent(type);
                                break;
                            case "set":
                                Set(comp ?? node.transform, a1, rest, root, node);
                                break;
                            case "click":
                                clicks.Add((node.GetComponent<Button>() ?? node.AddComponent<Button>(), a1, rest));
                                break;
                            case "anim":
                                var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                                var animator = node.GetComponent<Animator>() ?? node.AddComponent<Animator>();
                                animator.events.Add(new AnimatorEvent { trigger = a1, method = args[0], delay = float.Parse(args[1], CultureInfo.InvariantCulture) });
                                break;
                            default:
                                throw new FormatException("unknown instruction");
                        }
                    }
                    catch (Exception e)
                    {
                        throw new FormatException(assetName + " line " + lineNo + " '" + line + "': " + e.Message, e);
                    }
                }
                foreach (var (button, target, path) in clicks)
                {
                    int dot = target.LastIndexOf('.');
                    var type = FindType(target.Substring(0, dot));
                    string method = target.Substring(dot + 1);
                    var holder = path.StartsWith("@") ? Node(root, path.Substring(1)) : root;
                    var c = holder.GetComponentsInChildren<Component>(true).FirstOrDefault(type.IsInstanceOfType);
                    if (c is null || Messages.Find(type, method) == null)
                        throw new FormatException(assetName + ": click " + target + " " + path + ": no such component or method");
                    button.onClick.AddPersistentListener(c, method);
                }
                AddBlankChildren(root);
                return root;
            }
            finally
            {
                Loading = wasLoading;
            }
        }

        static GameObject Node(GameObject root, string path)
        {
            var t = root.transform;
            if (path == ".") return root;
            foreach (var part in path.Split('/'))
            {
                var next = t.children.Find(c => c.name == part);
                if (next is null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(t);
                }
                t = next;
            }
            return t.gameObject;
        }

        /// <summary>A Component type by full name, or by short name when unique across the loaded assemblies.</summary>
        static Type FindType(string name)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (types == null || assemblies.Length != assemblyCount)
            {
                assemblyCount = assemblies.Length;
                types = new Dictionary<string, List<Type>>();
                foreach (var a in assemblies)
                {
                    Type[] all;
                    try { all = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in all.Where(t => typeof(Component).IsAssignableFrom(t)))
                        foreach (var key in new[] { t.FullName, t.Name }.Distinct())
                        {
                            if (!types.TryGetValue(key, out var list)) types[key] = list = new List<Type>();
                            list.Add(t);
                        }
                }
            }
            if (!types.TryGetValue(name, out var found)) throw new FormatException("no component type " + name);
            var exact = found.Where(t => t.FullName == name).ToList();
            if (exact.Count == 1) return exact[0];
            if (found.Count > 1) throw new FormatException("ambiguous type " + name + ": " + string.Join(", ", found.Select(t => t.FullName)));
            return found[0];
        }

        static void Set(Component target, string name, string value, GameObject root, GameObject node)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var f = t.GetField(name, flags);
                if (f != null)
                {
                    f.SetValue(target, Parse(f.FieldType, name, value, root, node));
                    return;
                }
                var p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Parse(p.PropertyType, name, value, root, node));
                    return;
                }
            }
            throw new FormatException("no field or property " + name + " on " + target.GetType().FullName);
        }

        static object Parse(Type type, string name, string value, GameObject root, GameObject node)
        {
            bool isList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            if (type.IsArray || isList)
            {
                var elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                if (value.StartsWith("#"))
                    for (int i = 0, n = int.Parse(value.Substring(1)); i < n; i++)
                    {
                        var child = new GameObject(name + i);
                        child.transform.SetParent(node.transform);
                        items.Add(Reference(elem, child));
                    }
                else if (value.Length > 0)
                    items.AddRange(value.Split(',').Select(v => Parse(elem, name, v.Trim(), root, node)));
                if (isList)
                {
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (var item in items) list.Add(item);
                    return list;
                }
                var arr = Array.CreateInstance(elem, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (value.StartsWith("@") && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
                return Reference(type, Node(root, value.Substring(1)));
            if (type == typeof(string)) return value;
            if (type == typeof(Sprite)) return new Sprite { name = value };
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                var n = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        static object Reference(Type type, GameObject go)
        {
            if (type == typeof(GameObject)) return go;
            return go.GetComponent(type) ?? go.AddComponent(type);
        }

        /// <summary>Every serialized Component/GameObject field still null gets a blank child named after it.</summary>
        static void AddBlankChildren(GameObject root)
        {
            var queue = new Queue<(Component, int)>(root.GetComponentsInChildren<Component>(true).Select(c => (c, 0)));
            while (queue.Count > 0)
            {
                var (c, depth) = queue.Dequeue();
                if (depth > 1) continue;
                foreach (var f in Cloner.SerializedFields(c.GetType()))
                {
                    var type = f.FieldType;
                    bool isGo = type == typeof(GameObject);
                    if (!isGo && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)) continue;
                    if (!(f.GetValue(c) is null) || f.IsDefined(typeof(HideInInspector), true)) continue;
                    var child = new GameObject(f.Name);
                    child.transform.SetParent(c.transform);
                    var value = Reference(type, child);
                    f.SetValue(c, value);
                    if (value is Component added && !(value is Transform)) queue.Enqueue((added, depth + 1));
                }
            }
        }
    }
}
