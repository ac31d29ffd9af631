// The start: a console program that plays the host's part (what Unity does). It hands the resource
// table to the engine stand-in, builds the game scene for the chosen stage, character and control,
// then reads commands from standard input (see README.md) and prints what a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using RunForMoney;
using SyreVik.CrossPromotion;
using UnityEngine;

/// <summary>
/// Runs the game from a console: Main reads the stage, character and control from its arguments,
/// starts the local ad server, loads the game scene through the engine driver, then feeds each line
/// of standard input to Run until "quit" or end of input. Run turns each command into driver calls,
/// such as advancing time, sending OnClick or OnPress to a named object or moving the finger, and
/// most commands then run one frame. The "call" command goes through Call, which finds the longest
/// leading type name in a dotted chain and resolves the remaining segments by reflection. Member
/// picks the overloads, Convert parses argument text into parameter values, and Split cuts text
/// outside nesting.
/// </summary>
public static class Program
{
    /// <summary>
    /// Only these panel names are checked for the "panels" line of PrintState; any other open panel
    /// is not reported.
    /// </summary>
    private static readonly string[] sPanelNames =
    {
        "PanelInGameInfo", "PanelInGameInfoCenter", "PanelInGameInfoBottom", "PanelInGameInfoTopRight",
        "PanelMazeControlOld", "PanelMazeControlNew", "PanelCutScene", "PausePanel", "TutorialPage", "TvPage"
    };

    /// <summary>
    /// Shared by StartAdServer, which starts it, and the "adserver" command, which reads its
    /// reports or stops it.
    /// </summary>
    public static readonly AdServerStub AdServer = new AdServerStub();

