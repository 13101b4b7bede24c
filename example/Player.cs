using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the game as a person would, one command a line (see README.md), on the engine stand-in's
/// player loop. The tests call the same methods.
/// </summary>
public static class Player
{
    /// <summary>
    /// Destroys every object, resets time, input and the seed, loads the scene and runs its first
    /// frame.
    /// </summary>
    public static void Restart()
    {
        Host.Reset();
        Host.Load(Scene.Build);
        Host.Frame();
    }

    public static bool quit
    {
        get { return Host.quit; }
    }

    /// <summary>
    /// Runs one command line; false once the game has quit.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return !quit;
        }
        Console.WriteLine("> " + string.Join(" ", words));
        // NAME may hold spaces ("Main Camera"); a last word that is a number is N.
        int n = 1;
        bool numbered = words.Length > 2 && int.TryParse(words[^1], out n);
        n = numbered ? n : 1;
        string name = string.Join(" ", words[1..(numbered ? words.Length - 1 : words.Length)]);
        switch (words[0])
        {
            case "wait": Wait(Number(words[1])); break;
            case "click": Click(Number(words[1]), Number(words[2]), 0); break;
            case "rclick": Click(Number(words[1]), Number(words[2]), 1); break;
            case "move": Move(Number(words[1]), Number(words[2])); break;
            case "key": Key(Enum.Parse<KeyCode>(words[1]), Number(words[2])); break;
            case "press": Press(name, n); break;
            case "hover": Hover(name, n, true); break;
            case "leave": Hover(name, n, false); break;
            case "show": Console.Write(Show()); break;
            case "inspect": Console.Write(Inspect(name, n)); break;
            case "gizmos": Host.DrawGizmos(name.Length == 0 ? null : Find(name, 1)).ForEach(Console.WriteLine); break;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
        return !quit;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds / Time.deltaTime) && !quit; i++)
        {
            Host.Frame();
        }
    }

    /// <summary>
    /// Pointer to screen pixel x, y over the world, the button down for one frame.
    /// </summary>
    public static void Click(float x, float y, int button)
    {
        Host.mousePosition = new Vector3(x, y, 0);
        Host.mouseDown[button] = true;
        Host.Frame();
        Host.mouseDown[button] = false;
    }

    public static void Move(float x, float y)
    {
        Host.mousePosition = new Vector3(x, y, 0);
        Host.Frame();
    }

    public static void Key(KeyCode key, float seconds)
    {
        Host.keys.Add(key);
        Wait(seconds);
        Host.keys.Remove(key);
    }

    /// <summary>
    /// One frame with the pointer over the UI; the Nth active object named name gets its Button
    /// clicked after the frame's Updates.
    /// </summary>
    public static void Press(string name, int n = 1)
    {
        Button button = Find(name, n)?.GetComponent<Button>();
        Host.pointerOverUI = true;
        Host.Frame(() =>
        {
            if (button != null && button.interactable)
            {
                button.onClick.Invoke();
            }
        });
        Host.pointerOverUI = false;
    }

    /// <summary>
    /// The pointer enters (or leaves) the Nth active object named name, then one frame.
    /// </summary>
    public static void Hover(string name, int n, bool enter)
    {
        GameObject target = Find(name, n);
        PointerEventData data = new PointerEventData(EventSystem.current);
        foreach (Component component in target == null ? new Component[0] : target.components.ToArray())
        {
            if (enter && component is IPointerEnterHandler enterHandler)
            {
                enterHandler.OnPointerEnter(data);
            }
            else if (!enter && component is IPointerExitHandler exitHandler)
            {
                exitHandler.OnPointerExit(data);
            }
        }
        Host.pointerOverUI = enter;
        Host.Frame();
        Host.pointerOverUI = false;
    }

    static GameObject Find(string name, int n)
    {
        GameObject found = Host.objects.Where(g => g.name == name && g.activeInHierarchy).Skip(n - 1).FirstOrDefault();
        if (found == null)
        {
            Console.WriteLine("no active object " + name);
        }
        return found;
    }

    /// <summary>
    /// Every active object, indented under its parent, with what a player would see of it.
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject root in Host.objects.Where(g => g.transform.parent == null).ToList())
        {
            Show(root, "", text);
        }
        return text.ToString();
    }

    static void Show(GameObject gameObject, string indent, StringBuilder text)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        Vector3 position = gameObject.transform.position;
        Vector3 screen = Camera.main == null ? position : Camera.main.WorldToScreenPoint(position);
        text.Append(indent + gameObject.name + (gameObject.tag == "Untagged" ? "" : " [" + gameObject.tag + "]") + " at " + position
            + string.Format(CultureInfo.InvariantCulture, " screen ({0:F0}, {1:F0})", screen.x, screen.y));
        foreach (Component component in gameObject.components)
        {
            string seen = component switch
            {
                Text label => "text \"" + label.text.Replace("\n", "\\n") + "\"",
                SpriteRenderer sprite => "sprite " + Name(sprite.sprite) + string.Format(" colour ({0:F0}, {1:F0}, {2:F0})", sprite.color.r * 255, sprite.color.g * 255, sprite.color.b * 255) + (sprite.enabled ? "" : " hidden"),
                Image image => "image " + Name(image.sprite) + (image.enabled ? "" : " hidden"),
                LineRenderer line => "line " + (line.enabled ? "shown" : "hidden") + ", " + line.positionCount + " points" + (line.positionCount > 0 ? " from " + line.points[0] : ""),
                Animator animator => "animator " + animator.state,
                Button button => button.interactable ? null : "button not interactable",
                MonoBehaviour behaviour => behaviour.enabled ? null : component.GetType().Name + " disabled",
                _ => null
            };
            if (seen != null)
            {
                text.Append("; " + seen);
            }
        }
        text.AppendLine();
        foreach (Transform child in gameObject.transform.children)
        {
            Show(child.gameObject, indent + "  ", text);
        }
    }

    static string Name(UnityEngine.Object o)
    {
        return o == null ? "none" : o.name;
    }

    /// <summary>
    /// The public and [SerializeField] fields of each component on the Nth active object named
    /// name, as Unity's inspector shows them.
    /// </summary>
    public static string Inspect(string name, int n = 1)
    {
        StringBuilder text = new StringBuilder();
        GameObject target = Find(name, n);
        foreach (Component component in target == null ? new Component[0] : target.components.ToArray())
        {
            text.AppendLine(component.GetType().Name);
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                {
                    text.AppendLine("  " + field.Name + " = " + Format(field.GetValue(component)));
                }
            }
        }
        return text.ToString();
    }

    static string Format(object value)
    {
        switch (value)
        {
            case null:
                return "None";
            case UnityEngine.Object o:
                return Name(o);
            case string s:
                return "\"" + s + "\"";
            case IDictionary dictionary:
                return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => Format(k) + ": " + Format(dictionary[k]))) + "}";
            case IEnumerable list:
                return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
            case IConvertible primitive:
                return Convert.ToString(primitive, CultureInfo.InvariantCulture);
            default:
                FieldInfo[] fields = value.GetType().GetFields();
                return value.GetType().IsDefined(typeof(SerializableAttribute), false)
                    ? "{" + string.Join(", ", fields.Select(f => f.Name + ": " + Format(f.GetValue(value)))) + "}"
                    : value.ToString();
        }
    }
}
