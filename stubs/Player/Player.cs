// Stands in for the Unity player and the game's two scenes, "menu" and "game": it builds each scene in
// code as the editor's scene file would hold it, starts "menu", then takes a user's taps, typing and
// waits from standard input, one command a line: tap NAME, type TEXT, wait SECONDS, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from scratch on every load: every build clears the button table, makes the
/// objects, and wires the scripts' fields to them, while the command loop and the tests drive the
/// same Start, Tap, Type, Wait and Show.
/// </summary>
public static class Player
{
    /// <summary>The handler that the scene gives each button.</summary>
    static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();
    static Text nameField;

    static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Trim().Split(' ', 2);
            var argument = words.Length > 1 ? words[1] : string.Empty;
            switch (words[0])
            {
                case "tap":
                    if (!Tap(argument))
                        Console.WriteLine("no active object is named " + argument);
                    break;
                case "type":
                    Type(argument);
                    break;
                case "wait":
                    Wait(float.Parse(argument));
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }

    /// <summary>Registers the two scenes and loads the first, "menu".</summary>
    public static void Start()
    {
        Engine.levels["menu"] = BuildMenu;
        Engine.levels["game"] = BuildGame;
        Application.LoadLevel("menu");
        Engine.Step();
    }

    /// <summary>A tap at the start of a frame, which then runs; false when no active object has that name.</summary>
    public static bool Tap(string name)
    {
        var target = GameObject.Find(name);
        if (target == null)
            return false;
        Action click;
        // A tap goes straight to the handler registered for the button, or else sends OnMouseDown.
        // Unity sends OnMouseDown only to an object whose collider is under the pointer; here any
        // object that Find returns for the name gets it.
        if (buttons.TryGetValue(target, out click))
            click();
        else
            target.SendMessage("OnMouseDown");
        // Each tap also runs one frame, so it moves the clock on by 1/60 s.
        Engine.Step();
        return true;
    }

    /// <summary>Puts the text into the name field.</summary>
    public static void Type(string text)
    {
        // The name field is a plain Text, so typing replaces its whole text at once, with no focus
        // and no keystrokes.
        nameField.text = text;
    }

    public static void Wait(float seconds)
    {
        // The wait is rounded to whole frames: 0.25 s is 15 frames and 0.55 s is 33.
        for (var frames = Math.Round(seconds * Engine.FramesPerSecond); frames > 0; frames--)
            Engine.Step();
    }

