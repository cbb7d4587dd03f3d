// Stand-in for the Unity player: builds the launch scene, runs frames and reads one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

public static class Player
{
    static UIComponent ui;
    static SoundComponent sound;

    /// <summary>
    /// Unity's player runs frames on its own, but this one is driven by standard input: game time
    /// moves when a wait command calls PlayerLoop.RunSeconds. Reading ends at end of input or at a
    /// quit line, and PlayerLoop.Quit runs after that.
    /// </summary>
    public static int Main()
    {
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            try
            {
                Run(words[0], words.Length > 1 ? words[1].Trim() : null);
            }
            catch (Exception e)
            {
                Console.WriteLine("[player] error: " + e);
            }
        }
        // Pause and quit flush the saves.
        PlayerLoop.Quit();
        return 0;
    }

    static void BuildScene()
    {
        var framework = new GameObject("GameFramework");
        framework.AddComponent<BaseComponent>();
        framework.AddComponent<EventComponent>();
        framework.AddComponent<ResourceComponent>();
        framework.AddComponent<DataTableComponent>();
        var procedure = framework.AddComponent<ProcedureComponent>();
        procedure.AvailableProcedureTypeNames = new[]
        {
            "Game.ProcedureSplash", "Game.ProcedureLaunch", "Game.ProcedureData", "Game.ProcedurePreload",
            "Game.ProcedureLoad", "Game.ProcedureLogin", "Game.ProcedureMain", "Runner.ProcedureBattle"
        };
        procedure.EntranceProcedureTypeName = "Game.ProcedureSplash";
        ui = framework.AddComponent<UIComponent>();
        ui.AddUIGroup("ui", 0);
        ui.AddUIGroup("pop", 1);
        ui.AddUIGroup("msg", 2);
        ui.AddUIGroup("loading", 3);
        sound = framework.AddComponent<SoundComponent>();
        sound.AddSoundGroup("Music");
        sound.AddSoundGroup("UISound");
        sound.AddSoundGroup("Battle");
        framework.AddComponent<ConfigComponent>();
        framework.AddComponent<SettingComponent>();
        framework.AddComponent<LocalizationComponent>();
        framework.AddComponent<Game.GameEntry>();
        framework.AddComponent<Game.SdkComponent>();
        framework.AddComponent<LocalizeCompExt>();

        var kernel = new GameObject("uFrameKernel");
        kernel.AddComponent<uFrame.Kernel.uFrameKernel>();
        kernel.AddComponent<UIInitializer>();
        kernel.AddComponent<UIMVCComponent>();

        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<ZoomIn>().enabled = false;
    }

    static void Run(string command, string arg)
    {
        switch (command)
        {
            case "wait":
                PlayerLoop.RunSeconds(arg == null ? 1f : float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(arg);
                break;
            case "touch":
                Input.SetTouch(arg == "down");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("[player] unknown command: " + command);
                break;
        }
    }

    /// <summary>Open forms whose root Canvas is enabled, top first.</summary>
    static List<UIForm> VisibleForms()
    {
        var forms = new List<UIForm>();
        foreach (UIForm form in ui.GetAllLoadedUIForms())
        {
            Canvas canvas = form.GetComponent<Canvas>();
            if (form.gameObject.activeSelf && canvas != null && canvas.enabled)
            {
                forms.Add(form);
            }
        }
        return forms;
    }

    /// <summary>Active objects below root (root included), each with its path from the form name.</summary>
    static void Walk(Transform t, string path, List<KeyValuePair<string, GameObject>> found)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        found.Add(new KeyValuePair<string, GameObject>(path, t.gameObject));
        var seen = new Dictionary<string, int>();
        for (int i = 0; i < t.childCount; i++)
        {
            // Like-named siblings (list cells) are told apart as NAME, NAME[1], NAME[2]...
            Transform child = t.GetChild(i);
            seen[child.name] = seen.TryGetValue(child.name, out int n) ? n + 1 : 0;
            string name = seen[child.name] == 0 ? child.name : child.name + "[" + seen[child.name] + "]";
            Walk(child, path + "/" + name, found);
        }
    }

    static List<KeyValuePair<string, GameObject>> Objects(UIForm form)
    {
        var found = new List<KeyValuePair<string, GameObject>>();
        Walk(form.transform, Path.GetFileNameWithoutExtension(form.UIFormAssetName), found);
        return found;
    }

    static bool Clickable(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        return button != null && button.enabled && button.interactable;
    }

    static void Click(string name)
    {
        foreach (UIForm form in VisibleForms())
        {
            foreach (var item in Objects(form))
            {
                if ((item.Key == name || item.Key.EndsWith("/" + name)) && Clickable(item.Value))
                {
                    Console.WriteLine("[player] click " + item.Key);
                    // The listeners are invoked directly. Unity's EventSystem would go through
                    // pointer events, a raycast and the button's transition on a real tap, and
                    // none of that happens here.
                    item.Value.GetComponent<Button>().onClick.Invoke();
                    return;
                }
            }
        }
        Console.WriteLine("[player] no button to click: " + name);
    }

    static void Show()
    {
        foreach (UIForm form in VisibleForms())
        {
            Console.WriteLine("form " + Path.GetFileNameWithoutExtension(form.UIFormAssetName));
            foreach (var item in Objects(form))
            {
                GameObject go = item.Value;
                TextMeshProUGUI tmp = go.GetComponent<TextMeshProUGUI>();
                if (tmp != null && tmp.enabled && !string.IsNullOrEmpty(tmp.text))
                {
                    Console.WriteLine("  text " + item.Key + " \"" + tmp.text + "\"" + (tmp.color.Equals(Color.red) ? " red" : ""));
                }
                Text text = go.GetComponent<Text>();
                if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                {
                    Console.WriteLine("  text " + item.Key + " \"" + text.text + "\"");
                }
                Image image = go.GetComponent<Image>();
                if (image != null && image.enabled && image.sprite != null)
                {
                    Console.WriteLine("  image " + item.Key + " " + image.sprite.name + (image.color.Equals(Color.white) ? "" : " " + image.color));
                }
                if (Clickable(go))
                {
                    Console.WriteLine("  button " + item.Key);
                }
            }
        }
        var gameInfo = Contexts.sharedInstance.gameInfo;
        if (UnityEngine.Object.FindObjectsOfType<BattleGame>().Length > 0 && gameInfo.hasBattleState)
        {
            string line = "battle " + gameInfo.battleState.Value;
            foreach (GameEntity ball in Contexts.sharedInstance.game.GetGroup(GameMatcher.WinCondition).GetEntities())
            {
                line += " stars " + ball.winCondition.CurrentStar + "/" + ball.winCondition.WinStar + (ball.hasAsset ? " ball " + ball.asset.Value : "");
            }
            Console.WriteLine(line);
        }
        string sounds = "sound";
        foreach (string group in new[] { "Music", "UISound", "Battle" })
        {
            sounds += " " + group + (sound.IsMuted(group) ? " muted" : " on");
        }
        foreach (string playing in sound.PlayingSounds)
        {
            sounds += " playing " + Path.GetFileNameWithoutExtension(playing);
        }
        Console.WriteLine(sounds);
    }
}
