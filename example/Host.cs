// The host's part (what the editor's player does): registers the scenes, runs frames, delivers the typed commands and shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Extra `screen` lines for a scene, by scene name (a scene's builder may add its own).</summary>
    public static readonly Dictionary<string, Func<string>> Printers = new Dictionary<string, Func<string>>();

    /// <summary>True once `quit` ran.</summary>
    public static bool Quitted { get; private set; }

    /// <summary>
    /// Set on the first Start and kept for the process, so the scenes are registered once however
    /// many fresh starts follow.
    /// </summary>
    static bool registered;

    public static void Start(string scene)
    {
        Start(scene, null);
    }

    /// <summary>
    /// A fresh start in scene: the engine is emptied, the saved prefs re-read, the scene loaded and
    /// woken (afterAwake then runs, before any Start), one frame run, and the focus given.
    /// </summary>
    public static void Start(string scene, Action afterAwake)
    {
        if (!registered)
        {
            SceneManager.Register("main", MainScene.Build);
            SceneManager.Register("loading", MainScene.Loading);
            SceneManager.Register("game", GameScene.Build);
            SceneManager.Register("tweens", TweensScene.Build);
            registered = true;
        }
        // The engine is reset before the prefs are reloaded and the scene loaded, so nothing from
        // an earlier run stays alive in the new one.
        Engine.Reset();
        PlayerPrefs.Reload();
        Quitted = false;
        SceneManager.LoadScene(scene);
        // The first frame wakes the scene; afterAwake runs between it and the second frame, so its
        // changes are in place before Start runs.
        Engine.Frame();
        if (afterAwake != null)
            afterAwake();
        Engine.Frame();
        // Every run begins by giving the focus, as when an app comes to the front.
        Engine.Broadcast("OnApplicationFocus", true);
    }

    /// <summary>Runs one command line and returns what it printed (the engine's log included).</summary>
    public static string Do(string line)
    {
        // Anything printed to the console while the command runs is caught in this writer, then
        // the command's own result is appended after it.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            // A null line is treated as empty, so it returns nothing.
            var result = Run((line ?? "").Trim());
            if (result.Length > 0)
                output.WriteLine(result);
        }
        catch (Exception e)
        {
            // A failing command does not stop the host; the whole exception is printed as the
            // output.
            output.WriteLine("error: " + e);
        }
        finally
        {
            // The console is always restored, even after an exception, so later output is not lost
            // into this writer.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static string Run(string line)
    {
        // A null separator splits on any whitespace, and empty entries are dropped, so runs of
        // spaces count as one.
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with "#" do nothing and print nothing.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return "";
        switch (words[0])
        {
            case "click": return words.Length == 2 ? Click(words[1]) : "usage: click NAME";
            case "type":
                if (words.Length < 2)
                    return "usage: type NAME TEXT";
                // The text starts right after the name: for "type NameField Rex the dog" the name
                // is found after the first space, and the text becomes "Rex the dog" with its
                // inner spaces kept.
                int at = line.IndexOf(words[1], line.IndexOf(' ')) + words[1].Length;
                return Type(words[1], line.Substring(at).Trim());
            case "tap": return words.Length == 2 ? Tap(words[1]) : "usage: tap NAME";
            case "drag": return words.Length == 3 ? Drag(words[1], words[2]) : "usage: drag NAME ONTO";
            case "hold":
                float holdTime;
                if (words.Length < 3 || words.Length > 4 || !TryFloat(words[2], out holdTime))
                    return "usage: hold NAME SECONDS [ONTO]";
                // Without a fourth word the pointer stays over the pressed object itself.
                return Hold(words[1], holdTime, words.Length == 4 ? words[3] : words[1]);
            case "swipe": return Swipe();
            case "key":
                float value, seconds;
                // One word after "key" presses a button for a frame; three words hold an axis at a
                // value for some seconds.
                if (words.Length == 2)
                    return Key(words[1]);
                if (words.Length == 4 && TryFloat(words[2], out value) && TryFloat(words[3], out seconds))
                    return Axis(words[1], value, seconds);
                return "usage: key AXIS VALUE SECONDS | key BUTTON";
            case "wait":
                float wait;
                if (words.Length != 2 || !TryFloat(words[1], out wait))
                    return "usage: wait SECONDS";
                // Runs the engine for that many seconds of game time before returning.
                Engine.Run(wait);
                return "waited " + Num(wait) + " s";
            case "focus":
                if (words.Length != 2 || (words[1] != "on" && words[1] != "off"))
                    return "usage: focus on|off";
                // Sends the focus change to every object, as the platform does when the app gains
                // or loses focus.
                Engine.Broadcast("OnApplicationFocus", words[1] == "on");
                return "focus " + words[1];
            case "screen": return ScreenText();
            case "quit": return Quit();
            default:
                return "unknown command: " + words[0] +
                       " (click, type, tap, drag, hold, swipe, key, wait, focus, screen, quit)";
        }
    }

    // ---------------- commands ----------------

    static string Click(string name)
    {
        // Clicks work on buttons and toggles only; a button is used when the object has both.
        string why;
        var go = Find(name, out why);
        if (go == null)
            return why;
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        Selectable selectable = button != null ? (Selectable)button : toggle;
        if (selectable == null)
            return name + " is not a button";
        // A locked control still gets the pointer press and release, so anything listening to raw
        // input sees it, but nothing is invoked.
        if (!selectable.IsInteractable())
        {
            Press(ScreenPoint(go));
            return name + " can't be clicked (not interactable)";
        }
        // Activity and interactability are checked again at release, since the press frame may
        // hide or lock the control.
        Press(ScreenPoint(go), () =>
        {
            if (!go.activeInHierarchy || !selectable.IsInteractable())
                return;
            if (button != null)
                button.onClick.Invoke();
            else
                toggle.isOn = !toggle.isOn;
        });
        // For a toggle the reported state is read after the click, so it is the new state.
        return toggle != null ? "clicked " + name + " (" + (toggle.isOn ? "on" : "off") + ")" : "clicked " + name;
    }

    static string Type(string name, string text)
    {
        string why;
        var go = Find(name, out why);
        if (go == null)
            return why;
        // Typing sets the field's text at release, replacing what was there.
        var field = go.GetComponent<InputField>();
        if (field == null)
            return name + " is not an input field";
        if (!field.IsInteractable())
            return name + " can't be typed in (not interactable)";
        Press(ScreenPoint(go), () => field.text = text);
        return "typed \"" + text + "\" into " + name;
    }

    /// <summary>OnMouseDown, a frame, then OnMouseUp, as Unity sends them to a collider under the pointer.</summary>
    static string Tap(string name)
    {
        // Holding for exactly one frame's time gives one frame between press and release.
        var done = Hold(name, Engine.FrameTime, name);
        // Any failure message from Hold passes through unchanged; only success is reworded.
        return done.StartsWith("held ") ? "tapped " + name : done;
    }

    static string Drag(string name, string ontoName)
    {
        string why;
        var go = Find(name, out why);
        if (go == null)
            return why;
        var onto = Find(ontoName, out why);
        if (onto == null)
            return why;
        // The object needs a begin-drag or drag handler; end-drag handlers alone do not count.
        if (go.GetComponent<IBeginDragHandler>() == null && go.GetComponent<IDragHandler>() == null)
            return name + " can't be dragged";
        // One event data object is carried from begin through drag to end, so handlers see the
        // pointer's last position.
        var data = new PointerEventData(EventSystem.current);
        data.position = ScreenPoint(go);
        Input.SetMousePosition(data.position);
        Input.SetMouseButton(0, true);
        // The press frame runs before the begin-drag call, and the drop point is set before the
        // drag call, so handlers see the pointer already over the target.
        Engine.Frame();
        foreach (var h in go.GetComponents<IBeginDragHandler>())
            h.OnBeginDrag(data);
        data.position = ScreenPoint(onto);
        Input.SetMousePosition(data.position);
        foreach (var h in go.GetComponents<IDragHandler>())
            h.OnDrag(data);
        Engine.Frame();
        // The button is released a frame before end-drag, then a last frame lets the drop show.
        Input.SetMouseButton(0, false);
        Engine.Frame();
        foreach (var h in go.GetComponents<IEndDragHandler>())
            h.OnEndDrag(data);
        Engine.Frame();
        return "dragged " + name + " onto " + ontoName;
    }

    /// <summary>Presses on NAME with the pointer kept over ONTO, holds, releases.</summary>
    static string Hold(string name, float seconds, string ontoName)
    {
        string why;
        var go = Find(name, out why);
        if (go == null)
            return why;
        var onto = Find(ontoName, out why);
        if (onto == null)
            return why;
        // Only objects with an enabled collider receive the mouse messages, as in Unity.
        var collider = go.GetComponent<Collider>();
        if (collider == null || !collider.enabled)
            return name + " can't be pressed (no enabled collider)";
        Input.SetMousePosition(ScreenPoint(onto));
        Input.SetMouseButton(0, true);
        // OnMouseDown is sent straight to the pressed object, not to what is under the pointer.
        go.SendMessage("OnMouseDown");
        // Example: 0.5 s at a frame time of 0.02 s gives 25 frames; a zero or tiny time still
        // gives 1 frame.
        int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
        for (int i = 0; i < frames; i++)
        {
            // The pointer follows the target each frame while it is active, so a moving target
            // stays under it.
            if (onto.activeInHierarchy)
                Input.SetMousePosition(ScreenPoint(onto));
            Engine.Frame();
        }
        Input.SetMouseButton(0, false);
        // OnMouseUp is skipped when the pressed object was hidden during the hold.
        if (go.activeInHierarchy)
            go.SendMessage("OnMouseUp");
        Engine.Frame();
        return "held " + name + " " + Num(seconds) + " s" + (onto != go ? " over " + ontoName : "");
    }

    static string Swipe()
    {
        // The swipe is fixed: press at (540, 700), then release 100 pixels higher one frame later.
        var from = new Vector3(540, 700, 0);
        Input.SetMousePosition(from);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Input.SetMousePosition(from + new Vector3(0, 100, 0));
        Input.SetMouseButton(0, false);
        Engine.Frame();
        return "swiped up";
    }

    static string Key(string button)
    {
        // The button counts as pressed for a single frame.
        Input.PressButton(button);
        Engine.Frame();
        return "pressed " + button;
    }

    static string Axis(string axis, float value, float seconds)
    {
        Input.SetAxis(axis, value);
        Engine.Run(seconds);
        // The axis returns to 0 afterwards, so a later command does not find it still held.
        Input.SetAxis(axis, 0);
        return axis + " " + Num(value) + " for " + Num(seconds) + " s";
    }

    /// <summary>The player leaves the app: it loses the focus, then quits (both save).</summary>
    static string Quit()
    {
        // A second quit prints nothing and does not quit again.
        if (Quitted)
            return "";
        Engine.Broadcast("OnApplicationFocus", false);
        Engine.Quit();
        Quitted = true;
        return "quit";
    }

    /// <summary>
    /// A press of the mouse for a frame, then the release frame; the click happens at the end of the
    /// release frame (as Unity's event system clicks on release, and what it shows first updates in the
    /// next frame, which follows).
    /// </summary>
    static void Press(Vector3 at, Action onRelease = null)
    {
        Input.SetMousePosition(at);
        Input.SetMouseButton(0, true);
        // The press frame and the release frame each run before the callback, so scripts see a
        // full press and release first.
        Engine.Frame();
        Input.SetMouseButton(0, false);
        Engine.Frame();
        if (onRelease != null)
        {
            onRelease();
            // The extra frame shows the callback's effects before the command returns.
            Engine.Frame();
        }
    }

    // ---------------- finding objects ----------------

    /// <summary>Every scene object, in creation order of the roots, each root's hierarchy depth first.</summary>
    static List<GameObject> AllObjects()
    {
        var roots = new List<Transform>();
        var seen = new HashSet<Transform>();
        // Every transform is walked up to its root; the set keeps each root once, in the order it
        // was first reached.
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            var root = t;
            while (root.parent != null)
                root = root.parent;
            if (seen.Add(root))
                roots.Add(root);
        }
        var all = new List<GameObject>();
        foreach (var root in roots)
            Walk(root, all);
        return all;
    }

    static void Walk(Transform t, List<GameObject> all)
    {
        all.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
            Walk(t.GetChild(i), all);
    }

    /// <summary>The first active object of that name; else why not.</summary>
    static GameObject Find(string name, out string why)
    {
        // The first inactive match is only kept to explain the failure; an active object of the
        // same name later on still wins.
        GameObject inactive = null;
        foreach (var go in AllObjects())
        {
            if (go.name != name)
                continue;
            if (go.activeInHierarchy)
            {
                why = null;
                return go;
            }
            if (inactive == null)
                inactive = go;
        }
        // The message tells a hidden object apart from a missing one.
        why = inactive != null ? name + " is not active" : name + " not found";
        return null;
    }

    /// <summary>Screen-space UI (under a RectTransform root) is where it stands; anything else is projected by the main camera.</summary>
    static Vector3 ScreenPoint(GameObject go)
    {
        // The object's root decides the space: a UI root means its position is already in screen
        // pixels.
        var root = go.transform;
        while (root.parent != null)
            root = root.parent;
        var p = go.transform.position;
        // The depth is dropped to 0 for UI, and with no main camera world objects fall back to the
        // same direct use of their position.
        if (root is RectTransform || Camera.main == null)
            return new Vector3(p.x, p.y, 0);
        return Camera.main.WorldToScreenPoint(p);
    }

    // ---------------- the screen ----------------

    static string ScreenText()
    {
        var sb = new StringBuilder();
        // Every screen starts with the active scene's name.
        var scene = SceneManager.GetActiveScene().name;
        sb.AppendLine("scene: " + scene);
        // The pet lines come right after the scene name, in the "main" scene only.
        if (scene == "main")
            PetScreen(sb);
        Func<string> printer;
        // A scene's own printer replaces the generic world line; the UI and sound lines follow in
        // every scene.
        if (Printers.TryGetValue(scene, out printer))
            sb.Append(printer());
        else
            WorldScreen(sb);
        UiScreen(sb);
        SoundScreen(sb);
        // Trimming drops the last newline, so Do adds just one line break after the screen.
        return sb.ToString().TrimEnd();
    }

    static void PetScreen(StringBuilder sb)
    {
        var data = PlayerData.instance;
        var main = MainController.instance;
        // The pet lines are skipped until both the main controller and the player data exist.
        if (main == null || data == null)
            return;
        var black = main.menuController.blackScreen.canvasGroup;
        // It counts as night when any night object is active by itself, whether or not its parents
        // are.
        bool night = main.dayNightController.nightObjects.Any(o => o != null && o.activeSelf);
        sb.AppendLine("room: " + main.moveOnSceneController.curSceneType + " | " + (night ? "night" : "day") +
                      " | money: " + data.GetMoney() + " | level: " + data.GetCurLevel() + " exp: " + data.GetExp() +
                      (black.gameObject.activeInHierarchy ? " | black screen " + Num(black.alpha) : ""));

        var shown = new List<string>();
        // Lists the active, non-UI objects the current room turns on at start, each followed by
        // the active objects its event zone turns on.
        foreach (var info in main.moveOnSceneController.sceneInfos)
            foreach (var go in info.activateAtStartGOs)
            {
                if (go == null || !go.activeInHierarchy || go.transform is RectTransform)
                    continue;
                shown.Add(go.name);
                var zone = go.GetComponent<EventZone>();
                if (zone != null)
                    shown.AddRange(zone.activateOnEnterObjects.Where(o => o != null && o.activeInHierarchy).Select(o => o.name));
            }
        if (main.allyController.activeInHierarchy)
            shown.Add(main.allyController.name);
        if (main.allyAnimal.activeInHierarchy)
            shown.Add(main.allyAnimal.name);
        sb.AppendLine("shows: " + string.Join(", ", shown));

        var pet = main.characterControl;
        var skin = pet.skinGOs.FirstOrDefault(s => s.activeSelf);
        var worn = pet.GetComponentsInChildren<ItemPlace>()
            .Where(p => p.spawnedItemGO != null).Select(p => p.spawnedItemGO.name).ToArray();
        sb.AppendLine("pet \"" + data.creatureName + "\" (" + data.gender + ") at " + Vec(pet.transform.position) +
                      " | skin " + (skin != null ? skin.name : "-") +
                      (worn.Length > 0 ? " | wears " + string.Join(", ", worn) : "") +
                      " | " + (pet.isDogOnStartPlace ? "at its place" : "away") +
                      (pet.transitionTarget != null ? " | going to " + pet.transitionTarget.name :
                          pet.agent != null && pet.agent.hasPath && !pet.agent.isStopped && pet.agent.remainingDistance > pet.agent.stoppingDistance ? " | walking" : " | standing") +
                      (data.isSleep ? " | asleep" : "") +
                      (main.courtshipController.inProcess ? " | washing, stage " + main.courtshipController.curStage +
                          ", bubbles " + UnityEngine.Object.FindObjectsOfType<Bubble>().Length : ""));
        if (pet.animator != null)
            sb.AppendLine("pet animator: " + AnimatorText(pet.animator));
        // Each need prints as type, current and maximum value, and its state.
        sb.AppendLine("needs: " + string.Join(", ", data.parameters.Select(p => p.type + " " + p.curValue + "/" + p.maxValue + " " + p.curState)));
        sb.AppendLine("food: " + string.Join(", ", data.food.Select(f => f.name + " " + f.curCount)) +
                      " | items: " + string.Join(", ", data.shopItems.Select(i => (i.prefab != null ? i.prefab.name.Replace("Prefab", "") : "?") +
                          (i.isUse ? " worn" : i.isBought ? " bought" : " " + i.cost))));
        var allies = AllyController.instance;
        if (allies != null)
        {
            var kitties = new List<string>();
            // Ally i's needs are read from parameters[i], so the two lists must stay in the same
            // order.
            for (int i = 0; i < allies.listOfAllies.Count; i++)
            {
                var kitty = allies.listOfAllies[i];
                if (!kitty.isActive)
                    continue;
                var need = AllyParametersValueDectementer.instance.parameters[i];
                // An ally outside the current room is still listed, without its position.
                kitties.Add(kitty.allyGO.name + " " + need.curValue + "/" + need.maxValue + " " + need.curState +
                            (kitty.allyGO.activeInHierarchy ? " at " + Vec(kitty.allyGO.transform.position) + " scale " + Num(kitty.allyGO.transform.localScale.x) : " (not in this room)"));
            }
            var chosen = data.indexOfAlly == 777 ? "none" : "Kitty" + data.indexOfAlly;
            sb.AppendLine("kitties: " + (kitties.Count > 0 ? string.Join(", ", kitties) : "none") + " | sharing the mission: " + chosen);
        }
    }

    /// <summary>Where the player, the markers and the people are (any scene without its own printer).</summary>
    static void WorldScreen(StringBuilder sb)
    {
        var seen = new HashSet<GameObject>();
        var lines = new List<string>();
        // Components are matched by type name, and the set keeps one line per object even when it
        // carries more than one matching component.
        foreach (var c in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            var type = c.GetType().Name;
            if (type != "PlayerController" && type != "NPCController" && type != "ReachPlaceQuestMain")
                continue;
            if (!seen.Add(c.gameObject))
                continue;
            lines.Add(c.gameObject.name + " " + Vec(c.transform.position));
        }
        if (lines.Count > 0)
            sb.AppendLine("world: " + string.Join(" | ", lines));
    }

    /// <summary>Active UI: texts, fields, buttons and toggles, fills, sliders, pictures; other animators.</summary>
    static void UiScreen(StringBuilder sb)
    {
        var texts = new List<string>();
        var buttons = new List<string>();
        var fills = new List<string>();
        var sliders = new List<string>();
        var pictures = new List<string>();
        var animators = new List<string>();
        // The pet's animator is left out here because the pet lines already print it.
        Animator petAnimator = MainController.instance != null ? MainController.instance.characterControl.animator : null;
        foreach (var go in AllObjects())
        {
            if (!go.activeInHierarchy)
                continue;
            foreach (var c in go.GetComponents<Component>())
            {
                // Each component falls into at most one branch, so an object with both a text and
                // a button appears in both lists.
                if (c is Text text && text.enabled)
                    texts.Add(go.name + ": " + text.text);
                else if (c is InputField field)
                    texts.Add(go.name + ": [" + field.text + "]");
                else if (c is Button button)
                {
                    var scale = go.transform.localScale.x;
                    var pulse = go.GetComponent<ScaleObject>();
                    // A button shows its scale only when it differs from 1 by more than 0.001, for
                    // example " x1.2".
                    buttons.Add(go.name + (button.IsInteractable() ? "" : " (locked)") +
                                (Mathf.Abs(scale - 1f) > 0.001f ? " x" + Num(scale) : "") +
                                (pulse != null && pulse.isScaling ? " (pulsing)" : ""));
                }
                else if (c is Toggle toggle)
                    buttons.Add(go.name + " [" + (toggle.isOn ? "on" : "off") + "]" + (toggle.IsInteractable() ? "" : " (locked)"));
                else if (c is Slider slider)
                    sliders.Add(go.name + " " + Num(slider.value));
                else if (c is Image image)
                {
                    // Images named ending in "Fill" report how full they are and their colour;
                    // other images are listed only when an override sprite is set.
                    if (go.name.EndsWith("Fill"))
                        fills.Add(go.name + " " + Num(image.fillAmount) + " " + ColorName(image.color));
                    else if (image.overrideSprite != null)
                        pictures.Add(go.name + " " + image.overrideSprite.name);
                }
                else if (c is Animator animator && animator != petAnimator)
                    animators.Add(go.name + ": " + AnimatorText(animator));
            }
        }
        // Empty groups print no line at all.
        Line(sb, "texts: ", texts);
        Line(sb, "buttons: ", buttons);
        Line(sb, "fills: ", fills);
        Line(sb, "sliders: ", sliders);
        Line(sb, "pictures: ", pictures);
        Line(sb, "animators: ", animators);
    }

    static void SoundScreen(StringBuilder sb)
    {
        var sounds = new List<string>();
        foreach (var source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            // The last played clip is shown before the assigned clip, and "-" when there is
            // neither.
            var clip = source.lastPlayed != null ? source.lastPlayed.name : source.clip != null ? source.clip.name : "-";
            sounds.Add(source.name + " " + clip + (source.enabled ? "" : " off") + (source.isPlaying ? " playing" : "") +
                       " vol " + Num(source.volume));
        }
        Line(sb, "sound: ", sounds);
    }

    static void Line(StringBuilder sb, string head, List<string> items)
    {
        if (items.Count > 0)
            sb.AppendLine(head + string.Join(" | ", items));
    }

    static string AnimatorText(Animator animator)
    {
        // Parameters are sorted by name with ordinal comparison, so the order is the same on every
        // run and every machine; floats go through Num.
        var values = animator.parameters.OrderBy(p => p.Key, StringComparer.Ordinal)
            .Select(p => p.Key + "=" + (p.Value is float f ? Num(f) : p.Value.ToString()));
        return "trigger " + (animator.lastTrigger ?? "-") + ", state " + (animator.currentState ?? "-") +
               (animator.startTime.HasValue ? " start " + Num(animator.startTime.Value, "0.00") : "") +
               (animator.parameters.Count > 0 ? ", " + string.Join(" ", values) : "");
    }

    static string ColorName(Color c)
    {
        // The first colour within 0.01 on each of red, green and blue wins, and alpha is ignored,
        // so (1, 0.5, 0) reads "orange".
        var known = new[]
        {
            new KeyValuePair<string, Color>("green", new Color(0, 1, 0, 1)),
            new KeyValuePair<string, Color>("yellow", new Color(1, 1, 0, 1)),
            new KeyValuePair<string, Color>("orange", new Color(1, 0.5f, 0, 1)),
            new KeyValuePair<string, Color>("red", new Color(1, 0, 0, 1)),
            new KeyValuePair<string, Color>("white", new Color(1, 1, 1, 1)),
            new KeyValuePair<string, Color>("grey", new Color(0.5f, 0.5f, 0.5f, 1)),
        };
        foreach (var k in known)
            if (Mathf.Abs(k.Value.r - c.r) < 0.01f && Mathf.Abs(k.Value.g - c.g) < 0.01f && Mathf.Abs(k.Value.b - c.b) < 0.01f)
                return k.Key;
        // Any other colour prints its channels, such as "rgb(0.3,0.2,0.1)".
        return "rgb(" + Num(c.r) + "," + Num(c.g) + "," + Num(c.b) + ")";
    }

    static string Vec(Vector3 v)
    {
        return "(" + Num(v.x, "0.0") + ", " + Num(v.y, "0.0") + ", " + Num(v.z, "0.0") + ")";
    }

    static string Num(float f, string format = "0.##")
    {
        return f.ToString(format, CultureInfo.InvariantCulture);
    }

    static bool TryFloat(string s, out float f)
    {
        // Parsing uses the invariant culture, so "0.5" works on any locale and "0,5" fails.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
    }
}
