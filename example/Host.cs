/*
 * Drives the loaded scene from typed text commands. Run splits a line into words and dispatches on
 * the first one: input-action presses, joystick pointer events, SendMessage calls, trigger
 * contacts or direct UIManage calls. Most commands then advance one Engine.Frame so scripts react.
 * Find resolves slash-separated paths to objects, and Show prints the active tree with the state
 * each component exposes. pointerDown is the only state kept between commands.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.Playables;
using UnityEngine.UI;
using Cinemachine;
using TMPro;

/// <summary>
/// Does Unity's part for the loaded scene: turns typed commands into key presses, pointer drags,
/// button clicks and trigger contacts, runs frames and prints the screen.
/// </summary>
public class Host
{
    readonly TextWriter output;
    /// <summary>
    /// True from the first drag until a release, so the first drag sends OnPointerDown and later
    /// drags send OnDrag.
    /// </summary>
    bool pointerDown;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    public void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing and run no frame.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        // Empty entries are dropped, so "get   Apple" gives rest "Apple" and multi-word names are
        // joined with single spaces.
        var rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "frames":
                    // "frames 3" runs three frames and returns without the extra frame. Zero or a
                    // negative count runs none, and a missing count falls to the bad arguments
                    // branch.
                    for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
                    return;
                case "show":
                    foreach (var root in Engine.Roots) Show(root, root.name);
                    return;
                case "key":
                    // The warning is printed, but the release and the frame after it still happen.
                    if (!InputAction.Press("<Keyboard>/" + rest, 1f)) output.WriteLine("no action is bound to key " + rest);
                    InputAction.Release("<Keyboard>/" + rest);
                    break;
                case "move":
                    var move = new Vector2(Number(words[1]), Number(words[2]));
                    // "move 1 0" holds the move action at (1,0) across frames until a "move 0 0"
                    // releases it.
                    if (move.magnitude > 0) InputAction.Press("<Keyboard>/wasd", move);
                    else InputAction.Release("<Keyboard>/wasd");
                    break;
                case "drag":
                case "release":
                    Pointer(words[0] == "drag", words);
                    break;
                case "click":
                    // The optional fourth word is passed to the method as a string, for example
                    // "click Canvas/Bag/Grid/0 ItemOnClicked".
                    var target = Find(words[1]);
                    if (target == null) output.WriteLine("no object at " + words[1]);
                    else if (words.Length > 3) target.SendMessage(words[2], words[3]);
                    else target.SendMessage(words[2]);
                    break;
                case "touch":
                case "leave":
                    // Both objects must resolve. Contact then also checks that both are active and
                    // have a Collider2D.
                    GameObject a = Find(words[1]), b = Find(words[2]);
                    if (a == null || b == null) output.WriteLine("no object at " + (a == null ? words[1] : words[2]));
                    else if (!Engine.Contact(a, b, words[0] == "touch")) output.WriteLine("both must be active and have a Collider2D");
                    break;
                case "get":
                    var ui = UIManage.instanceUI;
                    // Searches the five bags in this order and takes the first item whose name
                    // matches exactly, so "get Apple" finds the Apple in Bag.
                    var item = new[] { ui.Bag, ui.cookBag, ui.WeapomBag, ui.ImportantBag, ui.cookBook }
                        .SelectMany(bag => bag.itemList).FirstOrDefault(x => x.itemName == rest);
                    if (item == null) output.WriteLine("no item " + rest);
                    else UIManage.ShowGet(item);
                    break;
                case "area":
                    UIManage.ShowAreaName(rest);
                    break;
                default:
                    output.WriteLine("unknown command: " + line.Trim());
                    return;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            // Only missing words and unparsable numbers count as bad arguments, and no frame runs.
            // Exceptions inside script methods reached through Engine.Call are logged there and do
            // not reach this handler.
            output.WriteLine("bad arguments: " + line.Trim());
            return;
        }
        catch (Exception e)
        {
            // What a script raised, as Unity's console shows it; play goes on.
            Debug.LogException(e, line.Trim());
        }
        // A press lands in a frame of its own.
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture makes "1.5" parse the same whatever the system locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Pointer down, drag and up on the on-screen joystick.</summary>
    void Pointer(bool drag, string[] words)
    {
        var joystick = GameManager.instanceGM.variableJoystick;
        var ped = new PointerEventData();
        if (!drag)
        {
            // A release needs no coordinates; the event carries a default position.
            joystick.OnPointerUp(ped);
            pointerDown = false;
            return;
        }
        ped.position = new Vector2(Number(words[1]), Number(words[2]));
        if (pointerDown) joystick.OnDrag(ped);
        else joystick.OnPointerDown(ped);
        pointerDown = true;
    }

    /// <summary>Names from the root joined by '/'; a number picks a child by index.</summary>
    public static GameObject Find(string path)
    {
        // Only parentless objects are candidates for the first part. A part made only of digits is
        // always read as a child index, so "EnemyArea/0" gives Enemy1.
        var found = Engine.Roots;
        GameObject g = null;
        foreach (var part in path.Split('/'))
        {
            g = int.TryParse(part, out int index) ? found.ElementAtOrDefault(index) : found.FirstOrDefault(x => x.name == part);
            if (g == null) return null;
            // The next part is matched against the children of the object just found.
            found = Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject).ToList();
        }
        return g;
    }

    /// <summary>Each active object by path, with what a screen would show of it.</summary>
    void Show(GameObject g, string path)
    {
        // An inactive object and its whole subtree are left out, even if a child is itself active.
        if (!g.activeSelf) return;
        var s = new StringBuilder(path);
        var t = g.transform;
        // Each field is printed only when it differs from its default, which keeps lines short.
        if (t.position.magnitude > 0) s.Append(" pos=" + t.position);
        if (t.rotation.eulerAngles.z != 0) s.Append(" rot=" + t.rotation.eulerAngles.z.ToString("F0", CultureInfo.InvariantCulture));
        if (t is RectTransform rt && rt.anchoredPosition.magnitude > 0) s.Append(" anchored=" + rt.anchoredPosition);
        if (g.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text) s.Append($" text=\"{text.text}\"");
        if (g.GetComponent<Image>()?.sprite is Sprite sprite) s.Append(" sprite=" + sprite.name);
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sr) s.Append($" sprite={sr.sprite?.name} alpha={Math.Min(sr.color.a, 1)}");
        if (g.GetComponent<Rigidbody2D>() is Rigidbody2D rb) s.Append(" velocity=" + rb.velocity);
        if (g.GetComponent<Animator>() is Animator animator) s.Append(" animator=" + string.Join(",", animator.parameters.Select(p => $"{p.Key}:{p.Value}")));
        if (g.GetComponent<Button>() is Button button) s.Append(button.enabled ? " enabled" : " disabled");
        if (g.GetComponent<AudioSource>()?.lastClip is AudioClip clip) s.Append(" played=" + clip.name);
        if (g.GetComponent<CinemachineVirtualCamera>()?.Follow is Transform follow) s.Append(" follow=" + follow.name);
        if (g.GetComponent<PlayableDirector>() is PlayableDirector director && director.played) s.Append(" played");
        if (g.GetComponent<GameManager>() is GameManager gm) s.Append(" canControl=" + gm.canControl);
        output.WriteLine(s);
        for (int i = 0; i < t.childCount; i++)
        {
            var child = t.GetChild(i).gameObject;
            // When siblings share a name, such as instantiated "Slot(Clone)" entries in a grid,
            // the index is printed instead. This keeps every printed path usable with Find, for
            // example Canvas/Bag/Grid/0.
            bool shared = Enumerable.Range(0, t.childCount).Count(j => t.GetChild(j).name == child.name) > 1;
            Show(child, path + "/" + (shared ? i.ToString() : child.name));
        }
    }
}
