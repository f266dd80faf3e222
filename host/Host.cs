// The start: does the engine player's part and no more. It builds the named scene as the editor's
// saved scene would hold it, runs the steps, passes clicks and prints.
//   dotnet run --project host -- SCENE STEP...
// Steps: N runs N frames; click:PATH clicks an object (click: alone clicks empty screen);
// show:PATH prints the object. PATH is the path from the scene's root, or a name that only one
// active object bears.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
    // What each scene holds: one root object for each script, named after it.
    private static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]> {
        { "RalnozoIntro", new[] { typeof(SoundManager), typeof(TransitionController), typeof(RalnozoIntro) } },
        { "TitleScreen", new[] { typeof(SoundManager), typeof(TransitionController), typeof(CrossPromotion), typeof(TitleScreen), typeof(Settings), typeof(ClearData), typeof(BrandingLogoBtn), typeof(PlayMoreGamesBtn) } },
        { "Game", new[] { typeof(SoundManager), typeof(TransitionController), typeof(CrossPromotion), typeof(UI), typeof(GameController) } },
        { "Ending", new[] { typeof(SoundManager), typeof(TransitionController), typeof(GameController), typeof(Ending) } },
    };

    // Objects saved hidden in the scenes.
    private static readonly string[] startHidden = { "Settings", "ClearData", "TitleScreen/darkenBackground", "Ending/percentageContainer" };

    // The game's levels: cost, gems and whether the level has a dog house pad.
    private static readonly int[,] levels = { { 0, 10, 0 }, { 25, 12, 1 }, { 40, 8, 0 }, { 37, 15, 1 }, { 70, 20, 1 } };

    private static List<Component> roots;

    public static void Main(string[] args) {
        Run(args.Length > 0 ? args : new[] { "RalnozoIntro", "300" });
    }

    public static void Run(params string[] args) {
        Player.buildScene = Build;
        Player.Start(args[0]);

        foreach (string step in args.Skip(1)) {
            Step(step);
        }

        // The player's quit writes the preferences, as on a normal exit.
        PlayerPrefs.Save();
    }

    public static void Step(string step) {
        if (step.StartsWith("click:")) {
            Click(step.Substring(6));
        } else if (step.StartsWith("show:")) {
            Show(Find(step.Substring(5)));
        } else {
            for (int i = int.Parse(step); i > 0; i--) {
                Player.Frame();
            }
        }
    }

    private static void Build(string scene) {
        roots = scenes[scene].Select(type => New(type.Name, null).AddComponent(type)).ToList();

        foreach (GameController controller in roots.OfType<GameController>()) {
            controller.levelParameters = new Level[levels.GetLength(0)];
            for (int i = 0; i < levels.GetLength(0); i++) {
                Level level = New("level" + i, controller.transform).AddComponent<Level>();
                level.cost = levels[i, 0];
                level.gems = levels[i, 1];
                if (levels[i, 2] == 1) {
                    level.dogHousePad = New("dogHousePad", level.transform).AddComponent<DogHousePad>();
                }
                controller.levelParameters[i] = level;
            }
        }

        roots.ForEach(Wire);

        foreach (string path in startHidden) {
            GameObject hidden = Find(path, false);
            if (hidden) {
                hidden.SetActive(false);
            }
        }
    }

    private static GameObject New(string name, Transform parent) {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.AddComponent<SpriteRenderer>();
        return gameObject;
    }

    /// <summary>
    /// Points each empty public field at what the editor would: a root object's script of that
    /// type, else a new child named after the field; sprites and clips are assets of that name.
    /// </summary>
    private static void Wire(Component script) {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
            Type type = field.FieldType;

            if (field.GetValue(script) != null) {
                continue;
            } else if (type == typeof(GameObject)) {
                field.SetValue(script, New(field.Name, script.transform));
            } else if (typeof(Component).IsAssignableFrom(type)) {
                Component child = roots.Find(root => type.IsInstanceOfType(root));
                if (child == null) {
                    GameObject gameObject = New(field.Name, script.transform);
                    if (type == typeof(TextComponent)) {
                        gameObject.AddComponent<TextMesh>();
                    }
                    child = gameObject.AddComponent(type);
                    Wire(child);
                }
                field.SetValue(script, child);
            } else if (type == typeof(Sprite) || type == typeof(AudioClip)) {
                UnityEngine.Object asset = (UnityEngine.Object) Activator.CreateInstance(type);
                asset.name = field.Name;
                field.SetValue(script, asset);
            }
        }
    }

    private static void Click(string path) {
        GameObject target = path.Length > 0 ? Find(path) : null;

        // The portal buttons' button event calls the handler wired to them.
        if (target && target.activeInHierarchy) {
            MonoBehaviour script = target.GetComponent<MonoBehaviour>();
            MethodInfo handler = script == null ? null : script.GetType().GetMethod("onClick") ?? script.GetType().GetMethod("onPress");
            if (handler != null) {
                handler.Invoke(script, null);
            }
        }

        Player.Click(target);
    }

    private static void Show(GameObject gameObject) {
        SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
        TextMesh text = gameObject.GetComponent<TextMesh>();
        Player.Print("show " + Path(gameObject) + " active " + gameObject.activeInHierarchy
            + " position " + gameObject.transform.localPosition + " scale " + gameObject.transform.localScale
            + " sprite " + (renderer.sprite ? renderer.sprite.name : "none") + " color " + renderer.color
            + " text " + (text ? text.text : "none"));
    }

    private static GameObject Find(string path, bool required = true) {
        GameObject found = Player.objects.Find(o => Path(o) == path) ?? Player.objects.Find(o => o.name == path && o.activeInHierarchy);
        if (found == null && required) {
            throw new ArgumentException("No object " + path + " in the scene");
        }
        return found;
    }

    private static string Path(GameObject gameObject) {
        Transform parent = gameObject.transform.parent;
        return parent == null ? gameObject.name : Path(parent.gameObject) + "/" + gameObject.name;
    }
}
