// The start: does the host's part — builds the first scene, then reads commands (DESIGN.md) and runs frames of 1/60 s.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game headless from a script of text commands: Main starts the first scene, then passes
/// each input line to Execute, which parses it and dispatches it through Run. Input commands act
/// and then advance one frame, while printing commands leave time where it is. Any error in a
/// command is printed, and reading goes on with the next line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame the host runs advances game time by this step; the wait command also uses it to
    /// turn seconds into a frame count.
    /// </summary>
    private const float FrameStep = 1f / 60f;

    public static int Main(string[] args)
    {
        // Commands come from the file named by the first argument, or from standard input
        // otherwise. Reading stops at end of input, and Main returns 0 even when commands failed.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Start();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Execute(line);
        }
        return 0;
    }

    public static void Start()
    {
        // The scene is built at the end of the first frame; its Start methods run in the second.
        SceneManager.LoadScene("00 MainMenu");
        Engine.Frame(FrameStep);
        Engine.Frame(FrameStep);
    }

    public static void Execute(string line)
    {
        // Splitting drops empty entries, so repeated spaces make no empty words. Blank lines and
        // lines starting with # are skipped before anything runs.
        string[] parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#")) return;
        try
        {
            Run(parts);
        }
        catch (Exception e)
        {
            // Methods run through reflection throw their errors wrapped in
            // TargetInvocationException, so the inner exception is printed to show the method's
            // own error. A missing or unparsable argument also lands here, and the line is
            // skipped.
            Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            Console.WriteLine("Error: " + inner);
        }
    }

    private static void Run(string[] parts)
    {
        switch (parts[0])
        {
            case "frames":
                Engine.Frames(int.Parse(parts[1]));
                break;
            case "wait":
                // Seconds become the nearest whole frame count: "wait 0.5" gives 0.5 / (1/60) = 30
                // frames, and "wait 0.01" gives 0.6, which rounds to 1.
                Engine.Frames((int)Math.Round(float.Parse(parts[1], CultureInfo.InvariantCulture) / FrameStep));
                break;
            // Each input command runs one frame after acting, so the scene can react before the
            // next command. The show, prefs and scene commands only print and do not advance time.
            case "call":
                Call(parts);
                Engine.Frame(FrameStep);
                break;
            case "click":
                Click(string.Join(" ", parts.Skip(1)));
                Engine.Frame(FrameStep);
                break;
            case "touch":
                Input.HostTouch(ScreenPoint(parts));
                Engine.Frame(FrameStep);
                break;
            case "drag":
                Input.HostDrag(ScreenPoint(parts));
                Engine.Frame(FrameStep);
                break;
            case "back":
                Input.HostKeyDown(KeyCode.Escape);
                Engine.Frame(FrameStep);
                break;
            case "release":
                Input.HostRelease();
                Engine.Frame(FrameStep);
                break;
            case "pause":
            case "resume":
                Engine.Pause(parts[0] == "pause");
                Engine.Frame(FrameStep);
                break;
            case "show":
                Show();
                break;
            case "prefs":
                // Prints the saved prefs file as it stands, or {} when nothing has been saved yet.
                Console.WriteLine(File.Exists(PlayerPrefs.FilePath) ? File.ReadAllText(PlayerPrefs.FilePath) : "{}");
                break;
            case "scene":
                Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
                foreach (GameObject go in Engine.AllLive().Where(g => g.transform.parent == null))
                {
                    Console.WriteLine("  " + go.name + (go.activeSelf ? "" : " (inactive)"));
                }
                break;
            default:
                Console.WriteLine("Unknown command: " + parts[0]);
                break;
        }
    }

    private static Vector3 ScreenPoint(string[] parts)
    {
        // Coordinates are parsed with the invariant culture, so the decimal separator is always a
        // dot.
        return new Vector3(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture), 0f);
    }

    private static void Call(string[] parts)
    {
        // The argument has the form Type.Method and is split at its last dot. With no dot, dot is
        // -1 and Substring throws, which Execute reports.
        int dot = parts[1].LastIndexOf('.');
        string typeName = parts[1].Substring(0, dot);
        string methodName = parts[1].Substring(dot + 1);
        // Matches only the component's exact short type name, so a base class name finds nothing.
        // The first match among active objects, in Engine.AllLive order, is used.
        MonoBehaviour target = Engine.AllLive()
            .Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == typeName);
        if (target == null)
        {
            Console.WriteLine("No live " + typeName);
            return;
        }
        string[] args = parts.Skip(2).ToArray();
        // The method is chosen by name and parameter count only, and inherited public methods
        // count too. If overloads share that count, the first one returned is used.
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            Console.WriteLine("No method " + parts[1] + " with " + args.Length + " arguments");
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            // Enum arguments are parsed by member name. Others go through Convert.ChangeType with
            // the invariant culture, so "1.5" becomes a float 1.5.
            values[i] = type.IsEnum ? Enum.Parse(type, args[i]) : Convert.ChangeType(args[i], type, CultureInfo.InvariantCulture);
        }
        method.Invoke(target, values);
    }

    private static void Click(string name)
    {
        // The remaining words are joined into the name, so names with spaces work. The button must
        // be active, enabled and interactable. A button without an Image passes the last check,
        // because null is not equal to false. onClick is invoked directly, without pointer events.
        Button button = Engine.AllLive()
            .Where(g => g.activeInHierarchy && g.name == name)
            .Select(g => g.GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.enabled && b.IsInteractable() && b.GetComponent<Image>()?.raycastTarget != false);
        if (button == null)
        {
            Console.WriteLine("No active button " + name);
            return;
        }
        button.onClick.Invoke();
    }

    private static void Show()
    {
        foreach (GameObject go in Engine.AllLive().Where(g => g.activeInHierarchy))
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                // Only enabled UI Text and TextMeshPro components on active objects are printed.
                // Newlines become spaces so each text stays on one output line.
                string text = c is Text t && t.enabled ? t.text : c is TMPro.TMP_Text tmp && tmp.enabled ? tmp.text : null;
                if (!string.IsNullOrEmpty(text))
                {
                    Console.WriteLine(PathOf(go.transform) + ": " + text.Replace("\n", " "));
                }
            }
        }
    }

    private static string PathOf(Transform t)
    {
        // Builds the path from the root down, for example "Canvas/Panel/Title".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
