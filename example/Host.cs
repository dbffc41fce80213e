// The engine's part: starts the game as a new process would, runs frames at 60 a second and does
// what a player's touch or key does. Program reads these commands from the console; tests call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1f / 60;
    static bool stickHeld;
    static Dictionary<FieldInfo, object> initialStatics;

    /// <summary>
    /// Forgets every object and the game's static state, points the save at the folder, builds
    /// the main scene and runs its first frame.
    /// </summary>
    public static void Start(string saveFolder)
    {
        Engine.Reset();
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(Base).Assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition) continue;
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsLiteral && !field.IsInitOnly) initialStatics[field] = field.GetValue(null);
            }
        }
        // Each field gets its first value again; an object made by an initializer is made anew.
        foreach (var entry in initialStatics)
            entry.Key.SetValue(null, entry.Value == null || entry.Value is string || entry.Value.GetType().IsValueType ? entry.Value : Activator.CreateInstance(entry.Value.GetType()));
        stickHeld = false;
        Application.persistentDataPath = saveFolder;
        Engine.SceneBuilder = Scenes.BuildLevel;
        Engine.Load(Scenes.BuildMain);
        Engine.Step(FrameTime);
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Engine.QuitRequested; i--) Engine.Step(FrameTime);
    }

    /// <summary>An active object of that name, else any.</summary>
    public static GameObject Find(string name)
    {
        var named = Engine.SceneObjects().Where(go => go.name == name).ToList();
        return named.FirstOrDefault(go => go.activeInHierarchy) ?? named.FirstOrDefault();
    }

    static T Control<T>(string name, out string refusal) where T : Behaviour
    {
        GameObject go = Find(name);
        T control = go?.GetComponent<T>();
        refusal = control == null ? "no " + name : !go.activeInHierarchy || !control.enabled ? name + " is not active" : null;
        return refusal == null ? control : null;
    }

    /// <summary>Each command but show and wait is followed by one frame; a refusal is returned.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string result = null;
        switch (words[0])
        {
            case "show":
                return Show();
            case "wait":
                Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                return null;
            case "click":
                Button button = Control<Button>(rest, out result);
                if (button != null && !button.interactable) result = rest + " is not interactable";
                else button?.onClick.Invoke();
                break;
            case "stick":
                float[] push = rest.Split(' ').Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                Stick(push[0], push[1]);
                break;
            case "key":
                if (Enum.TryParse(rest, out KeyCode key)) Engine.HoldKey(key);
                else result = "no key " + rest;
                break;
            case "gui":
                Engine.PressGui(rest);
                break;
            case "tap":
                GameObject target = Find(rest);
                if (target == null || !target.activeInHierarchy || !Engine.Tap(target)) result = "nothing to tap at " + rest;
                break;
            case "slide":
            case "drop":
                string[] parts = rest.Split(' ');
                if (words[0] == "slide")
                {
                    Slider slider = Control<Slider>(parts[0], out result);
                    if (slider != null) slider.value = float.Parse(parts[1], CultureInfo.InvariantCulture);
                }
                else
                {
                    Dropdown dropdown = Control<Dropdown>(parts[0], out result);
                    if (dropdown != null) dropdown.value = int.Parse(parts[1]);
                }
                break;
            default:
                return "unknown command: " + words[0];
        }
        Engine.Step(FrameTime);
        return result;
    }

    /// <summary>
    /// Touches the joystick where it rests and holds it pushed by x, y of its range; 0 0 lets go.
    /// </summary>
    public static void Stick(float x, float y)
    {
        SimpleJoystick joystick = SimpleJoystick.Instance;
        if (x == 0 && y == 0)
        {
            if (stickHeld) joystick.OnPointerUp(new PointerEventData { position = joystick.transform.position });
            stickHeld = false;
            return;
        }
        Vector2 rest = joystick.transform.position;
        if (!stickHeld) joystick.OnPointerDown(new PointerEventData { position = rest });
        stickHeld = true;
        joystick.OnDrag(new PointerEventData { position = rest + new Vector2(x, y) * joystick.MovementRange });
    }

    /// <summary>The active menus, every active non-empty text in scene order, and where the hero is.</summary>
    public static string Show()
    {
        var screen = new StringBuilder("menus:");
        foreach (GameObject menu in UI.Instance.menus)
            if (menu.activeSelf) screen.Append(' ').Append(menu.name);
        screen.AppendLine();
        foreach (GameObject go in Engine.SceneObjects())
        {
            Text text = go.GetComponent<Text>();
            if (go.activeInHierarchy && text != null && text.enabled && text.text != "") screen.AppendLine(go.name + ": " + text.text);
        }
        Vector3 hero = Hero.CurrentHero.transform.position;
        screen.Append(string.Format(CultureInfo.InvariantCulture, "hero at ({0:0.00}, {1:0.00})", hero.x, hero.y));
        return screen.ToString();
    }
}
