// The start: builds the scene and runs the commands a player types (click, tap, wait, pause,
// show), doing the engine's part: the frame loop, the taps, and a button's On Click.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class GameHost
{
    /// <summary>The middle of a 1080 x 1920 portrait screen: the game area, off every button.</summary>
    public static readonly Vector2 ScreenCentre = new Vector2(540, 960);

    /// <summary>The screens a tap reaches through; any other shown screen or panel covers the game area.</summary>
    private static readonly string[] GameAreas = { "HomeScence", "GameScence", "GameScencePvp" };

    /// <summary>Loads the scene as Unity would: every object created, then Awake and OnEnable of
    /// the active ones, then the first frames so that every Start has run.</summary>
    public static void Build(string dataDir, string persistentDataPath, int seed)
    {
        // A new launch: the game's statics that held the last scene's objects and services start empty.
        foreach (var type in typeof(GameController).Assembly.GetTypes())
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition && !field.FieldType.IsValueType && field.FieldType != typeof(string))
                {
                    field.SetValue(null, null);
                }
            }
        }
        Engine.Reset(persistentDataPath, seed);
        Engine.BeginLoad();
        Scene.Build(dataDir);
        Engine.EndLoad();
        // The first frame runs the Starts of the loaded objects, among them CanvasController's,
        // which shows the home screen; the second runs the home screen's own Start.
        Engine.Step();
        Engine.Step();
    }

    /// <summary>Runs one command and returns what it printed (the game's lines and its own).</summary>
    public static string Execute(string line)
    {
        var printed = new List<string>();
        var output = Engine.Output;
        Engine.Output = text =>
        {
            printed.Add(text);
            output?.Invoke(text);
        };
        try
        {
            var error = Run((line ?? "").Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            if (error != null) Engine.Output(error);
        }
        catch (Exception e)
        {
            var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            Engine.Errors.Add(inner);
            Engine.Output("[exception] " + inner.GetType().Name + ": " + inner.Message);
        }
        finally
        {
            Engine.Output = output;
        }
        return string.Join("\n", printed);
    }

    private static string Run(string[] words)
    {
        if (words.Length == 0 || words[0].StartsWith("#")) return null;
        switch (words[0])
        {
            case "click":
                return Click(words);
            case "tap":
                Input.Tap(ScreenCentre, Panels().Any(p => p.gameObject.activeInHierarchy && !GameAreas.Contains(p.name)));
                Engine.Step();
                Engine.Step();
                return null;
            case "wait":
                if (!TrySeconds(words, out var wait)) return "error: wait <seconds>";
                Engine.Run(wait);
                return null;
            case "pause":
                // The game measures the time away itself with DateTime.Now, so the pause is real.
                if (!TrySeconds(words, out var pause)) return "error: pause <seconds>";
                Engine.ApplicationPause(true);
                Thread.Sleep(TimeSpan.FromSeconds(pause));
                Engine.ApplicationPause(false);
                return null;
            case "show":
                foreach (var text in Show()) Engine.Output(text);
                return null;
            default:
                return "error: unknown command " + words[0] + " (click, tap, wait, pause, show)";
        }
    }

    private static bool TrySeconds(string[] words, out float seconds)
    {
        seconds = 0;
        return words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;
    }

    /// <summary>What a button's On Click does: a button handler (Button..., Btn..., OnClick,
    /// ClosePanelDescription) of a game component on the named active object (or on its parents,
    /// where a button's handler usually sits, or its active children), refused when the button
    /// cannot be pressed: the named object's, or the one the handler is wired to (Scene.ButtonOf).
    /// The frame of the press then runs. Only the test panel, which no script opens, is shown or
    /// hidden by hand.</summary>
    private static string Click(string[] words)
    {
        if (words.Length < 3) return "error: click <object> <method> [argument]";
        var name = words[1];
        var method = words[2];
        var argument = words.Length > 3 ? string.Join(" ", words.Skip(3)) : null;
        var target = Engine.Find(name);
        if (method == "SetActive")
        {
            if (name != "PanelCheat") return "refused: only PanelCheat is shown or hidden by hand";
            if (!bool.TryParse(argument, out var active)) return "error: click " + name + " SetActive true|false";
            target = target ?? Engine.AllObjects.FirstOrDefault(o => o.name == name);
            if (target == null) return "error: no object named " + name;
            target.SetActive(active);
            Engine.Step();
            return null;
        }
        if (!method.StartsWith("Button") && !method.StartsWith("Btn") && method != "OnClick" && method != "ClosePanelDescription")
        {
            return "refused: " + method + " is no button's On Click";
        }
        if (target == null)
        {
            return Engine.AllObjects.Any(o => o.name == name) ? "refused: " + name + " is not shown" : "error: no object named " + name;
        }

        var pressed = target;
        var handler = FindHandler(target, method, argument != null);
        for (var t = target.transform.parent; handler.Item1 == null && t != null; t = t.parent)
        {
            handler = FindHandler(t.gameObject, method, argument != null);
        }
        if (handler.Item1 == null)
        {
            foreach (var child in Descendants(target.transform))
            {
                handler = FindHandler(child.gameObject, method, argument != null);
                if (handler.Item1 == null) continue;
                pressed = child.gameObject;
                break;
            }
        }
        if (handler.Item1 == null) return "error: " + name + " has no method " + method + (argument != null ? " taking an argument" : "");
        if (handler.Item1 is GameController && !CanvasController.Ins.GameScence.gameObject.activeInHierarchy)
        {
            return "refused: the " + method + " button is on GameScence, which is not shown";
        }
        var wired = Scene.ButtonFor(handler.Item1, method);
        if (wired != null)
        {
            if (!wired.activeInHierarchy) return "refused: " + wired.name + " is not shown";
            pressed = wired;
        }

        var button = pressed.GetComponent<Button>();
        if (button != null && (!button.interactable || !button.enabled)) return "refused: " + pressed.name + " is not interactable";
        var image = pressed.GetComponent<Image>();
        if (image != null && !image.raycastTarget) return "refused: " + pressed.name + " takes no taps";

        var parameters = handler.Item2.GetParameters();
        object[] args = null;
        if (parameters.Length == 1)
        {
            try
            {
                args = new[] { argument == null ? parameters[0].DefaultValue : Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
            }
            catch (Exception)
            {
                return "error: " + method + " takes a " + parameters[0].ParameterType.Name;
            }
        }
        try
        {
            handler.Item2.Invoke(handler.Item1, args);
        }
        catch (TargetInvocationException e)
        {
            Engine.Errors.Add(e.InnerException);
            Engine.Output("[exception] " + handler.Item1.GetType().Name + "." + method + ": " + e.InnerException);
        }
        Engine.Step();
        return null;
    }

    /// <summary>A public method of a game component on that object, with no parameter (or an
    /// optional one), or one parameter when an argument is given.</summary>
    private static Tuple<Component, MethodInfo> FindHandler(GameObject go, string method, bool withArgument)
    {
        foreach (var component in go.Components)
        {
            if (component.GetType().Assembly != typeof(GameController).Assembly) continue;
            var found = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == method && m.DeclaringType.Assembly == typeof(GameController).Assembly &&
                                     (withArgument ? m.GetParameters().Length == 1
                                         : m.GetParameters().Length == 0 || m.GetParameters().Length == 1 && m.GetParameters()[0].IsOptional));
            if (found != null) return Tuple.Create(component, found);
        }
        return Tuple.Create<Component, MethodInfo>(null, null);
    }

    private static IEnumerable<Transform> Descendants(Transform root)
    {
        var queue = new Queue<Transform>(root.Cast<Transform>());
        while (queue.Count > 0)
        {
            var t = queue.Dequeue();
            if (!t.gameObject.activeInHierarchy) continue;
            yield return t;
            foreach (Transform child in t) queue.Enqueue(child);
        }
    }

    // ---- show ----

    /// <summary>The background, the target with what is stuck in it, and every active screen and
    /// panel with its active texts (name = value), pictures [sprite] and animator states.</summary>
    public static List<string> Show()
    {
        var lines = new List<string>();
        var game = GameController.Ins;
        lines.Add("Background [" + SpriteName(game.BackGround.sprite) + "]");
        var target = game.MonsterPossition;
        if (target != null && target.gameObject.activeInHierarchy && target.GetComponent<MonsterController>() != null)
        {
            var stuck = target.Cast<Transform>().SelectMany(t => t.Cast<Transform>()).Concat(target.Cast<Transform>().Skip(1))
                .Where(t => t.gameObject.activeInHierarchy).Select(t => PrefabName(t.name) +
                    (t.GetComponent<KnifeController>() != null ? " [" + SpriteName(t.GetComponent<SpriteRenderer>().sprite) + "]" : ""));
            lines.Add("Target " + target.name + ": " + Counted(stuck));
        }
        var panels = Panels().ToList();
        foreach (Transform panel in CanvasController.Ins.transform)
        {
            if (!panels.Contains(panel) || !panel.gameObject.activeInHierarchy) continue;
            lines.Add("[" + panel.name + "]");
            ShowChildren(panel, "  ", lines);
        }
        return lines;
    }

    /// <summary>The screens and panels: the CanvasController fields.</summary>
    private static IEnumerable<Transform> Panels()
    {
        return typeof(CanvasController).GetFields().Where(f => f.FieldType == typeof(Transform))
            .Select(f => (Transform)f.GetValue(CanvasController.Ins));
    }

    private static void ShowChildren(Transform parent, string indent, List<string> lines)
    {
        foreach (Transform child in parent)
        {
            var go = child.gameObject;
            if (!go.activeSelf) continue;
            var described = Describe(go);
            if (described != null) lines.Add(indent + described);
            var children = child.Cast<Transform>().ToList();
            if (children.Count > 0 && children[0].GetComponent<ButtonKnifeShop>() != null)
            {
                var slots = children.Where(c => c.gameObject.activeSelf).Select(c => c.name + "=" + SlotState(c)).ToList();
                if (slots.Count > 0) lines.Add(indent + child.name + ": " + string.Join(" ", slots));
            }
            else if (child.name == "CountLevel")
            {
                lines.Add(indent + "CountLevel: " + string.Join(" ", children.Select(c =>
                    !c.gameObject.activeSelf ? "-" : c.GetComponent<Image>().color == GameController.Ins.ColorLevelOn ? "on" : "off")));
            }
            else if (children.Count > 0 && children.All(c => c.name.Contains("(Clone)")))
            {
                var shown = children.Where(c => c.gameObject.activeSelf).ToList();
                lines.Add(indent + child.name + ": " + shown.Count + " shown" + (shown.Count > 0
                    ? " (" + Counted(shown.Select(c => SpriteName(c.GetComponent<Image>()?.sprite) ?? PrefabName(c.name))) + ")"
                    : ""));
            }
            else
            {
                ShowChildren(child, described != null ? indent + "  " : indent, lines);
            }
        }
    }

    private static string Describe(GameObject go)
    {
        var text = go.GetComponent<Text>();
        var image = go.GetComponent<Image>();
        var button = go.GetComponent<Button>();
        var animator = go.GetComponent<Animator>();
        var skeleton = go.GetComponent<SkeletonGraphic>();
        string line;
        if (text != null && text.text == "") return null;
        if (text != null) line = go.name + " = " + text.text.Replace("\n", " | ");
        else if (image != null && image.sprite != null) line = go.name + " [" + SpriteName(image.sprite) + "]";
        else if (skeleton != null && skeleton.Skeleton.SkinName != null) line = go.name + " skin " + skeleton.Skeleton.SkinName;
        else if (button != null || animator != null && animator.CurrentState != "" || image != null && image.fillAmount < 1f) line = go.name;
        else return null;
        if (image != null && image.fillAmount < 1f) line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        if (image != null && !image.enabled) line += " (hidden)";
        if (animator != null && animator.CurrentState != "") line += " <" + animator.CurrentState + ">";
        if (button != null && (!button.interactable || !button.enabled)) line += " (not interactable)";
        if (image != null && !image.raycastTarget) line += " (no taps)";
        return line;
    }

    private static string SlotState(Transform slot)
    {
        var shop = CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>();
        var frame = slot.GetComponent<Image>().sprite;
        return frame == shop.IsUse ? "use" : frame == shop.IsSelect ? "select" : frame == shop.IsOpen ? "open" : frame == shop.IsLock ? "lock" : "?";
    }

    private static string SpriteName(Sprite sprite)
    {
        if (sprite == null) return null;
        return sprite.name == "" && sprite.texture != null ? "picture " + sprite.texture.width + "x" + sprite.texture.height : sprite.name;
    }

    private static string PrefabName(string name)
    {
        var i = name.IndexOf("(Clone)", StringComparison.Ordinal);
        return i < 0 ? name : name.Substring(0, i);
    }

    private static string Counted(IEnumerable<string> names)
    {
        var groups = names.GroupBy(n => n).Select(g => g.Count() == 1 ? g.Key : g.Key + " x" + g.Count()).ToList();
        return groups.Count == 0 ? "nothing" : string.Join(", ", groups);
    }
}