    /// <summary>The scene's name, each active object as it stands, then the PlayerPrefs.</summary>
    public static string Show()
    {
        var screen = new StringBuilder("scene " + Application.loadedLevelName + "\n");
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            screen.Append("  " + go.name);
            var text = go.GetComponent<Text>();
            if (text != null)
                screen.Append(" \"" + text.text + "\" (" + (text.font == null ? "no font" : text.font.name) + " " + text.fontSize + ")");
            var mesh = go.GetComponent<TextMesh>();
            if (mesh != null)
                screen.Append(" \"" + mesh.text + "\"");
            var position = go.transform.position;
            if (position.x != 0 || position.y != 0 || position.z != 0)
                screen.AppendFormat(" at ({0:0.##}, {1:0.##})", position.x, position.y);
            var animation = go.animation;
            if (animation != null && animation.lastPlayed != null)
            {
                screen.Append(" played " + animation.lastPlayed);
                if (animation[animation.lastPlayed].speed != 1)
                    screen.Append(" at speed " + animation[animation.lastPlayed].speed);
            }
            foreach (var animator in go.GetComponents<Animator>())
                foreach (var flag in animator.flags.Where(f => f.Value))
                    screen.Append(" [" + flag.Key + "]");
            foreach (var source in go.GetComponents<AudioSource>().Where(s => s.isPlaying))
                screen.Append(" plays " + source.clip.name);
            screen.Append("\n");
        }
        screen.Append("PlayerPrefs\n");
        if (File.Exists("PlayerPrefs.txt"))
            foreach (var line in File.ReadAllLines("PlayerPrefs.txt"))
                screen.Append("  " + line + "\n");
        return screen.ToString();
    }

    static GameObject Make(string name, GameObject parent, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>A button: the script on its own object, whose public method a tap calls.</summary>
    static T Button<T>(string name, GameObject parent, Func<T, Action> handler) where T : Component
    {
        var script = Add<T>(name, parent);
        buttons[script.gameObject] = handler(script);
        return script;
    }

    /// <summary>A blank placeholder sound of that length.</summary>
    static AudioClip Clip(string name, float seconds)
    {
        // The clip holds no samples, only a length: 0.3 s gives 13230 samples, and 13230 / 44100
        // is 0.3 s again.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static GameObject Sound(GameObject go, AudioClip clip, bool loop = false)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        return go;
    }

    /// <summary>Gives each GameObject field that is still unset a plain hidden object named after it.</summary>
    static void PlainObjects(Component script)
    {
        // The filler objects take the field's own name and start inactive, so they appear only
        // once a script activates them.
        foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(script) == null))
            field.SetValue(script, Hidden(Make(field.Name, null)));
    }

    static void BuildMenu()
    {
        buttons.Clear();
        var menu = Add<MenuController>("MenuController");
        menu.Switch = Clip("switch", 0.3f);
        menu.CatPurring = Clip("purr", 2);
        menu.MusicClip = Sound(Make("MusicClip", null), Clip("menu music", 90), true);

        menu.redMainCat = Make("RedMainCat", null);
        menu.redMainEyes = Make("RedMainEyes", menu.redMainCat);
        menu.tigerMainCat = Make("TigerMainCat", null);
        menu.tigerMainEyes = Make("TigerMainEyes", menu.tigerMainCat);
        menu.siamMainCat = Make("SiamMainCat", null);
        menu.siamMainEyes = Make("SiamMainEyes", menu.siamMainCat);
        var cat = Button<PatCat>("CatTouch", null, s => s.BlinkEyes);
        cat.redEyes = menu.redMainEyes;
        cat.tigerEyes = menu.tigerMainEyes;
        cat.siamEyes = menu.siamMainEyes;
        menu.catTouchTrigger = Sound(cat.gameObject, menu.CatPurring);
        menu.SelectColorMessage = Add<Text>("SelectColorMessage");

        var palette = Button<ColorChoser>("Palette", null, s => s.ChooseColor);
        menu.Palette = Hidden(Sound(palette.gameObject, menu.Switch));
        palette.ColorPanel = Hidden(Make("Color layout", null, typeof(Animation)));
        Button<Red>("Red", palette.ColorPanel, s => s.SelectColor);
        Button<Tiger>("Tiger", palette.ColorPanel, s => s.SelectColor);
        Button<Siam>("Siam", palette.ColorPanel, s => s.SelectColor);

        menu.NameOverlay = Hidden(Make("NameOverlay", null));
        menu.InputField = nameField = Add<Text>("InputField", menu.NameOverlay);
        menu.WYName = Add<Text>("WYName", menu.NameOverlay);
        var done = Button<SetNameDoneBTN>("Done", menu.NameOverlay, s => s.CloseNameDialog);
        done.NameOverlay = menu.NameOverlay;
        done.InputField = menu.InputField;

        menu.StartMenu = Button<StartGame>("StartGame", null, s => s.OpenNameDialog).gameObject.AddComponent<Text>();
        menu.Easy = Button<Easy>("Easy", null, s => s.StartEasyGame).gameObject.AddComponent<Text>();
        menu.Hard = Button<Hard>("Hard", null, s => s.StartHardGame).gameObject.AddComponent<Text>();

        menu.SettingsBTN = Button<SettingsOpenTouch>("SettingsBTN", null, s => s.TapOnSettingsOpen).gameObject;
        menu.SettingsBTN.AddComponent<Animation>();
        menu.SettingsMenu = Make("SettingsMenu", null, typeof(Animation));
        Button<ToggleMusic>("ToggleMusic", menu.SettingsMenu, s => s.MusicOnOff);
        Button<ToggleSound>("ToggleSound", menu.SettingsMenu, s => s.SoundOnOff);
        Button<SettingsOpenTouch>("SettingsClose", menu.SettingsMenu, s => s.TapOnSettingsOpen);

        menu.LanguagesBTN = Button<LanguagesOpenTouch>("LanguagesBTN", null, s => s.TapOnLanguagesOpen).gameObject;
        menu.LanguagesBTN.AddComponent<Animation>();
        menu.LanguagesMenu = Make("LanguagesMenu", null, typeof(Animation));
        Button<English>("English", menu.LanguagesMenu, s => s.SelectLanguage);
        Button<Russian>("Russian", menu.LanguagesMenu, s => s.SelectLanguage);
        Button<Chinese>("Chinese", menu.LanguagesMenu, s => s.SelectLanguage);
        Button<French>("French", menu.LanguagesMenu, s => s.SelectLanguage);
        Button<German>("German", menu.LanguagesMenu, s => s.SelectLanguage);
        Button<Italian>("Italian", menu.LanguagesMenu, s => s.SelectLanguage);
        Button<Japan>("Japan", menu.LanguagesMenu, s => s.SelectLanguage);
        Button<Spanish>("Spanish", menu.LanguagesMenu, s => s.SelectLanguage);
        Button<LanguagesOpenTouch>("LanguagesClose", menu.LanguagesMenu, s => s.TapOnLanguagesOpen);

        // The four titles and the two off-icons.
        PlainObjects(menu);
    }

    static void BuildGame()
    {
        buttons.Clear();
        var game = Add<GameController>("GameController");
        game.LostMelody = Clip("lost melody", 3);
        game.WinMelody = Clip("win melody", 3);
        game.GameMusic = Clip("game music", 90);

        game.CurtainTop = Sound(Make("CurtainTop", null, typeof(Animation)), Clip("curtain", 1.5f));
        game.CurtainRight = Make("CurtainRight", null, typeof(Animation));
        game.CurtainLeft = Make("CurtainLeft", null, typeof(Animation));
        game.TriggerStartGame = Curtain("TriggerStartGame", game).gameObject;
        game.Restart10Btn = Hidden(Curtain("Restart10Btn", game).gameObject);
        game.Restart100Btn = Hidden(Curtain("Restart100Btn", game).gameObject);
        game.ExitBtn = Button<ExitToMenu>("ExitBtn", null, s => s.ExitToMainMenu).gameObject;
        game.ScoreText = Hidden(Make("ScoreText", null));
        game.leftText = Add<Text>("LeftText", game.ScoreText);

        game.CatRed = Hidden(Make("CatRed", null, typeof(Animator)));
        game.CatTiger = Hidden(Make("CatTiger", null, typeof(Animator)));
        game.CatSiam = Hidden(Make("CatSiam", null, typeof(Animator)));
        game.AnimatorRedCat = game.CatRed.GetComponent<Animator>();
        game.AnimatorTigerCat = game.CatTiger.GetComponent<Animator>();
        game.AnimatorSiamCat = game.CatSiam.GetComponent<Animator>();

        var lamp = Button<Lamp>("Lamp", null, s => s.LightToggle);
        lamp.anim = game.AnimatorLamp = lamp.gameObject.AddComponent<Animator>();
        Sound(lamp.gameObject, Clip("lamp click", 0.5f));
        var tv = Button<Tv>("Tv", null, s => s.TvToggle);
        tv.anim = tv.gameObject.AddComponent<Animator>();
        Sound(tv.gameObject, Clip("tv show", 2));
        Toy(Button<Frame>("Frame", null, s => s.ShakeFrame), "frame knock");
        Toy(Button<Horse>("Horse", null, s => s.ShakeHorse), "horse neigh");
        Toy(Button<Pyramid>("Pyramid", null, s => s.JumpPyramid), "pyramid rattle");
        Toy(Button<ball>("Ball", null, s => s.RollBall), "ball bounce");
        var vase = Button<Vase>("VaseGood", null, s => s.BrakeVase);
        vase.gameObject.AddComponent<Animation>();
        vase.vase = game.VaseGood = vase.gameObject;
        vase.vaseBroken = game.VaseBroken = Hidden(Make("VaseBroken", null));
        vase.VaseSound = Sound(Make("VaseSound", null), Clip("vase crash", 1));

        game.bubble = Engine.Prefab(Sound(Make("Bubble", null, typeof(DestroyBubble), typeof(GetNumberInBubble), typeof(TextMesh)), Clip("pop", 0.3f)));
        game.medal = Engine.Prefab(Make("Medal", null, typeof(MedalDestroy)));

        // The start-screen cats and the start, win and lost screens, hidden until the scripts show them.
        PlainObjects(game);
    }

    /// <summary>A button that opens the curtain and starts a round.</summary>
    static TopCurtain Curtain(string name, GameController game)
    {
        var curtain = Button<TopCurtain>(name, null, s => s.TopCurtainOpen);
        curtain.CurtainTop = game.CurtainTop;
        curtain.CurtainRight = game.CurtainRight;
        curtain.CurtainLeft = game.CurtainLeft;
        return curtain;
    }

    static void Toy(Component toy, string sound)
    {
        toy.gameObject.AddComponent<Animation>();
        Sound(toy.gameObject, Clip(sound, 1));
    }
}
