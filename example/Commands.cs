using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Typed input handed to the game as Unity's event system and input would, one command a line,
/// each followed by one frame; and what the screen shows.
/// </summary>
public static class Commands
{
    public const string HELP = "commands: click NAME | drag NAME ONTO | slider NAME VALUE | dropdown NAME VALUE | "
        + "touch X Y began|moved|stationary|ended | wait SECONDS | show NAME | tree | call NAME Component.Method [ARGS]";

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }

        // As Unity's event system, an exception in the game is logged and the frame goes on.
        try
        {
            Execute(words);
        }
        catch (Exception e)
        {
            e = e is TargetInvocationException ? e.InnerException : e;
            EngineHost.Print(e.GetType().Name + ": " + e.Message);
        }
        EngineHost.Frame(Game.FRAMETIME);
    }

    private static void Execute(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Find(words[1]).GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));
                break;
            case "drag":
                Drag(Find(words[1]), Find(words[2]));
                break;
            case "slider":
                Find(words[1]).GetComponent<Slider>().value = Number(words[2]);
                break;
            case "dropdown":
                Find(words[1]).GetComponent<Dropdown>().value = (int)Number(words[2]);
                break;
            case "touch":
                EngineHost.SetTouches(new Touch
                {
                    position = new Vector2(Number(words[1]), Number(words[2])),
                    phase = Enum.Parse<TouchPhase>(words[3], true)
                });
                break;
            case "wait":
                for (float waited = Game.FRAMETIME; waited < Number(words[1]); waited += Game.FRAMETIME)
                {
                    EngineHost.Frame(Game.FRAMETIME);
                }
                break;
            case "show":
                EngineHost.Print(Show(Find(words[1]), ""));
                break;
            case "tree":
                foreach (GameObject root in EngineHost.SceneRoots)
                {
                    EngineHost.Print(Tree(root.transform, "").TrimEnd());
                }
                break;
            case "call":
                Call(Find(words[1]), words[2], words.Skip(3).ToArray());
                break;
            default:
                EngineHost.Print(HELP);
                break;
        }
    }

    /// <summary>
    /// The first object of that name, active ones first.
    /// </summary>
    public static GameObject Find(string name)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in EngineHost.SceneRoots)
        {
            Collect(root.transform, name, found);
        }
        GameObject match = found.FirstOrDefault(go => go.activeInHierarchy) ?? found.FirstOrDefault();
        if (match == null)
        {
            throw new ArgumentException("no object named " + name);
        }
        return match;
    }

    private static void Collect(Transform transform, string name, List<GameObject> found)
    {
        if (transform.gameObject.name == name)
        {
            found.Add(transform.gameObject);
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Collect(transform.GetChild(i), name, found);
        }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// As Unity's event system: begin drag, drag and end drag go to the dragged object's handler, the
    /// drop to the first handler from the target up its parents.
    /// </summary>
    private static void Drag(GameObject dragged, GameObject target)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.pointerDrag = dragged;
        eventData.position = target.transform.position;
        Handler<IBeginDragHandler>(dragged)?.OnBeginDrag(eventData);
        Handler<IDragHandler>(dragged)?.OnDrag(eventData);
        Handler<IDropHandler>(target)?.OnDrop(eventData);
        Handler<IEndDragHandler>(dragged)?.OnEndDrag(eventData);
    }

    private static T Handler<T>(GameObject go) where T : class
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T handler = t.GetComponents<Component>().OfType<T>().FirstOrDefault();
            if (handler != null)
            {
                return handler;
            }
        }
        return null;
    }

    /// <summary>
    /// A public call that another script would make: numbers, x,y,z vectors, true/false, or the
    /// name of an item.
    /// </summary>
    private static void Call(GameObject go, string target, string[] args)
    {
        string[] parts = target.Split('.');
        Component component = go.GetComponents<Component>().First(c => IsNamed(c.GetType(), parts[0]));
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .First(m => m.Name == parts[1] && m.GetParameters().Length == args.Length);
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            values[i] = Argument(args[i], parameters[i].ParameterType);
        }
        object result = method.Invoke(component, values);
        if (method.ReturnType != typeof(void))
        {
            EngineHost.Print(target + " = " + result);
        }
    }

    private static bool IsNamed(Type type, string name)
    {
        return type != null && (type.Name == name || IsNamed(type.BaseType, name));
    }

    private static object Argument(string word, Type type)
    {
        if (type == typeof(Vector3))
        {
            float[] xyz = word.Split(',').Select(Number).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            return Game.Data.allItems.items.First(item => item.name == word);
        }
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    private static string Tree(Transform transform, string indent)
    {
        StringBuilder text = new StringBuilder(indent + transform.gameObject.name + (transform.gameObject.activeSelf ? "" : " [inactive]") + "\n");
        for (int i = 0; i < transform.childCount; i++)
        {
            text.Append(Tree(transform.GetChild(i), indent + "  "));
        }
        return text.ToString();
    }

    /// <summary>
    /// An object's subtree: active state, texts, images, canvases, animator parameters, positions.
    /// </summary>
    public static string Show(GameObject go, string indent)
    {
        StringBuilder text = new StringBuilder(indent + go.name + (go.activeSelf ? "" : " [inactive]") + " at " + Vector(go.transform.position));
        if (Camera.main != null)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(go.transform.position);
            text.Append(" screen (" + Round(screen.x) + ", " + Round(screen.y) + ")");
        }
        foreach (Component component in go.GetComponents<Component>())
        {
            string details = Details(component);
            if (details != null)
            {
                text.Append("\n" + indent + "  " + details);
            }
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            text.Append("\n" + Show(go.transform.GetChild(i).gameObject, indent + "  "));
        }
        return text.ToString();
    }

    private static string Details(Component component)
    {
        switch (component)
        {
            case Text t:
                return "Text \"" + t.text + "\" " + Colour(t.color);
            case Image i:
                return "Image " + (i.sprite != null ? i.sprite.name : "none") + " " + Colour(i.color) + (i.enabled ? "" : " hidden") + (i.fillAmount < 1 ? " fill " + Round(i.fillAmount * 100) + "%" : "");
            case Canvas c:
                return "Canvas " + (c.enabled ? "shown" : "hidden");
            case Button b:
                return b.interactable ? null : "Button not interactable";
            case Animator a:
                return "Animator " + string.Join(", ", a.parameters.Select(p => p.Key + "=" + p.Value));
            case Slider s:
                return "Slider " + s.value;
            case Dropdown d:
                return "Dropdown " + d.value;
            case LineRenderer l:
                return "Line " + (l.enabled ? "shown" : "hidden") + " " + Vector(l.GetPosition(0)) + " to " + Vector(l.GetPosition(1));
            case UnityEngine.AI.NavMeshAgent n:
                return "Agent speed " + Round(n.speed) + (n.hasPath && !n.isStopped ? " going to " + Vector(n.destination) : "");
            case EnemyHealth e:
                return "Health " + e.currentHealth;
            case CharacterStats s:
                return "Health " + s.currentHealth + "/" + s.maxHealth.GetValue() + ", power " + s.power.GetValue() + ", armor " + s.armor.GetValue();
            case Player p:
                return "Level " + p.GetPlayerLevel() + ", skill points " + p.GetLeftSkillPoints();
            default:
                return null;
        }
    }

    private static string Round(float value)
    {
        return Math.Round(value, 1).ToString(CultureInfo.InvariantCulture);
    }

    private static string Vector(Vector3 v)
    {
        return "(" + Round(v.x) + ", " + Round(v.y) + ", " + Round(v.z) + ")";
    }

    private static string Colour(Color c)
    {
        return "rgba(" + Round(c.r) + ", " + Round(c.g) + ", " + Round(c.b) + ", " + Round(c.a) + ")";
    }
}
