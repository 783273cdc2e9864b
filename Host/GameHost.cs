using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: it builds the scenes, runs the frames, plays the player's input, and tells
/// what changed on the screen after each input.
/// </summary>
public class GameHost
{
    readonly Dictionary<object, string> shown = new Dictionary<object, string>();
    string scene;

    public GameHost(string dataFolder, int seed)
    {
        Engine.Reset();
        Application.persistentDataPath = System.IO.Path.GetFullPath(dataFolder);
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
    }

    public string Start()
    {
        Engine.LoadScene("Title");
        Wait(0.1f);
        return Screen();
    }

    public string Input(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "tap":
                Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(F(w[1]), F(w[2])));
                UnityEngine.Input.SetMouse(true, p);
                Engine.Frame();
                UnityEngine.Input.SetMouse(false, p);
                break;
            case "wait": Wait(F(w[1])); break;
            case "click":
                var b = Find<Button>(w[1], w.Length > 2 ? int.Parse(w[2]) : 0);
                if (b != null && b.interactable) b.onClick.Invoke();
                Engine.Frame();
                break;
            case "toggle":
                var t = Find<Toggle>(w[1], 0);
                if (t != null && t.interactable) t.isOn = !t.isOn;
                Engine.Frame();
                break;
            case "pause":
            case "resume":
                Engine.SendToAll("OnApplicationPause", w[0] == "pause");
                Engine.Frame();
                break;
            default: return "unknown input: " + line + "\n";
        }
        return Screen();
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Frame();
    }

    /// <summary>The N-th shown one of that name, in the order the objects were made.</summary>
    static T Find<T>(string name, int index) where T : Behaviour
    {
        return Engine.Objects.Where(o => o.name == name && o.activeInHierarchy)
            .Select(o => o.GetComponent<T>()).Where(c => c != null && c.enabled).Skip(index).FirstOrDefault();
    }

    /// <summary>What appeared (+) and went away (-) since the last look: texts, buttons, panels, the hero.</summary>
    string Screen()
    {
        var now = new Dictionary<object, string>();
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            if (o.name.EndsWith("Panel") || o.GetComponent<PanelParent>() != null) now[o] = "<" + o.name + ">";
            var text = o.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "") now[text] = o.name + ": " + text.text.Replace("\n", " / ");
            var button = o.GetComponent<Button>();
            if (button != null) now[button] = "[" + o.name + "]" + (button.interactable ? "" : " (disabled)");
            var toggle = o.GetComponent<Toggle>();
            if (toggle != null) now[toggle] = "[" + o.name + (toggle.isOn ? " on]" : " off]");
        }
        if (Hero.s_hero != null && Hero.s_hero.gameObject.activeInHierarchy)
            now[typeof(Hero)] = "hero at " + ((Vector2)Hero.s_hero.transform.position);
        var sb = new StringBuilder();
        if (Engine.SceneName != scene) sb.AppendLine("== " + (scene = Engine.SceneName) + " ==");
        foreach (var k in shown.Keys.ToArray().Where(k => !now.ContainsKey(k) || now[k] != shown[k]))
        {
            if (!now.ContainsKey(k)) sb.AppendLine("- " + shown[k]);
            shown.Remove(k);
        }
        foreach (var kv in now.Where(kv => !shown.ContainsKey(kv.Key)))
        {
            sb.AppendLine("+ " + kv.Value);
            shown[kv.Key] = kv.Value;
        }
        return sb.ToString();
    }
}
