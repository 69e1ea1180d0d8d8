// Play: a console host for the game's scripts, doing Unity's part for a scene. It reads commands
// (from the file named on the command line, or standard input), one a line, to make objects, wire
// their fields as the inspector does, run frames, call the handlers that buttons and the system call,
// and print what the scene shows. Exit code 1 if a line failed or a script threw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bad command line. Main reports it with the line number, marks the run failed and goes on to
/// the next line.
/// </summary>
class Fail : Exception
{
    public Fail(string message) : base(message) { }
}

static class Program
{
    /// <summary>
    /// DeclaredOnly limits each lookup to the type's own members, so Member walks the base types
    /// itself. Static or Instance is added per lookup, since without one of them nothing is found.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Format expands only the plain classes of this assembly.
    /// </summary>
    static readonly Assembly Game = typeof(AchievementsLoad).Assembly;

    /// <summary>
    /// Also the arity check: words not in brackets are required. "set PATH TYPE.FIELD VALUE..."
    /// needs 4 words, so set always needs at least one value.
    /// </summary>
    static readonly Dictionary<string, string> Usage = new Dictionary<string, string>
    {
        ["obj"] = "obj PATH [TYPE...]", ["set"] = "set PATH TYPE.FIELD VALUE...", ["tag"] = "tag PATH TAG",
        ["active"] = "active PATH BOOL", ["click"] = "click PATH TYPE.METHOD [ARG]", ["frames"] = "frames N",
        ["focus"] = "focus BOOL", ["pause"] = "pause BOOL", ["collide"] = "collide PATH OTHER",
        ["mouse"] = "mouse X Y [up]", ["show"] = "show [PATH]", ["get"] = "get [PATH] TYPE.MEMBER",
    };

    static int Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // Both sources are read lazily, so each command runs as soon as its line is read.
        var lines = args.Length > 0 ? File.ReadLines(args[0]) : ReadLines(Console.In);
        bool failed = false;
        int number = 0;
        foreach (var raw in lines)
        {
            number++;
            string line = raw.Trim();
            // Skipped lines are still counted, so reported numbers match the file.
            if (line == "" || line.StartsWith("#")) continue;
            try
            {
                // The line is non-empty here, so w[0] exists. The raw line is passed too, for
                // commands that keep spaces through Rest.
                Run(line, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is Fail || e is FormatException || e is OverflowException || e is ArgumentException || e is InvalidCastException)
            {
                failed = true;
                Console.Error.WriteLine($"line {number}: {e.Message}");
            }
        }
        // A script exception caught by Click also makes the exit code 1, even when every line
        // parsed.
        return failed || Host.errors.Count > 0 ? 1 : 0;
    }

    static IEnumerable<string> ReadLines(TextReader reader)
    {
        for (string line; (line = reader.ReadLine()) != null;) yield return line;
    }

