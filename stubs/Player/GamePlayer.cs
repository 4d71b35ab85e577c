// Stand-in for the Unity player: boots the first scene (a GameObject with UiManager), fires the
// intro clip's event, and carries out the player's input given as commands. Program.cs reads them
// from standard input; tests call Start and Do in-process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GamePlayer
{
    public const float Step = 0.02f;

    // Boots the game with its save folder in dataDir, as the engine does with the first scene.
    public static GamePlayer Start(string dataDir)
    {
        EngineLoop.Reset();
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;
        new GameObject("UiManager").AddComponent<UiManager>();
        GameObject intro = new GameObject("Intro");
        GameObject clip = new GameObject("Animation");
        clip.transform.SetParent(intro.transform);
        clip.AddComponent<Animation>();
        EngineLoop.Frame(Step);
        clip.SendMessage("send");
        EngineLoop.Frame(Step);
        return new GamePlayer();
    }

    // Carries out one command line and returns what it prints.
    public string Do(string line)
    {
        // Words are split on spaces; a word in double quotes may hold spaces ("Scroll View").
        string[] w = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        if (w.Length == 0) return "";
        if (w[0] == "wait" || w[0] == "show" || w[0] == "look" || w[0] == "hold") return Try(w);
        // Other input is handled inside one frame, before Update, as Unity's EventSystem does.
        string said = "";
        EngineLoop.Frame(Step, () => said = Try(w));
        return said;
    }

    // A command that can't be carried out (no such object or control, missing or bad values) says why.
    string Try(string[] w)
    {
        try
        {
            return Command(w[0], w.Skip(1).ToArray());
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
        {
            return e is ArgumentException ? e.Message : "cannot " + string.Join(" ", w) + ": " + e.Message;
        }
    }

    string Command(string verb, string[] a)
    {
        switch (verb)
        {
            case "click":
                Find(a[0]).GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));
                return "";
            case "type":
                InputField field = Find(a[0]).GetComponent<InputField>();
                field.text = string.Join(" ", a.Skip(1));
                field.onEndEdit.Invoke(field.text);
                return "";
            case "slide":
                Find(a[0]).GetComponent<Slider>().value = Number(a[1]);
                return "";
            case "toggle":
                Toggle toggle = Find(a[0]).GetComponent<Toggle>();
                toggle.isOn = !toggle.isOn;
                return "";
            case "joy":
                Joystick stick = EngineLoop.AllObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Joystick>()).FirstOrDefault();
                if (stick == null) throw new ArgumentException("no joystick on screen");
                stick.Hold(new Vector2(Number(a[0]), Number(a[1])));
                return "";
            case "tap":
                GameObject target = Find(a[0]);
                foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData(EventSystem.current));
                target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                return "";
            case "drag":
                float unused;
                if (a.Length == 2 && !float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out unused)) return DragOnto(Find(a[0]), Find(a[1]));
                // The finger presses the object, moves over the ground to (X, Z) and lets go: world objects read it from
                // Input.mousePosition (OnMouseDown/Drag/Up), UI items from the pointer events.
                GameObject moved = Find(a[0]);
                bool onCanvas = moved.transform.root == UiManager._Instance.Canvas.transform;
                Vector3 from = onCanvas ? UiManager._Instance.player.transform.position : moved.transform.root.position;
                PointerEventData finger = new PointerEventData(EventSystem.current) { position = Camera.main.WorldToScreenPoint(from) };
                Input.SetMouse(finger.position, true);
                foreach (IPointerDownHandler h in moved.GetComponents<IPointerDownHandler>()) h.OnPointerDown(finger);
                moved.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                finger.position = Camera.main.WorldToScreenPoint(onCanvas ? new Vector3(Number(a[1]), from.y, Number(a[2])) : GroundPoint(from, Number(a[1]), Number(a[2])));
                Input.SetMouse(finger.position, true);
                moved.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
                Input.SetMouse(finger.position, false);
                foreach (IPointerUpHandler h in moved.GetComponents<IPointerUpHandler>()) h.OnPointerUp(finger);
                moved.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                return "";
            case "hold":
                GameObject held = Find(a[0]);
                foreach (IPointerDownHandler h in held.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData(EventSystem.current));
                EngineLoop.Run(Number(a[1]), Step);
                foreach (IPointerUpHandler h in held.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData(EventSystem.current));
                return "";
            case "event":
                Find(a[0]).SendMessage(a[1], SendMessageOptions.DontRequireReceiver);
                return "";
            case "wait":
                EngineLoop.Run(Number(a[0]), Step);
                return "";
            case "show":
                return Show();
            case "look":
                return Look();
            default:
                throw new ArgumentException("unknown command: " + verb);
        }
    }

    // A UI item dragged onto another UI object: the pointer events of Unity's EventSystem, in their order.
    static string DragOnto(GameObject dragged, GameObject onto)
    {
        PointerEventData finger = new PointerEventData(EventSystem.current) { pointerDrag = dragged, pointerCurrentRaycast = new RaycastResult { gameObject = onto } };
        foreach (IBeginDragHandler h in dragged.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(finger);
        foreach (IDragHandler h in dragged.GetComponents<IDragHandler>()) h.OnDrag(finger);
        foreach (IDropHandler h in onto.GetComponents<IDropHandler>()) h.OnDrop(finger);
        foreach (IEndDragHandler h in dragged.GetComponents<IEndDragHandler>()) h.OnEndDrag(finger);
        return "";
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // Where the finger points to move a world object from `from` to (x, z): in the middle of that grid cell (the game moves
    // whole cells), at the object's depth from the camera (the game reads the pointer with ScreenToWorldPoint at that depth).
    static Vector3 GroundPoint(Vector3 from, float x, float z)
    {
        Transform eye = Camera.main.transform;
        Vector3 p = new Vector3(x + 0.5f * Math.Sign(x - from.x), from.y, z + 0.5f * Math.Sign(z - from.z));
        if (Math.Abs(eye.forward.y) > 1e-6f) p.y += Vector3.Dot(from - p, eye.forward) / eye.forward.y;
        return p;
    }

    // Siblings of one name are told apart as NAME#1, NAME#2, ... in sibling order.
    public static string PathOf(Transform t)
    {
        return t.parent == null ? NameOf(t) : PathOf(t.parent) + "/" + NameOf(t);
    }

    static string NameOf(Transform t)
    {
        int same = 0, index = 0;
        foreach (Transform sibling in t.parent != null ? t.parent.Cast<Transform>() : EngineLoop.Roots.Select(o => o.transform))
        {
            if (sibling.name != t.name) continue;
            same++;
            if (sibling == t) index = same;
        }
        return same > 1 ? t.name + "#" + index : t.name;
    }

    // An active object by its hierarchy path or its shortest unique tail.
    public GameObject Find(string path)
    {
        List<GameObject> hits = EngineLoop.AllObjects.Where(o => o.activeInHierarchy)
            .Where(o => PathOf(o.transform) == path || PathOf(o.transform).EndsWith("/" + path)).ToList();
        if (hits.Count == 1) return hits[0];
        if (hits.Count == 0) throw new ArgumentException("no active object at " + path);
        GameObject exact = hits.FirstOrDefault(o => PathOf(o.transform) == path);
        if (exact != null) return exact;
        throw new ArgumentException("more than one object at " + path + ": " + string.Join(", ", hits.Select(o => PathOf(o.transform))));
    }

    // Each active UI object under the canvas, with its Text.
    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        GameObject canvas = UiManager._Instance.Canvas;
        foreach (Transform panel in canvas.transform)
        {
            if (panel.gameObject.activeInHierarchy) ShowTree(panel, NameOf(panel), sb);
        }
        return sb.ToString();
    }

    static void ShowTree(Transform t, string path, StringBuilder sb)
    {
        // GetComponents, not GetComponent: on a placeholder GetComponent would add what is missing.
        Component[] parts = t.GetComponents<Component>();
        string kind = parts.Any(c => c is Button) ? " [button]" : parts.Any(c => c is InputField) ? " [input]"
            : parts.Any(c => c is Slider) ? " [slider]" : parts.Any(c => c is Toggle) ? " [toggle]" : "";
        Text text = parts.OfType<Text>().FirstOrDefault();
        sb.Append(path).Append(kind);
        if (text != null) sb.Append(": ").Append(text.text);
        sb.Append('\n');
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf) ShowTree(child, path + "/" + NameOf(child), sb);
        }
    }

    // The world objects near the player: name, tag, position.
    public string Look()
    {
        GameObject player = UiManager._Instance.player;
        if (player == null) return "no player in this scene";
        StringBuilder sb = new StringBuilder();
        sb.Append("player at ").Append(player.transform.position).Append('\n');
        foreach (GameObject o in EngineLoop.Roots)
        {
            if (o == player || !o.activeInHierarchy || o == UiManager._Instance.Canvas) continue;
            float d = Vector3.Distance(o.transform.position, player.transform.position);
            if (d <= 20) sb.Append(o.name).Append(" [").Append(o.tag).Append("] at ").Append(o.transform.position).Append(" distance ").Append(d.ToString("0.0", CultureInfo.InvariantCulture)).Append('\n');
        }
        return sb.ToString();
    }
}