    public static int Main(string[] args)
    {
        // A first argument that is not a number throws here, outside the command loop's try, so
        // the program ends. Any second argument other than "female", or none, means male; only
        // "stick" as the third argument picks stick control.
        int stage = args.Length > 0 ? int.Parse(args[0]) : 1;
        bool isMale = args.Length < 2 || args[1] != "female";
        StageInfo.ControlSetting control = args.Length > 2 && args[2] == "stick" ? StageInfo.ControlSetting.STICK : StageInfo.ControlSetting.BUTTON;

        StartAdServer(AppContext.BaseDirectory);
        Load(stage, isMale, control);
        Console.WriteLine("Stage " + stage + ", " + (isMale ? "male" : "female") + ", " + control + " control. Type 'help' for commands.");

        string line;
        // ReadLine returns null at the end of input, so a piped script ends the loop without
        // needing "quit".
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Lines are trimmed first, so an indented "#" line also counts as a comment.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            if (line == "quit")
            {
                break;
            }
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Methods called through reflection wrap what they throw in
                // TargetInvocationException, so the inner exception's message is shown instead. A
                // failed command prints its error and the loop goes on.
                Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
            }
        }
        return 0;
    }

    /// <summary>The cross-promotion ad server stand-in on a free port of this machine, with the settings pointed at it.</summary>
    public static void StartAdServer(string baseDirectory)
    {
        string adServerDir = System.IO.Path.Combine(baseDirectory, "adserver");
        // The server is started before the settings are written, because its port is only known
        // once it runs.
        AdServer.Start(System.IO.Path.Combine(adServerDir, "adlist.json"), System.IO.Path.Combine(adServerDir, "bundles"));
        CrossPromotionSettings.AdServerIp = "127.0.0.1";
        CrossPromotionSettings.AdServerPort = AdServer.Port;
        CrossPromotionSettings.AssetBundleServerUrl = "http://127.0.0.1:" + AdServer.Port + "/";
    }

    /// <summary>What Unity does at start: the resource table to Resources, then the game scene for the stage choice.</summary>
    public static void Load(int stage, bool isMale, StageInfo.ControlSetting control)
    {
        // The resource table must be set before the scene is built, since the scene's objects load
        // from Resources as they start.
        Resources.Table = GameResources.Load;
        // The control choice as the settings screen would have saved it (0 is the stick).
        PlayerPrefs.SetInt("PLAYER_SETTING_CONTROL", control == StageInfo.ControlSetting.STICK ? 0 : 1);
        // The factory captures the stage choices; LoadLevel then builds the scene by its
        // registered name.
        EngineDriver.RegisterScene("GameScene", () => GameScene.Build(stage, isMale, control));
        Application.LoadLevel("GameScene");
        // Moves the driver on by 0.1 seconds before the first command is read, so the scene has
        // already been updated.
        EngineDriver.Advance(0.1f);
    }

    public static void Run(string line)
    {
        // Splits only at the first space, so the rest keeps its spaces, as with "gui BUTTON TEXT"
        // or arguments in a call chain.
        string[] parts = line.Split(new[] { ' ' }, 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        switch (parts[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse the same on every system locale.
                EngineDriver.Advance(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "click":
                Named(rest).SendMessage("OnClick");
                // One frame after each input, so its effects are processed before the next command
                // or a "state".
                EngineDriver.Frame();
                break;
            case "press":
                Named(rest).SendMessage("OnPress", true);
                EngineDriver.Frame();
                break;
            case "release":
                Named(rest).SendMessage("OnPress", false);
                EngineDriver.Frame();
                break;
            case "finger":
                string[] f = rest.Split(' ');
                // Any first word except "up" holds the finger down. With coordinates, "finger down
                // 100 200" presses at (100, 200, 0); without them the last mouse position is kept,
                // so "finger up" releases where the finger was.
                EngineDriver.SetMouse(f[0] != "up", f.Length > 2 ? new Vector3(float.Parse(f[1], CultureInfo.InvariantCulture), float.Parse(f[2], CultureInfo.InvariantCulture), 0) : Input.mousePosition);
                EngineDriver.Frame();
                break;
            case "hover":
                UICamera.hoveredObject = rest == "none" ? null : Named(rest);
                EngineDriver.Frame();
                break;
            case "gui":
                EngineDriver.ClickGuiButton(rest);
                EngineDriver.Frame();
                break;
            case "state":
                PrintState();
                break;
            case "call":
                object result = Call(rest);
                // A method that returns an enumerator is run as a coroutine and given a frame
                // instead of being printed.
                if (result is IEnumerator)
                {
                    EngineDriver.RunCoroutine((IEnumerator)result);
                    EngineDriver.Frame();
                }
                else
                {
                    Console.WriteLine("= " + Show(result));
                }
                break;
            case "adserver":
                if (rest == "stop")
                {
                    AdServer.Stop();
                }
                else
                {
                    Console.WriteLine("reports: " + string.Join(" | ", AdServer.Reports));
                }
                break;
            case "help":
                Console.WriteLine("wait SECONDS | click NAME | press NAME | release NAME | finger down|move X Y | finger up | hover NAME|none");
                Console.WriteLine("gui BUTTON TEXT | state | call Namespace.Type.Member(args).Member... | adserver reports|stop | quit");
                break;
            default:
                Console.WriteLine("unknown command: " + parts[0]);
                break;
        }
    }

    /// <summary>
    /// Throws instead of returning null, so a mistyped or hidden name is reported through the
    /// loop's error line.
    /// </summary>
    private static GameObject Named(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            throw new ArgumentException("no active object named '" + name + "'");
        }
        // A widget whose collider is switched off takes no touch.
        if (go.collider != null && !go.collider.enabled)
        {
            throw new ArgumentException("'" + name + "' is switched off");
        }
        return go;
    }

    private static void PrintState()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName);
        // Without a Maze the scene is not a game, so only the money is shown.
        if (UnityEngine.Object.FindObjectOfType<Maze>() == null)
        {
            Console.WriteLine("money " + PlayerData.Money);
            return;
        }
        GameManager gm = GameManager.Instance;
        Console.WriteLine("game: " + gm.State + ", time left " + GameTool.TimeFormat(gm.TimeLeft) + ", money " + PlayerData.Money);
        GameInfoPanel info = UnityEngine.Object.FindObjectOfType<GameInfoPanel>();
        if (info != null)
        {
            Console.WriteLine("labels: reward " + info.transform.FindChild("Reward").GetComponent<UILabel>().text
                + ", rate " + info.RewardPerSecondLabel.text + ", timer " + info.transform.FindChild("Timer").GetComponent<UILabel>().text);
        }
        if (gm.RewardManager != null)
        {
            Console.WriteLine("reward: " + gm.RewardManager.Reward + " (" + gm.RewardManager.RewardPerSecond + "/s, bonus " + gm.RewardManager.BonusReward + ")");
        }
        MazeControlPanel control = UnityEngine.Object.FindObjectOfType<MazeControlPanel>();
        if (control != null && control.RushCooldownLabel.gameObject.activeSelf)
        {
            Console.WriteLine("skill cooldown: " + control.RushCooldownLabel.text);
        }
        Character player = gm.Character;
        if (player != null)
        {
            Console.WriteLine("player: node " + player.CurrentNodeIndex + ", facing " + player.Direction + ", hiding " + player.IsHiding + ", rushing " + player.IsRushing);
        }
        if (gm.EnemyManager != null && gm.EnemyManager.Enemies != null)
        {
            // The current AI state is held in a non-public field, so it is read by reflection once
            // and then reused for every hunter.
            FieldInfo current = typeof(AiStateMachine).GetField("mCurrentState", BindingFlags.Instance | BindingFlags.NonPublic);
            int i = 0;
            foreach (Enemy enemy in gm.EnemyManager.Enemies)
            {
                AiStateMachine ai = enemy.GetComponentInChildren<AiStateMachine>();
                // A hunter without a state machine, or with no current state, shows "-".
                AiState state = ai != null ? current.GetValue(ai) as AiState : null;
                Console.WriteLine("hunter " + i++ + ": node " + enemy.CurrentNodeIndex + ", facing " + enemy.Direction + ", " + (state != null ? state.StateName.ToString() : "-"));
            }
        }
        Console.WriteLine("panels: " + string.Join(", ", sPanelNames.Where(n => RunForMoney.UIManager.Instance.IsPanelOpen(n))));
    }

    private static string Show(object value)
    {
        if (value == null)
        {
            return "null";
        }
        // A string is also IEnumerable of its characters, so it is tested first and printed as
        // text. For example, a list of 1 and 2 shows "[1, 2]", and nested lists are shown the same
        // way recursively.
        if (value is string || !(value is IEnumerable))
        {
            return value.ToString();
        }
        return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
    }

    /// <summary>Evaluates a static member chain such as SyreVik.Framework.GameManager.GetFramework&lt;SyreVik.Framework.UIManager&gt;().IsPanelOpen("UIAdBoard").</summary>
    public static object Call(string text)
    {
        List<string> segments = Split(text, '.');
        Type type = null;
        int index = 0;
        // Tries the longest prefix first. In "RunForMoney.GameManager.Instance.State", prefixes of
        // 4 and 3 segments are not types, 2 is, so index ends at 2 and Instance and State remain
        // to resolve.
        for (int n = segments.Count; n > 0 && type == null; n--)
        {
            type = FindType(string.Join(".", segments.Take(n)));
            index = n;
        }
        if (type == null)
        {
            throw new ArgumentException("no type in '" + text + "'");
        }
        object target = null;
        for (; index < segments.Count; index++)
        {
            target = Member(type, target, segments[index]);
            // Later segments are looked up on the runtime type of the value so far; a null midway
            // leaves the next segment looked up as a static member of object.
            type = target != null ? target.GetType() : typeof(object);
        }
        return target;
    }

    private static object Member(Type type, object target, string segment)
    {
        // The first segment after the type has no target, so it is looked up as static; later ones
        // are looked up on the instance.
        BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
        int paren = segment.IndexOf('(');
        string name = paren >= 0 ? segment.Substring(0, paren) : segment;
        Type generic = null;
        int angle = name.IndexOf('<');
        if (angle >= 0)
        {
            // Takes the text between '<' and the name's last character, so "GetFramework<A.B>"
            // gives type A.B; only one type argument is read.
            generic = FindType(name.Substring(angle + 1, name.Length - angle - 2));
            name = name.Substring(0, angle);
        }
        if (paren < 0)
        {
            // Without parentheses, a property is tried before a field of the same name.
            PropertyInfo p = type.GetProperty(name, flags);
            if (p != null)
            {
                return p.GetValue(target);
            }
            FieldInfo f = type.GetField(name, flags);
            if (f == null)
            {
                throw new ArgumentException("no member " + name + " on " + type.Name);
            }
            return f.GetValue(target);
        }
        // The arguments run from the first '(' to the last ')', so nested calls inside them stay
        // whole.
        string inner = segment.Substring(paren + 1, segment.LastIndexOf(')') - paren - 1);
        List<string> args = inner.Trim().Length > 0 ? Split(inner, ',') : new List<string>();
        // Overloads are filtered by name and argument count, and the first whose arguments all
        // convert is invoked, in the order GetMethods returns them.
        foreach (MethodInfo m in type.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length == args.Count))
        {
            // A type argument is applied only to a generic method definition; other overloads are
            // tried as they are.
            MethodInfo method = generic != null && m.IsGenericMethodDefinition ? m.MakeGenericMethod(generic) : m;
            object[] values;
            if (Convert(method.GetParameters(), args, out values))
            {
                return method.Invoke(target, values);
            }
        }
        throw new ArgumentException("no method " + name + " with " + args.Count + " arguments on " + type.Name);
    }

    private static bool Convert(ParameterInfo[] ps, List<string> args, out object[] values)
    {
        values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            string a = args[i].Trim();
            Type t = ps[i].ParameterType;
            try
            {
                // "null" is passed as null for any parameter type.
                if (a == "null")
                {
                    values[i] = null;
                }
                else if (a.StartsWith("\""))
                {
                    if (t != typeof(string) && t != typeof(object))
                    {
                        return false;
                    }
                    // Only the outer quote characters are removed; nothing inside is unescaped.
                    values[i] = a.Substring(1, a.Length - 2);
                }
                else if (a.StartsWith("{"))
                {
                    // Text starting with "{" is read as JSON into the parameter's type.
                    values[i] = Newtonsoft.Json.JsonConvert.DeserializeObject(a, t);
                }
                else if (t.IsEnum)
                {
                    // Only the text after the last dot is parsed, so both "MovableDirection.EAST"
                    // and "EAST" give EAST.
                    values[i] = Enum.Parse(t, a.Substring(a.LastIndexOf('.') + 1));
                }
                else if (t == typeof(object))
                {
                    // An object parameter receives the raw text, not a number.
                    values[i] = a;
                }
                else
                {
                    // For example, "3" becomes the int 3 for an int parameter, read with the
                    // invariant culture.
                    values[i] = System.Convert.ChangeType(a, t, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                // A failed conversion rejects this overload, so Member tries the next one.
                return false;
            }
        }
        return true;
    }

    private static Type FindType(string name)
    {
        // Returns the type from the first loaded assembly that has it, so the name must be
        // namespace-qualified.
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type t = a.GetType(name);
            if (t != null)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>Splits on the separator outside quotes, brackets and parentheses.</summary>
    private static List<string> Split(string text, char separator)
    {
        List<string> result = new List<string>();
        int depth = 0;
        bool quoted = false;
        int start = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            // Quote characters only toggle the quoted state, so separators inside quotes are not
            // split on.
            if (c == '"')
            {
                quoted = !quoted;
            }
            else if (!quoted && (c == '(' || c == '<' || c == '{'))
            {
                depth++;
            }
            else if (!quoted && (c == ')' || c == '>' || c == '}'))
            {
                depth--;
            }
            else if (!quoted && depth == 0 && c == separator)
            {
                // Splitting "A.B(\"x.y\", C.D).E" on '.' gives "A", "B(\"x.y\", C.D)" and "E",
                // because the dots in the quoted text and inside the parentheses are skipped.
                result.Add(text.Substring(start, i - start));
                start = i + 1;
            }
        }
        // The last piece is always added, so text with no separator comes back as one piece, and
        // empty text as one empty string.
        result.Add(text.Substring(start));
        return result;
    }
}
