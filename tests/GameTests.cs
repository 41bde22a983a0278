/*
 * Drives the menu and game scenes through Player's Start, Tap, Type and Wait, then checks what is
 * shown, what is playing and what is saved. Open wipes PlayerPrefs.txt, writes the given pairs and
 * reloads the menu, so each test starts from a fresh menu with known prefs. Game adds a saved name
 * and taps Easy to reach the game scene. Waits count 60 frames per second, and each Tap runs one
 * more frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>Starts the player from these saved PlayerPrefs alone, as a fresh install would.</summary>
    static void Open(params string[] prefs)
    {
        PlayerPrefs.DeleteAll();
        // The arguments are key, value pairs; a later pair with the same key overwrites an earlier
        // one.
        for (var i = 0; i < prefs.Length; i += 2)
            PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
        Player.Start();
    }

    /// <summary>Starts the menu with a name saved and goes into the game.</summary>
    static GameController Game(params string[] prefs)
    {
        // "PlayerName" comes first so that a caller can override it. With a name saved, Easy goes
        // straight to the game, unlike the nameless case checked in
        // EasyAndHardStartTheirRoundOnlyWithAName.
        Open(new[] { "PlayerName", "Anna" }.Concat(prefs).ToArray());
        Tap("Easy");
        return Find("GameController").GetComponent<GameController>();
    }

    static void Tap(string name)
    {
        // Fails the test when Player.Tap returns false, so a tap on an object that isn't found
        // stops the test here, before the asserts that follow.
        Assert.True(Player.Tap(name), name + " is not shown");
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    static bool Shown(string name)
    {
        // A name counts as shown whenever GameObject.Find returns an object for it.
        return GameObject.Find(name) != null;
    }

    static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    static MenuController Menu()
    {
        return Find("MenuController").GetComponent<MenuController>();
    }

    static bool Flag(string name, string flag)
    {
        // A flag that was never set reads as false.
        return Find(name).GetComponent<Animator>().flags.GetValueOrDefault(flag);
    }

    static string Played(string name)
    {
        return Find(name).animation.lastPlayed;
    }

    static bool Playing(string name)
    {
        return Find(name).audio.isPlaying;
    }

    [Fact]
    public void MenuStartRestoresTheSavedChoicesOrFallsBackToEnglishAndRed()
    {
        Open();
        Assert.Equal("Start new game", Text("StartGame"));
        Assert.True(Shown("TitleEng") && Shown("RedMainCat") && Playing("MusicClip"));
        Assert.False(Shown("Palette") || Shown("MusicIconOff") || Shown("SoundIconOff"));

        // With every choice saved, the menu must come up with Russian texts and the Siamese
        // kitten, and with music and sound off.
        Open("Sound", "off", "Music", "off", "Language", "rus", "PlayerName", "Anna", "SelectedColor", "siam");
        Assert.True(Shown("MusicIconOff") && Shown("SoundIconOff") && Shown("TitleRus") && Shown("Palette") && Shown("SiamMainCat"));
        Assert.False(Playing("MusicClip") || Shown("RedMainCat") || Shown("TitleEng"));
        Assert.Equal("Новая игра", Text("StartGame"));
        Assert.Equal("Легко", Text("Easy"));
    }

    [Fact]
    public void ALanguageButtonSetsTheMenuTextsTitleFontAndSizes()
    {
        Open();
        Tap("German");
        var menu = Menu();
        Assert.Equal(new[] { "Neues Spiel", "Leicht", "Schwer", "Wie ist dein Name?", "Tippen Sie auf, um Farbe und pat Katze zu wählen." },
            new[] { menu.StartMenu, menu.Easy, menu.Hard, menu.WYName, menu.SelectColorMessage }.Select(t => t.text));
        Assert.Equal("Font/heinrich_text", menu.InputField.font.name);
        Assert.Equal(new[] { 70, 41, 81 }, new[] { menu.Hard.fontSize, menu.SelectColorMessage.fontSize, menu.InputField.fontSize });
        Assert.True(Shown("TitleEng"));
        Assert.Equal("ger", PlayerPrefs.GetString("Language"));

        // Screen.height is a static default shared by every test, so the finally restores 1080
        // even if the tap fails.
        Screen.height = 720;
        try
        {
            Tap("Japan");
        }
        finally
        {
            Screen.height = 1080;
        }
        Assert.Equal("新しいゲームを開始します", menu.StartMenu.text);
        Assert.Equal("Arial", menu.WYName.font.name);
        Assert.Equal(47, menu.Easy.fontSize);
        Assert.True(Shown("TitleJap") && !Shown("TitleEng"));
        Assert.Equal("jap", PlayerPrefs.GetString("Language"));
    }

    [Theory]
    [InlineData("Languages")]
    [InlineData("Settings")]
    public void APanelOpensAndCloses(string panel)
    {
        Open();
        Tap(panel + "BTN");
        Assert.Equal(panel + "BNTdown", Played(panel + "BTN"));
        // 0.25 s is 15 frames: by then the button has gone and the panel has played its opening
        // clip.
        Player.Wait(0.25f);
        Assert.False(Shown(panel + "BTN"));
        Assert.Equal(panel + "UP", Played(panel + "Menu"));

        Tap(panel + "Close");
        Assert.Equal(panel + "Down", Played(panel + "Menu"));
        // 0.35 s is 21 frames, after which the button has played its return clip.
        Player.Wait(0.35f);
        Assert.Equal(panel + "BNTup", Played(panel + "BTN"));

        Tap(panel + "BTN");
        Assert.Equal(panel + "BNTdown", Played(panel + "BTN"));
    }

    [Fact]
    public void MusicAndSoundTogglesStopAndRestartTheMusic()
    {
        Open();
        Tap("ToggleMusic");
        Assert.False(Playing("MusicClip"));
        Assert.True(Shown("MusicIconOff"));
        Assert.Equal("off", PlayerPrefs.GetString("Music"));
        Tap("ToggleMusic");
        Assert.True(Playing("MusicClip"));
        Assert.False(Shown("MusicIconOff"));
        Assert.Equal("on", PlayerPrefs.GetString("Music"));

        Tap("CatTouch");
        Tap("ToggleSound");
        // The tap on the cat starts the purr first, so turning sound off must stop that as well as
        // the music: no AudioSource may still be playing.
        Assert.DoesNotContain(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), s => s.isPlaying);
        Assert.True(Shown("SoundIconOff"));
        Assert.Equal("off", PlayerPrefs.GetString("Sound"));

        // With sound off, music that is switched on must stay silent; it plays again only once
        // sound is back on.
        Tap("ToggleMusic");
        Tap("ToggleSound");
        Assert.False(Playing("MusicClip"));
        Assert.False(Shown("SoundIconOff"));
        Tap("ToggleMusic");
        Tap("ToggleSound");
        Tap("ToggleSound");
        Assert.True(Playing("MusicClip"));
        Assert.Equal("on", PlayerPrefs.GetString("Sound"));
    }

    [Fact]
    public void ANewGameAsksForANameAndSavesItOnDone()
    {
        Open();
        // Text typed before the dialog opens must be cleared when StartGame shows it.
        Player.Type("Old");
        Tap("StartGame");
        Assert.True(Shown("NameOverlay"));
        Assert.Equal(string.Empty, Text("InputField"));

        // Done with an empty field keeps the dialog open and saves nothing.
        Tap("Done");
        Assert.True(Shown("NameOverlay"));
        Assert.False(PlayerPrefs.HasKey("PlayerName"));

        Player.Type("Bob");
        Tap("Done");
        Assert.Equal("Bob", PlayerPrefs.GetString("PlayerName"));
        Assert.False(Shown("NameOverlay"));
        Assert.True(Shown("Palette"));
    }

    [Fact]
    public void AColourShowsThatKittenAloneAndClosesThePanel()
    {
        Open("PlayerName", "Anna");
        Tap("Palette");
        Assert.True(Shown("Color layout"));
        Tap("Tiger");
        Assert.True(Shown("TigerMainCat") && Shown("TigerMainEyes"));
        Assert.False(Shown("RedMainCat") || Shown("SiamMainCat"));
        Assert.Equal("tiger", PlayerPrefs.GetString("SelectedColor"));
        Assert.Equal("ColorPanelClose", Played("Color layout"));
        // The tap ran one frame, so after 33 more the panel is still active, and 6 more (40
        // frames, about 0.67 s after the tap) have hidden it.
        Player.Wait(0.55f);
        Assert.True(Shown("Color layout"));
        Player.Wait(0.1f);
        Assert.False(Shown("Color layout"));
    }

    [Fact]
    public void APattedKittenClosesItsEyesAndPurrsUntilThePurrEnds()
    {
        Open("SelectedColor", "siam");
        Tap("CatTouch");
        Assert.False(Shown("SiamMainEyes"));
        Assert.True(Playing("CatTouch"));
        // The purr clip is 2 s long. After 1 + 114 frames the eyes are still closed; after 12 more
        // (127 frames, past the 120 that AudioSource needs to end the clip) they are open again.
        Player.Wait(1.9f);
        Assert.False(Shown("SiamMainEyes"));
        Player.Wait(0.2f);
        Assert.True(Shown("SiamMainEyes"));
        Assert.False(Playing("CatTouch"));

        // On its own the kitten blinks ten seconds after the start.
        Player.Wait(7.9f);
        Assert.False(Shown("SiamMainEyes"));
        Assert.True(Playing("CatTouch"));

        // With sound off there is no purr, so the eyes open again at once.
        Open("Sound", "off");
        Tap("CatTouch");
        Player.Wait(0.1f);
        Assert.True(Shown("RedMainEyes"));
    }

    [Fact]
    public void EasyAndHardStartTheirRoundOnlyWithAName()
    {
        Open();
        Tap("Hard");
        Assert.True(Shown("NameOverlay"));
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.False(PlayerPrefs.HasKey("Limit"));

        // Game calls Open again, which reloads the menu with a name saved before tapping Easy;
        // Easy saves a target of 10 and Hard one of 100.
        Game();
        Assert.Equal("game", Application.loadedLevelName);
        Assert.Equal(10, PlayerPrefs.GetInt("Limit"));
        Open("PlayerName", "Anna");
        Tap("Hard");
        Assert.Equal("game", Application.loadedLevelName);
        Assert.Equal(100, PlayerPrefs.GetInt("Limit"));
    }

    [Fact]
    public void TheGameStartsWithTheChosenKittenInTheSavedLanguage()
    {
        var game = Game("SelectedColor", "tiger", "Language", "fra");
        Assert.True(Shown("TigerCat") && Shown("CatTiger") && Shown("StartFra"));
        Assert.False(Shown("RedCat") || Shown("CatRed") || Shown("StartEng"));
        Assert.Equal("Anna ont pour attraper 10", game.leftText.text);
        Assert.Equal("Font/heinrich_text", game.leftText.font.name);
        Assert.True(Playing("GameController"));
        Assert.Equal("game music", game.audio.clip.name);

        Game("Music", "off");
        Assert.False(Playing("GameController"));
    }

    [Fact]
    public void ARoundRaisesBubblesThatLeaveSpeakingMedals()
    {
        var game = Game("Language", "spa");
        Tap("TriggerStartGame");
        Assert.Equal("TopCurtainUP", Played("CurtainTop"));
        // 0.8 s, or 48 frames, after the curtain tap, the first bubble, numbered 1, has risen.
        Player.Wait(0.8f);
        var bubble = Find("Bubble(Clone)");
        Assert.Equal("1", bubble.GetComponent<TextMesh>().text);
        Assert.False(Shown("TriggerStartGame"));

        // The bubble's x decides which jump flag the red kitten must raise: x of 0 or less means
        // left.
        var side = bubble.transform.position.x <= 0 ? "left" : "right";
        Tap("Bubble(Clone)");
        Assert.True(Flag("CatRed", "red" + side + "jump"));
        Player.Wait(0.45f);
        // The destroyed bubble is expected to compare equal to null, as a destroyed Unity object
        // does.
        Assert.True(bubble == null);
        var medal = Find("Medal(Clone)");
        Assert.Equal(0, medal.transform.position.x);
        Assert.Equal("spa/1", medal.audio.clip.name);
        Assert.True(medal.audio.isPlaying);

        // The first tap neither removes the medal nor brings the next bubble; after 30 more frames
        // a second tap removes it, and bubble 2 appears with one fewer left to catch.
        Tap("Medal(Clone)");
        Assert.False(medal == null || Shown("Bubble(Clone)"));
        Player.Wait(0.5f);
        Tap("Medal(Clone)");
        Assert.True(medal == null);
        Assert.Equal("2", Find("Bubble(Clone)").GetComponent<TextMesh>().text);
        Assert.Equal("Anna tienes que coger 9", game.leftText.text);
        Assert.False(Flag("CatRed", "red" + side + "jump"));
    }

    /// <summary>Opens the curtain and catches every bubble of the round, as a child would.</summary>
    static void CatchAll(string curtain, int bubbles)
    {
        // Each bubble takes 48 frames to rise, one tap frame, 60 frames, and another tap frame:
        // 110 frames per bubble.
        Tap(curtain);
        for (var i = 0; i < bubbles; i++)
        {
            Player.Wait(0.8f);
            Tap("Bubble(Clone)");
            Player.Wait(1);
            Tap("Medal(Clone)");
        }
    }

    [Fact]
    public void CatchingEveryBubbleWinsAndRaisesTheTarget()
    {
        var game = Game("Language", "ger");
        // Ten catches finish the easy round: the target rises to 100 and the restart button for
        // 100 appears.
        CatchAll("TriggerStartGame", 10);
        Assert.True(Shown("Stars10") && Shown("WinGer") && Shown("SunRays") && Shown("Restart100Btn") && Shown("ExitBtn"));
        Assert.False(Shown("Stars100") || Shown("ScoreText") || Shown("Bubble(Clone)"));
        Assert.Equal(100, game.Limit);
        Assert.Equal("win melody", game.audio.clip.name);
        Assert.Equal("TopCurtainDown", Played("CurtainTop"));

        // The second round needs all 100 catches before the 100-star win screen shows.
        CatchAll("Restart100Btn", 100);
        Assert.True(Shown("Stars100") && Shown("WinGer") && Shown("Restart100Btn"));
        Assert.False(Shown("Stars10"));
    }

    [Fact]
    public void ABubbleThatReachesTheTopLosesAndTheRoomIsResetASecondLater()
    {
        Open("PlayerName", "Anna", "Language", "ger");
        Tap("Hard");
        var game = Find("GameController").GetComponent<GameController>();
        // The lamp is lit and the vase broken before the round, so that the reset after the loss
        // can be seen.
        Tap("Lamp");
        Tap("VaseGood");
        Tap("TriggerStartGame");
        // 15.5 s, or 930 frames, lets the first bubble reach the top with no catches; the loss
        // drops the target from 100 back to 10.
        Player.Wait(15.5f);
        Assert.True(Shown("lostGameImageBg") && Shown("LostEng") && Shown("Restart10Btn") && Shown("ExitBtn"));
        Assert.False(Shown("Bubble(Clone)") || Shown("Restart100Btn") || Shown("VaseGood"));
        Assert.Equal(10, game.Limit);
        Assert.True(Playing("GameController"));
        Assert.Equal("lost melody", game.audio.clip.name);

        // One second after the loss the room is reset: the vase is whole and the lamp is dark.
        Player.Wait(1);
        Assert.True(Shown("VaseGood") && !Shown("VaseBroken"));
        Assert.Equal(-1, Find("VaseGood").animation["Vase"].speed);
        Assert.False(Flag("Lamp", "lighton"));
        Tap("Lamp");
        Assert.True(Flag("Lamp", "lighton"));
    }

    [Theory]
    [InlineData("on")]
    [InlineData("off")]
    public void TheRoomsToysReactToTaps(string sound)
    {
        Game("Sound", sound);
        // The toys' sounds must play only when sound is on; their flags and clips change either
        // way.
        var heard = sound == "on";
        Tap("Lamp");
        Assert.True(Flag("Lamp", "lighton"));
        Assert.Equal(heard, Playing("Lamp"));
        Tap("Lamp");
        Assert.False(Flag("Lamp", "lighton"));

        Tap("Tv");
        Assert.True(Flag("Tv", "tvon"));
        Assert.Equal(heard, Playing("Tv"));
        // 2.1 s, or 126 frames, outlasts the 2 s TV clip: with sound on the TV turns off once the
        // clip ends, and with sound off it stays on.
        Player.Wait(2.1f);
        Assert.Equal(!heard, Flag("Tv", "tvon"));

        Tap("VaseGood");
        Assert.Equal(heard, Playing("VaseSound"));
        // 21 frames after the tap the vase is still whole, and 3 frames later only the broken one
        // is shown.
        Player.Wait(0.35f);
        Assert.True(Shown("VaseGood"));
        Player.Wait(0.05f);
        Assert.True(Shown("VaseBroken") && !Shown("VaseGood"));

        foreach (var toy in new[] { "Frame", "Horse", "Pyramid", "Ball" })
        {
            Tap(toy);
            Assert.Equal(toy, Played(toy));
            Assert.Equal(heard, Playing(toy));
        }
    }

    [Fact]
    public void TheExitButtonGoesBackToTheMenuWithTheSavedChoices()
    {
        Game("Language", "ita", "SelectedColor", "tiger");
        Tap("ExitBtn");
        Assert.Equal("menu", Application.loadedLevelName);
        // Leaving the game reloads the menu, which reads the saved Italian language and tiger
        // colour again.
        Assert.Equal("Nuovo gioco", Text("StartGame"));
        Assert.True(Shown("TigerMainCat") && Shown("Palette"));
    }
}