    static void Run(string line, string[] w)
    {
        if (!Usage.TryGetValue(w[0], out var usage)) throw new Fail("unknown command " + w[0]);
        // For example "obj PATH [TYPE...]" needs 2 words, so "obj Canvas" passes.
        if (w.Length < usage.Split(' ').Count(u => !u.StartsWith("["))) throw new Fail("usage: " + usage);
        switch (w[0])
        {
            case "obj":
                var made = Make(w[1]);
                foreach (var name in w.Skip(2))
                {
                    var type = Host.FindType(name) ?? throw new Fail("unknown component type " + name);
                    // Every GameObject already has a Transform, so naming one adds nothing.
                    if (!typeof(Transform).IsAssignableFrom(type)) made.AddComponent(type);
                }
                break;
            case "set":
                var (target, member) = Member(w[1], w[2], false);
                if (!(member is FieldInfo field)) throw new Fail(w[2] + " is not a field");
                // As in the inspector, only public or [SerializeField] fields are settable.
                if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) throw new Fail(w[2] + " is neither public nor [SerializeField]");
                field.SetValue(target, Values(field.FieldType, line, w, 3));
                break;
            // The tag is the rest of the line, so it may contain spaces.
            case "tag": Object(w[1]).tag = Rest(line, 2); break;
            case "active": Object(w[1]).SetActive(bool.Parse(w[2])); break;
            case "click": Click(w[1], w[2], line, w); break;
            case "frames": Host.Frames(int.Parse(w[1], Inv)); break;
            case "focus": Host.Focus(bool.Parse(w[1])); break;
            case "pause": Host.Pause(bool.Parse(w[1])); break;
            case "collide": Host.Collide(Object(w[1]), Object(w[2])); break;
            // Any third word other than "up" counts as no release.
            case "mouse": Host.Mouse(float.Parse(w[1], Inv), float.Parse(w[2], Inv), w.Length > 3 && w[3] == "up"); break;
            case "show":
                // Without a path every known object is listed; with one, the object and its
                // descendants depth-first.
                foreach (var go in w.Length > 1 ? Tree(Object(w[1])) : Host.objects.ToList()) Console.WriteLine(Show(go));
                break;
            case "get":
                // With two words the member belongs to the object; with one it is static. w[^1] is
                // TYPE.MEMBER in both forms.
                var (owner, got) = w.Length > 2 ? Member(w[1], w[2], false) : Member(null, w[1], true);
                // Member returns only fields or properties, so the cast holds.
                var value = got is FieldInfo fi ? fi.GetValue(owner) : ((PropertyInfo)got).GetValue(owner);
                Console.WriteLine($"{w[^1]} = {Format(value, 0)}");
                break;
        }
    }

    // The object at a path of names from a root object, active or not.
    static GameObject Object(string path)
    {
        // "Canvas/Menu/Ok" splits into the root "Canvas" and "Menu/Ok", which Transform.Find
        // resolves below it. Roots may share a name; the first one holding the rest of the path
        // wins.
        var parts = path.Split('/', 2);
        foreach (var root in Host.objects.Where(o => o.transform.parent == null && o.name == parts[0]))
        {
            var t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
            if (t != null) return t.gameObject;
        }
        throw new Fail("no object " + path);
    }

    /// <summary>
    /// Reuses every existing segment and creates the missing ones under their parent. "A/B" with
    /// only A present makes B a child of A. Returns the last segment.
    /// </summary>
    static GameObject Make(string path)
    {
        GameObject parent = null;
        foreach (var name in path.Split('/'))
        {
            var t = parent == null ? Host.objects.FirstOrDefault(o => o.transform.parent == null && o.name == name)?.transform : parent.transform.Find(name);
            var go = t?.gameObject;
            if (go == null)
            {
                go = new GameObject(name);
                if (parent != null) go.transform.SetParent(parent.transform);
            }
            parent = go;
        }
        return parent;
    }

    /// <summary>
    /// Pre-order: the object, then each child's subtree in sibling order.
    /// </summary>
    static IEnumerable<GameObject> Tree(GameObject go) =>
        new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Tree(go.transform.GetChild(i).gameObject)));

    /// <summary>
    /// The inverse of Object: names joined with '/' up to the root.
    /// </summary>
    static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    // A game or engine type by simple name: components first, as Host finds them, then any other class.
    static Type FindType(string name) =>
        Host.FindType(name) ?? Game.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).FirstOrDefault(t => t.Name == name)
        ?? throw new Fail("unknown type " + name);

    // TYPE.MEMBER: the field or property, private too, of the object's component (or of the object
    // itself for GameObject), or a static one of the type.
    static (object, MemberInfo) Member(string path, string typeMember, bool isStatic)
    {
        // Splits at the first dot: "Text.text" gives type Text and member text.
        int dot = typeMember.IndexOf('.');
        if (dot < 0) throw new Fail("expected TYPE.MEMBER, not " + typeMember);
        var type = FindType(typeMember[..dot]);
        string name = typeMember[(dot + 1)..];
        object target = null;
        if (!isStatic)
        {
            var go = Object(path);
            // The type GameObject names the object itself rather than a component.
            target = type == typeof(GameObject) ? go : go.GetComponent(type) ?? throw new Fail(path + " has no " + type.Name);
        }
        var flags = Any | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
        // Walking up reaches private members of base classes, which a lookup on the derived type
        // doesn't return. At each level a field is tried before a property, nearest class first.
        for (var t = type; t != null; t = t.BaseType)
        {
            var m = (MemberInfo)t.GetField(name, flags) ?? t.GetProperty(name, flags);
            if (m != null) return (target, m);
        }
        throw new Fail($"{type.Name} has no {(isStatic ? "static" : "instance")} field or property {name}");
    }

    static void Click(string path, string typeMethod, string line, string[] w)
    {
        int dot = typeMethod.IndexOf('.');
        if (dot < 0) throw new Fail("expected TYPE.METHOD, not " + typeMethod);
        var type = FindType(typeMethod[..dot]);
        var target = Object(path).GetComponent(type) ?? throw new Fail(path + " has no " + type.Name);
        // Public instance methods, inherited ones included. The arity is 1 when argument words
        // follow, else 0. Among overloads of that arity, the first found wins.
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == typeMethod[(dot + 1)..] && m.GetParameters().Length == (w.Length > 3 ? 1 : 0))
            ?? throw new Fail($"{type.Name} has no public method {typeMethod[(dot + 1)..]} with {(w.Length > 3 ? "one parameter" : "no parameters")}");
        // The argument is the rest of the line converted by Value, so a GameObject parameter takes
        // an object path.
        var args = w.Length > 3 ? new[] { Value(method.GetParameters()[0].ParameterType, Rest(line, 3)) } : new object[0];
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // As a Unity button does: the error is logged and the game goes on.
            Host.errors.Add(e.InnerException);
            // The exception is printed with its stack, and the following lines still run.
            Console.Error.WriteLine($"{type.Name}.{method.Name}: {e.InnerException}");
        }
    }

    // The text after the first n words, spaces kept.
    static string Rest(string line, int n)
    {
        // Each pass drops leading spaces and then one word with its space. Rest("set  A B.c hello
        // world", 3) gives "hello world"; too few words give "".
        for (int i = 0; i < n; i++)
        {
            line = line.TrimStart();
            line = line.IndexOf(' ') < 0 ? "" : line[(line.IndexOf(' ') + 1)..];
        }
        return line.TrimStart();
    }

    // Values for a field: arrays and lists take all the remaining words, anything else the rest of the line.
    static object Values(Type type, string line, string[] w, int from)
    {
        // Element words are split on spaces, so an element can't hold a space.
        if (!type.IsArray && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            return Value(type, Rest(line, from));
        var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        // For int[], "1 2 3" gives boxed 1, 2 and 3.
        var items = w.Skip(from).Select(s => Value(element, s)).ToArray();
        var array = Array.CreateInstance(element, items.Length);
        // Array.Copy unboxes the object[] into the typed array. A List<T> is built from that array
        // through its IEnumerable constructor.
        Array.Copy(items, array, items.Length);
        return type.IsArray ? array : Activator.CreateInstance(type, array);
    }

    static object Value(Type type, string s)
    {
        // "null" for a value type falls through to parsing, which fails.
        if (s == "null" && !type.IsValueType) return null;
        if (type == typeof(GameObject)) return Object(s);
        if (typeof(Component).IsAssignableFrom(type)) return Object(s).GetComponent(type) ?? throw new Fail(s + " has no " + type.Name);
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            // Other Unity objects such as sprites load from Resources by path; a missing asset or
            // one of the wrong type gives null, not an error.
            var asset = Resources.Load(s);
            return type.IsInstanceOfType(asset) ? asset : null;
        }
        // Enum names match case-insensitively.
        if (type.IsEnum) return Enum.Parse(type, s, true);
        if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color))
        {
            // Accepts "(1,0,0)" or "1,0,0". A missing z becomes 0 and a missing alpha 1, so
            // "1,0,0" as a Color is opaque red. A Vector2 ignores extra numbers.
            var f = s.Trim('(', ')').Split(',').Select(x => float.Parse(x, Inv)).ToArray();
            if (type == typeof(Vector2)) return new Vector2(f[0], f[1]);
            if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
            return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
        }
        // Anything else is converted in invariant culture, so decimals use '.'. A bad value throws
        // an exception that Main reports.
        return Convert.ChangeType(s, type, Inv);
    }

    // One line an object: path, active or not, then what its components show.
    static string Show(GameObject go)
    {
        // activeSelf is the object's own flag, so a child of an inactive parent still shows
        // "active".
        var parts = new List<string> { PathOf(go), go.activeSelf ? "active" : "inactive" };
        if (go.GetComponent<Text>() is Text text) parts.Add($"text=\"{text.text}\"");
        if (go.GetComponent<Image>() is Image image) parts.Add($"image={(image.sprite ? image.sprite.name : "none")} color={image.color}");
        if (go.GetComponent<Slider>() is Slider slider) parts.Add("slider=" + slider.value.ToString(Inv));
        if (go.GetComponent<Toggle>() is Toggle toggle) parts.Add(toggle.isOn ? "toggle=on" : "toggle=off");
        if (go.GetComponent<CanvasGroup>() is CanvasGroup group) parts.Add("alpha=" + group.alpha.ToString(Inv));
        parts.Add("pos=" + go.transform.localPosition);
        // Animator bools are listed only when there are any.
        if (go.GetComponent<Animator>() is Animator animator && animator.bools.Count > 0)
            parts.Add("animator=" + string.Join(",", animator.bools.Select(b => $"{b.Key}:{b.Value.ToString().ToLower()}")));
        return string.Join(" ", parts);
    }

    /// <summary>
    /// Collections and game classes nested more than two levels deep fall back to ToString.
    /// </summary>
    static string Format(object value, int depth)
    {
        switch (value)
        {
            case null: return "null";
            // A destroyed Unity object tests false, so it prints "null".
            case UnityEngine.Object o: return o ? o.name : "null";
            // Strings are matched before IEnumerable, which would otherwise list their characters.
            case string s: return s;
            case bool b: return b ? "true" : "false";
            case IFormattable f: return f.ToString(null, Inv);
            // Dictionaries are matched before IEnumerable so they print as key=value.
            case IDictionary d when depth < 2:
                return string.Join(", ", d.Keys.Cast<object>().Select(k => Format(k, depth + 1) + "=" + Format(d[k], depth + 1)));
            case IEnumerable e when depth < 2: return string.Join(", ", e.Cast<object>().Select(x => Format(x, depth + 1)));
        }
        // A plain class of the game shows its fields.
        var type = value.GetType();
        // Only game classes that don't override ToString are expanded into their public instance
        // fields, as "{name=... duration=0 ...}".
        if (type.Assembly == Game && type.GetMethod("ToString", Type.EmptyTypes).DeclaringType == typeof(object) && depth < 2)
            return "{" + string.Join(" ", type.GetFields().Where(f => !f.IsStatic).Select(f => f.Name + "=" + Format(f.GetValue(value), depth + 1))) + "}";
        return value.ToString();
    }
}
