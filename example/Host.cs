/*
 * Drives the game from text commands. Start resets the engine, gives it the build list and
 * Scenes.Build as its scene hook, loads build index 0 and runs one frame. Run splits a command and
 * checks that the objects it names exist. It then acts through a UI component, SendMessage,
 * reflection or Engine.Press, and runs frames until the wait ends or Engine.quit is set. Each
 * result is the printed lines that TakePrinted drains; show and prefs answer at once and run no
 * frame.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: loads the first scene, then turns each typed command into the
/// click, key, contact or move it stands for and runs a frame (1/30 s) after it.
/// </summary>
public static class Host
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>A fresh start: build index 0 loaded and its first frame run.</summary>
    public static string Start()
    {
        Engine.Reset();
        Engine.Scenes = Scenes.BuildList;
        Engine.Build = Scenes.Build;
        // LoadNow calls Scenes.Build through the hook set just above, so both assignments must
        // come before it.
        Engine.LoadNow(Scenes.BuildList[0]);
        Engine.Frame();
        return TakePrinted();
    }

    /// <summary>The scene object of that name, an active one first.</summary>
    public static GameObject Find(string name)
        => Engine.Live().FirstOrDefault(g => g.name == name && g.activeSelf) ?? Engine.Live().FirstOrDefault(g => g.name == name);

    /// <summary>Runs one command and the frames after it; returns what was printed.</summary>
    public static string Run(string line)
    {
        // At most four parts, and the fourth keeps the rest of the line: "move car 1 2 3" gives
        // p[3] = "2 3", which the move case splits again.
        string[] p = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        var text = new StringBuilder();
        int frames = 1;
        GameObject target = p.Length > 1 ? Find(p[1]) : null;
        // Any second word must name a live object, except for wait (a number of seconds) and key
        // (a KeyCode name); show and prefs with no second word skip the check.
        if (p.Length > 1 && p[0] != "wait" && p[0] != "key" && target == null) return "no object " + p[1];
        if (p[0] is "enter" or "exit" or "hit" && Find(p[2]) == null) return "no object " + p[2];
        switch (p[0])
        {
            case "click": Click(target, p[2], p.Length > 3 ? p[3] : null); break;
            // The line is split again into only three parts so the typed text keeps its spaces:
            // "type nameInput red car" sets "red car", and with no text the field becomes empty.
            case "type": target.GetComponent<InputField>().text = line.Trim().Split(' ', 3).ElementAtOrDefault(2) ?? ""; break;
            case "toggle": target.GetComponent<Toggle>().isOn = p[2] == "on"; break;
            case "slide": target.GetComponent<Slider>().value = float.Parse(p[2], Inv); break;
            case "key": Engine.Press(Enum.Parse<KeyCode>(p[1])); break;
            case "enter": target.SendMessage("OnTriggerEnter", Find(p[2]).GetComponent<Collider>()); break;
            case "exit": target.SendMessage("OnTriggerExit", Find(p[2]).GetComponent<Collider>()); break;
            case "hit": target.SendMessage("OnCollisionEnter", new Collision(Find(p[2]))); break;
            case "move": target.transform.position = new Vector3(float.Parse(p[2], Inv), float.Parse(p[3].Split(' ')[0], Inv), float.Parse(p[3].Split(' ')[1], Inv)); break;
            // Seconds become frames at 30 per second, rounded: "wait 2" runs 60 frames and "wait
            // 0.5" runs 15.
            case "wait": frames = (int)Math.Round(float.Parse(p[1], Inv) * 30); break;
            // With no name, every active object is listed, one line each.
            case "show": return p.Length > 1 ? Show(target) : string.Join("\n", Engine.Live().Where(g => g.activeSelf).Select(Line));
            case "prefs": return string.Join("\n", PlayerPrefs.All.Select(kv => kv.Key + " = " + kv.Value));
            default: return "unknown command: " + p[0];
        }
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        return TakePrinted();
    }

    /// <summary>A UI button: the public method of whichever script on the object has it.</summary>
    static void Click(GameObject target, string method, string arg)
    {
        // Scripts are tried in component order. The first one with a public instance method of
        // that name wins; the method must take one parameter when an argument is given and none
        // otherwise.
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            if (arg == null)
            {
                Engine.Call(script, method);
                return;
            }
            Type t = m.GetParameters()[0].ParameterType;
            // The text argument is converted by the parameter's type. int and float are parsed
            // invariantly, a GameObject is looked up by name, and a component type takes the first
            // matching component on the named object. Any other type gets the raw string.
            object value = t == typeof(int) ? int.Parse(arg, Inv)
                : t == typeof(float) ? float.Parse(arg, Inv)
                : t == typeof(GameObject) ? Find(arg)
                : typeof(Component).IsAssignableFrom(t) ? Find(arg).GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType)
                : (object)arg;
            Engine.Call(script, method, value);
            return;
        }
        // This goes through the print list, so it leads Run's output, ahead of the lines printed
        // during the frames.
        Engine.Print("no method " + method + " on " + target.name);
    }

    static string TakePrinted()
    {
        string s = string.Join("\n", Engine.Printed);
        Engine.Printed.Clear();
        return s;
    }

    /// <summary>An object in a line: name, tag, and what its UI shows.</summary>
    static string Line(GameObject g)
    {
        // Each UI component on the object adds its own key=value part; for example, a Slider at
        // 0.5 adds value=0.5.
        var s = new StringBuilder(g.name + " [" + g.tag + "]");
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is Text t) s.Append(" text=\"" + t.text + "\"");
            if (c is Image i) s.Append(" fill=" + i.fillAmount.ToString(Inv));
            if (c is Toggle o) s.Append(" isOn=" + o.isOn);
            if (c is Slider l) s.Append(" value=" + l.value.ToString(Inv));
            if (c is InputField f) s.Append(" input=\"" + f.text + "\"");
        }
        return s.ToString();
    }

    /// <summary>An object in full: active, position, and each component's public values.</summary>
    static string Show(GameObject g)
    {
        var s = new StringBuilder(g.name + " [" + g.tag + "] active=" + g.activeSelf + " position=" + g.transform.position);
        foreach (Component c in g.GetComponents<Component>().Skip(1))
        {
            s.Append("\n  " + c.GetType().Name + ":");
            if (c is Behaviour b) s.Append(" enabled=" + b.enabled);
            if (c is AudioSource a) s.Append(" playing=" + a.isPlaying + " played=" + string.Join(",", a.played.Select(x => x.name)));
            if (c is Animator anim) s.Append(" " + string.Join(" ", anim.parameters.Select(kv => kv.Key + "=" + kv.Value)));
            // Only public instance fields are listed, and name is left out. Object references
            // print their name, or none when the reference tests false, and numbers use invariant
            // culture. Field types not listed here, such as arrays, are omitted.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.Name != "name"))
            {
                object v = f.GetValue(c);
                if (v is UnityEngine.Object o) s.Append(" " + f.Name + "=" + (o ? o.name : "none"));
                else if (v is IFormattable n) s.Append(" " + f.Name + "=" + n.ToString(null, Inv));
                else if (v is string || v is bool || v is Vector3 || v is Color) s.Append(" " + f.Name + "=" + v);
            }
        }
        return s.ToString();
    }
}
