/*
 * Turns typed command lines into game actions. Execute strips a '#' comment, splits off the
 * command word and sends the rest to frame advances, clicks, holds, a scene dump, scene loads or
 * seeding. Click and Hold both find their object through Target, which rejects objects it cannot
 * find and any object under a disabled GraphicRaycaster. They report every refusal on the console
 * through Refuse. Show walks every root the engine reports and prints each active object, adding
 * only the properties that differ from their usual values. An exception from any command is
 * printed, and the session goes on.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// The player's side of the game: typed commands become frames, clicks and holds.
/// </summary>
public static class Host
{
    /// <summary>
    /// Runs one command line; false once the game should end.
    /// </summary>
    public static bool Execute(string line)
    {
        // Everything from the first '#' on is dropped, so "wait 1 # settle" runs as "wait 1". A
        // line that is only a comment leaves no words and returns true.
        int comment = line.IndexOf('#');
        // Splitting into at most two pieces keeps the argument whole, so object names with spaces
        // survive. The command word is matched case-sensitively in the switch below.
        string[] words = (comment >= 0 ? line.Substring(0, comment) : line).Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        // The argument is trimmed because spaces between the command and its argument can remain
        // at the start of the second piece.
        string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        try
        {
            switch (words[0])
            {
                case "wait":
                    // The invariant culture makes "0.5" parse the same under every system locale.
                    // A malformed or missing number throws, and the catch below reports it.
                    Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Click(argument);
                    break;
                case "press":
                    Hold(argument, true);
                    break;
                case "release":
                    Hold(argument, false);
                    break;
                case "show":
                    Show();
                    break;
                case "load":
                    // Unity completes a LoadScene in a following frame, which is why an engine
                    // step comes right after it.
                    SceneManager.LoadScene(argument);
                    Engine.Step();
                    break;
                case "seed":
                    // The same seed gives the same UnityEngine.Random sequence, so a session can
                    // be repeated.
                    Random.InitState(int.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command: " + words[0] + " (wait S, click NAME, press NAME, release NAME, show, load SCENE, seed N, quit)");
                    break;
            }
        }
        catch (Exception e)
        {
            // The engine logs a script's exception and goes on; so does the host.
            Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
        }
        // Even a successful command ends the session when the game itself asked to quit while that
        // command ran.
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Clicks the active object of that name: its Button, else its click handler. A button that is
    /// not interactable, or whose canvas takes no clicks, refuses.
    /// </summary>
    public static bool Click(string name)
    {
        GameObject target = Target(name);
        if (target == null)
            return false;
        Button button = target.GetComponent<Button>();
        IPointerClickHandler handler = target.GetComponent<IPointerClickHandler>();
        // A Button takes precedence over a bare click handler, and only a Button can refuse for
        // being non-interactable.
        if (button != null && !button.interactable)
            return Refuse(name + " is not interactable");
        if (button != null)
            button.onClick.Invoke();
        else if (handler != null)
            handler.OnPointerClick(new PointerEventData());
        else
            return Refuse(name + " cannot be clicked");
        return true;
    }

    public static bool Hold(string name, bool pressed)
    {
        GameObject target = Target(name);
        HoldButton button = target == null ? null : target.GetComponent<HoldButton>();
        // A found object without a HoldButton refuses. A missing object has already been refused
        // inside Target, so it only returns false.
        if (target != null && button == null)
            return Refuse(name + " is not a hold button");
        if (button == null)
            return false;
        (pressed ? button.onPress : button.onRelease)();
        return true;
    }

    private static GameObject Target(string name)
    {
        // GameObject.Find only sees active objects, so anything inactive in the hierarchy counts
        // as missing.
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Refuse("no active object named " + name);
            return null;
        }
        // The walk goes from the object itself up to the root. A disabled GraphicRaycaster on any
        // of them blocks both clicks and holds.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            GraphicRaycaster raycaster = t.GetComponent<GraphicRaycaster>();
            if (raycaster != null && !raycaster.enabled)
            {
                Refuse("the canvas of " + name + " takes no clicks now");
                return null;
            }
        }
        return target;
    }

    private static bool Refuse(string why)
    {
        Console.WriteLine("refused: " + why);
        return false;
    }

    /// <summary>
    /// Prints every active object of the loaded scenes with its position and what it shows.
    /// </summary>
    public static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + " at " + Number(Time.timeSinceLevelLoad) + " s");
        foreach (GameObject root in Engine.Roots())
            Show(root.transform, "  ");
    }

    /// <summary>
    /// Formats with two decimals and a dot separator, so the printed output reads the same under
    /// every locale.
    /// </summary>
    private static string Number(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);

    private static void Show(Transform transform, string indent)
    {
        // Returning here skips the whole subtree, because the children of an inactive object are
        // inactive as well.
        if (!transform.gameObject.activeInHierarchy)
            return;
        string line = indent + transform.name + " " + transform.position;
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        SpriteRenderer sprite = transform.GetComponent<SpriteRenderer>();
        Button button = transform.GetComponent<Button>();
        if (text != null)
            line += " \"" + text.text + "\"";
        // Fill and alpha are printed only when below 1, so objects in their full state stay short.
        if (image != null && image.fillAmount < 1f)
            line += " fill " + Number(image.fillAmount);
        // The colour comes from the first of Image, Text or SpriteRenderer present on the object.
        Color? color = image != null ? image.color : text != null ? text.color : sprite != null ? sprite.color : (Color?)null;
        if (color != null && color.Value.a < 1f)
            line += " alpha " + Number(color.Value.a);
        if (button != null && !button.interactable)
            line += " (not interactable)";
        // Equals compares exactly, so even a tiny leftover rotation or scale is printed.
        if (!transform.eulerAngles.Equals(Vector3.zero))
            line += " turned " + transform.eulerAngles;
        if (!transform.localScale.Equals(new Vector3(1, 1, 1)))
            line += " scale " + transform.localScale;
        if (color != null && (color.Value.r < 1f || color.Value.g < 1f || color.Value.b < 1f))
            line += " rgb " + Number(color.Value.r) + " " + Number(color.Value.g) + " " + Number(color.Value.b);
        Sprite picture = image != null ? image.sprite : sprite != null ? sprite.sprite : null;
        // A sprite named after its object, ignoring a "(Clone)" suffix, is not printed. For
        // example, an object "Bullet(Clone)" showing sprite "Bullet" prints nothing extra.
        if (picture != null && picture.name != transform.name.Replace("(Clone)", string.Empty))
            line += " sprite " + picture.name;
        AudioSource audio = transform.GetComponent<AudioSource>();
        if (audio != null)
            line += " volume " + Number(audio.volume) + (audio.mute ? " muted" : string.Empty);
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
            Show(transform.GetChild(i), indent + "  ");
    }
}
