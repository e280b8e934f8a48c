// The engine's part of the game, on the stand-in engine: starts the level and feeds it input, one
// typed command a line from standard input until quit or the end of input (see README).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset("playerprefs.txt");
        Host.android = args.Contains("android");
        Level.Build();
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0 && !Command(words))
                {
                    Console.WriteLine("unknown command: " + line);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("not understood: " + line + " (" + e.Message + ")");
            }
        }
    }

    static bool Command(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                Host.Run(float.Parse(w[1]));
                return true;
            case "press":
                Host.Press(Key(w[1]));
                return true;
            case "release":
                Host.Release(Key(w[1]));
                return true;
            case "call":
                Call(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
                return true;
            case "put":
                Find(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0);
                return true;
            case "touch":
                Host.Touch(Find(w[1]), Find(w.Length > 2 ? w[2] : "player"));
                return true;
            case "part":
                Host.Part(Find(w[1]), Find(w.Length > 2 ? w[2] : "player"));
                return true;
            case "show":
                Show(Find(w[1]));
                return true;
        }
        return false;
    }

    static KeyCode Key(string name)
    {
        return Enum.Parse<KeyCode>(name == "Left" || name == "Right" ? name + "Arrow" : name);
    }

    static GameObject Find(string name)
    {
        return Host.Find(name) ?? throw new ArgumentException("no object named " + name);
    }

    // What a button, slider or animation event does: a public method of a script on the object.
    static void Call(GameObject o, string method, string arg)
    {
        foreach (MonoBehaviour s in o.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = s.GetType().GetMethod(method);
            if (m != null)
            {
                ParameterInfo[] p = m.GetParameters();
                object[] values = new object[p.Length];
                if (p.Length == 1 && p[0].ParameterType == typeof(Slider))
                {
                    Slider slider = Level.Sliders[method];
                    slider.value = float.Parse(arg);
                    values[0] = slider;
                }
                else if (p.Length == 1)
                {
                    values[0] = Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture);
                }
                try
                {
                    m.Invoke(s, values);
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine("error in " + s.GetType().Name + "." + method + ": " + e.InnerException.Message);
                }
                return;
            }
        }
        throw new ArgumentException("no script on " + o.name + " has " + method);
    }

    static void Show(GameObject o)
    {
        Console.WriteLine(o.name + " at " + o.transform.position + (o.activeInHierarchy ? " active" : " inactive"));
        foreach (Component c in o.GetComponents<Component>())
        {
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(" ", c.GetType().GetFields().Where(f => f.DeclaringType != typeof(Component)).Select(f => f.Name + "=" + Value(f.GetValue(c)))));
        }
    }

    static string Value(object v)
    {
        return v == null ? "null" : v is UnityEngine.Object o ? o.name : v is ICollection c ? "[" + c.Count + "]" : Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
