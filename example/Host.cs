// The host: does Unity's part for the scripts. It builds the scenes, runs frames and turns typed commands into a player's mouse, keys and UI events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Set when Application.quitting fires and cleared by Start; Main's loop and Wait both stop
    /// once it is true.
    /// </summary>
    public static bool Quit;

    /// <summary>
    /// Registers the scene builders in order, so index 0 builds Board and index 1 Island;
    /// Engine.Load and the load command use these indices.
    /// </summary>
    static Host()
    {
        Engine.Scenes.Add(Scenes.Board);
        Engine.Scenes.Add(Scenes.Island);
        Application.quitting += () => Quit = true;
    }

    /// <summary>
    /// Reads one command per line until end of input, the word quit, or Quit being set; each
    /// command runs one or more frames before the next prompt.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine("Commands: wait SECONDS, point OBJECT, press, release, click OBJECT, drag OBJECT TARGET, key KEY [SECONDS], call OBJECT METHOD [NUMBER...], set OBJECT FIELD VALUE, show OBJECT, load N, quit");
        while (!Quit)
        {
            Console.Write("> ");
            string line = Console.ReadLine();
            if (line == null || line.Trim() == "quit")
            {
                break;
            }
            Run(line);
        }
    }

    // Loads scene 0 and runs its first frame (Awake, Start).
    public static void Start()
    {
        Quit = false;
        Engine.Load(0);
        Engine.Frame();
    }

    /// <summary>
    /// Any failure, such as a missing word, an unparsable number or an unknown object, is printed
    /// and the loop goes on; reflection errors are unwrapped so the script's own exception shows.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = Words(line);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "point":
                    Point(words[1]);
                    break;
                case "press":
                case "release":
                    Mouse(words[0] == "press");
                    break;
                // Three frames: the pointer moves, the button goes down, then up, so the object
                // gets OnMouseDown and then OnMouseUp.
                case "click":
                    Point(words[1]);
                    Mouse(true);
                    Mouse(false);
                    break;
                // The button stays held while the pointer moves to TARGET and through Wait(0.5f),
                // 25 frames of 0.02 s, so the pressed object gets OnMouseDrag before the release.
                case "drag":
                    Point(words[1]);
                    Mouse(true);
                    Point(words[2]);
                    Wait(0.5f);
                    Mouse(false);
                    break;
                // The key is held for SECONDS, or for one frame when none is given; GetKeyDown is
                // true only on the first held frame, and the extra frame after the release is
                // where GetKeyUp is true.
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(words[1]);
                    Input.SetKey(key, true);
                    Wait(words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : Engine.Step);
                    Input.SetKey(key, false);
                    Engine.Frame();
                    break;
                case "call":
                    Call(Find(words[1]), words[2], words.Skip(3).ToArray());
                    break;
                case "set":
                    Set(Find(words[1]), words[2], words[3]);
                    break;
                case "show":
                    Show(Find(words[1]));
                    break;
                // Engine builds a requested scene at the end of a frame, so two frames run: the
                // one that builds it, then the new scene's first, with its Awake and Start.
                case "load":
                    SceneManager.LoadSceneAsync(int.Parse(words[1]));
                    Engine.Frame();
                    Engine.Frame();
                    break;
                default:
                    Console.WriteLine("Unknown command " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
        }
    }

    // Splits a line into words; "quoted words" keep their spaces.
    static string[] Words(string line)
    {
        // Pieces at odd positions of the split on quotes lay inside quotes and stay whole: set
        // "Fire 1" smoothTime 5 gives set, Fire 1, smoothTime, 5, and empty quotes give an empty
        // word.
        return line.Split('"').SelectMany((part, i) => i % 2 == 1 ? new[] { part } : part.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
    }

    // A name, or a path like Board/3 whose segments are children's names or indices.
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject found = Engine.Objects.FirstOrDefault(o => o.name == names[0]);
        foreach (string name in names.Skip(1).TakeWhile(name => found != null))
        {
            Transform parent = found.transform;
            Transform child = parent.Cast<Transform>().FirstOrDefault(c => c.name == name);
            if (child == null && int.TryParse(name, out int index) && index < parent.childCount)
            {
                child = parent.GetChild(index);
            }
            found = child?.gameObject;
        }
        return found ?? throw new ArgumentException("No object " + path);
    }

    /// <summary>
    /// Rounds the time to whole frames of Engine.Step, at least one: 0.5 s is 25 frames, and 0 s
    /// still runs one.
    /// </summary>
    static void Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / Engine.Step)) && !Quit; frame++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// The object's world x and z become the pointer's x and y; the frame run afterwards lets
    /// Engine's mouse pass send the hover messages.
    /// </summary>
    static void Point(string path)
    {
        Vector3 position = Find(path).transform.position;
        Input.mousePosition = new Vector3(position.x, position.z, 0);
        Engine.Frame();
    }

    static void Mouse(bool pressed)
    {
        Input.SetMouseButton(pressed);
        Engine.Frame();
    }

    /// <summary>
    /// Booleans take true or 1, and anything else is false; other types go through Convert with the
    /// invariant culture, so decimals use a point, and types Convert can't make from a string
    /// throw.
    /// </summary>
    static object Parse(string text, Type type)
    {
        return type == typeof(bool) ? text == "true" || text == "1" : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    // What a UI button or event wired to this public method does.
    static void Call(GameObject target, string method, string[] arguments)
    {
        foreach (object receiver in new object[] { target }.Concat(target.GetComponents<Component>()))
        {
            MethodInfo found = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == arguments.Length);
            if (found != null)
            {
                found.Invoke(receiver, found.GetParameters().Select((parameter, i) => Parse(arguments[i], parameter.ParameterType)).ToArray());
                return;
            }
        }
        throw new ArgumentException("No method " + method + " on " + target.name);
    }

    // An inspector edit: a public field of one of the object's components.
    static void Set(GameObject target, string field, string value)
    {
        Component component = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetField(field) != null) ?? throw new ArgumentException("No field " + field + " on " + target.name);
        FieldInfo found = component.GetType().GetField(field);
        found.SetValue(component, Parse(value, found.FieldType));
    }

    // The inspector: the object's state and each component's public fields and properties.
    static void Show(GameObject target)
    {
        Console.WriteLine($"{target.name} ({(target.activeSelf ? "active" : "inactive")}, layer {target.layer}) at {target.transform.position}, scale {target.transform.localScale}, children {Format(target.transform.Cast<Transform>().ToList())}");
        foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Console.WriteLine("  " + component.GetType().Name);
            foreach (var member in Members(component))
            {
                Console.WriteLine($"    {member.Key} = {Format(member.Value)}");
            }
        }
    }

    static readonly Type[] Bases = { typeof(UnityEngine.Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

    /// <summary>
    /// Public instance fields and non-indexed properties; a getter that throws ends the listing,
    /// and Run prints the exception.
    /// </summary>
    static IEnumerable<KeyValuePair<string, object>> Members(object target)
    {
        foreach (MemberInfo member in target.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance).Where(m => !Bases.Contains(m.DeclaringType)))
        {
            if (member is FieldInfo field)
            {
                yield return new KeyValuePair<string, object>(field.Name, field.GetValue(target));
            }
            if (member is PropertyInfo property && property.GetIndexParameters().Length == 0)
            {
                yield return new KeyValuePair<string, object>(property.Name, property.GetValue(target));
            }
        }
    }

    /// <summary>
    /// Case order matters: a Unity object, Transform included, prints its name before the
    /// IEnumerable case could list its children, and a string is caught before being listed as
    /// characters; two tiles print as (2) [Fire 1, Water 1].
    /// </summary>
    static string Format(object value)
    {
        switch (value)
        {
            case null:
                return "null";
            case UnityEngine.Object named:
                return named.name;
            case string text:
                return text;
            case IEnumerable items:
                List<string> all = items.Cast<object>().Select(Format).ToList();
                return $"({all.Count}) [{string.Join(", ", all)}]";
            case IFormattable number:
                return number.ToString(null, CultureInfo.InvariantCulture);
        }
        // Types that override ToString themselves print with it; anything else prints as { name =
        // value, ... } over its public members, each formatted the same way.
        if (value.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType == value.GetType())
        {
            return value.ToString();
        }
        return "{ " + string.Join(", ", Members(value).Select(member => member.Key + " = " + Format(member.Value))) + " }";
    }
}
