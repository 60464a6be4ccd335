/*
 * Drives the two menu flows and the audio and save handling around them. Boot() opens the main
 * menu; Boot(menuBeh: true) opens a start menu that leads to a separate LevelSelect scene. Tests
 * seed progress with Save, tap buttons by object name and check sprites, interactable buttons,
 * active objects, PlayerPrefs mute keys and the captured console log. The game writes startAction
 * and OpenURL lines to that log, and the tests search it for them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Start_CreatesProgressFilesAndKeepsOneSetOfManagersAcrossScenes()
    {
        // With no saves, booting creates both progress files and starts with an empty Passed list.
        Boot();
        AudioManager audio = AudioManager.inst;
        XMLManager xml = XMLManager.ins;
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "GameProgress.xml")));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "TeddyProgress.xml")));
        Assert.Empty(Passed);

        Do("tap Play", "tap 1", "wait 0.1", "tap Pause", "tap Home", "wait 0.1");

        Assert.Equal("MainMenu", Scene);
        // The round trip into a level and back keeps the same manager instances, and only one
        // object in the scene carries each of these components.
        Assert.Same(audio, AudioManager.inst);
        Assert.Same(xml, XMLManager.ins);
        Assert.Single(Engine.Objects, g => g.GetComponent<AudioManager>() != null);
        Assert.Single(Engine.Objects, g => g.GetComponent<ZenvirixCMS>() != null);
    }

    [Fact]
    public void MainMenu_ShowsProgressAndLoadsUnlockedLevels()
    {
        Save(new[] { 3, 1 }, new[] { 2, 0 });
        Boot();

        Assert.Equal(new[] { 3, 1 }, Passed);
        // With [3, 1] saved, levels 1 and 2 show their medals, level 3 is marked next and level 4
        // is locked; the teddy sprites show 2 and 0.
        Assert.Equal("medal3", SpriteOf("1"));
        Assert.Equal("medal1", SpriteOf("2"));
        Assert.Equal("nextLevel", SpriteOf("3"));
        Assert.Equal("locked", SpriteOf("4"));
        Assert.Equal("teddies2", SpriteOf("Teddies1"));
        Assert.Equal("teddies0", SpriteOf("Teddies2"));
        Assert.True(Playing("MenuMusic"));

        // Tapping a locked level stays on the menu.
        Do("tap Play", "tap 4");
        Assert.Equal("MainMenu", Scene);
        Do("tap 3");
        Assert.Equal("Level3", Scene);
    }

    [Theory]
    [InlineData(20, false, false, false)]
    [InlineData(21, true, false, false)]
    [InlineData(51, true, true, false)]
    [InlineData(81, true, true, true)]
    public void MainMenu_SeasonsOpenBySumOfMedals(int hearts, bool autumn, bool winter, bool spring)
    {
        // The total is split into gold slots plus a remainder: 20 gives six 3s and a 2, while for
        // 21 the Where drops the trailing 0 and leaves seven 3s.
        Save(Enumerable.Repeat(3, hearts / 3).Append(hearts % 3).Where(m => m > 0).ToArray(), new int[0]);
        Boot();
        Do("tap Play");

        // A total of 20 opens nothing, 21 opens Autumn, 51 adds Winter and 81 adds Spring. Each
        // lock overlay shows only while its button is not interactable.
        Assert.Equal(new[] { autumn, winter, spring }, new[] { "Autumn", "Winter", "Spring" }.Select(Interactable));
        Assert.Equal(new[] { !autumn, !winter, !spring }, new[] { "AutumnLock", "WinterLock", "SpringLock" }.Select(Active));
    }

    [Fact]
    public void MainMenu_PanelsOpenAndClose()
    {
        Boot();
        Do("tap Play", "wait 0.6");
        Assert.False(Active("StartMenu"));
        // Opening the levels moves the menu camera away from point A, and closing them moves it
        // back and logs Back.
        Assert.False(Get<MenuCamera>("Main Camera").camAtA);

        Do("tap CloseLevels", "wait 0.6");
        Assert.False(Active("Levels"));
        Assert.True(Active("StartMenu"));
        Assert.True(Get<MenuCamera>("Main Camera").camAtA);
        Assert.Contains("startAction(Back)", log.ToString());

        Do("tap Back", "wait 0.6", "tap Home", "wait 0.6");
        Assert.True(Active("StartMenu"));
        Assert.False(Active("Levels"));

        // The Help button is disabled while its panel is open and enabled again once the panel is
        // tapped shut.
        Do("tap Help");
        Assert.False(Active("StartMenu"));
        Assert.False(Interactable("Help"));
        Do("wait 0.6", "tap HelpPanel", "wait 0.6");
        Assert.False(Active("HelpPanel"));
        Assert.True(Interactable("Help"));

        Do("tap Reset", "tap ResetNo", "wait 0.6");
        Assert.False(Active("ResetPrompt"));
    }

    [Fact]
    public void MainMenu_ResetClearsBothFilesAndRebuildsTheButtons()
    {
        Save(new[] { 3, 2 }, new[] { 1, 1 });
        Boot();
        // Confirming the reset empties both lists, so level 1 returns to the next-level sprite.
        Do("tap Reset", "tap ResetYes", "wait 0.1");

        Assert.Equal("nextLevel", SpriteOf("1"));
        // Reloading from disk shows that both files were rewritten empty, not just the lists in
        // memory.
        XMLManager.ins.LoadGameProgress();
        XMLManager.ins.LoadTeddyProgress();
        Assert.Empty(Passed);
        Assert.Empty(Gathered);
    }

    [Fact]
    public void MainMenu_MoreAppsOpensTheStoreAndEscapeQuits()
    {
        Boot();
        Do("tap MoreApps");
        // MoreApps only logs an OpenURL to the store page, while Escape on the main menu sets
        // Application.quitting.
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", log.ToString());
        Assert.False(Application.quitting);
        Do("key Escape");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void StartMenu_PlaysMusicOpensLevelSelectAndQuits()
    {
        Boot(menuBeh: true);
        Assert.True(Playing("MenuMusic"));
        Do("tap Quit");
        Assert.True(Application.quitting);
        Assert.Contains("startAction(QuitGameClick)", log.ToString());

        // The engine is reset between the two halves because the first half has already set the
        // quitting flag.
        Engine.Reset();
        Boot(menuBeh: true);
        Do("tap Play");
        Assert.Equal("LevelSelect", Scene);
        Assert.Contains("startAction(PlayClick)", log.ToString());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Menus_ApplySavedMuteStatesAtStart(bool menuBeh)
    {
        // Both mute keys are saved as 1 before booting, so both menus must start silent and show
        // the mute sprites.
        PlayerPrefs.SetFloat("MusicMute", 1);
        PlayerPrefs.SetFloat("SoundMute", 1);
        Boot(menuBeh);

        Assert.False(AudioManager.inst.musicEnabled);
        Assert.False(AudioManager.inst.soundEnabled);
        Assert.False(Playing("MenuMusic"));
        Assert.Equal("musicmute", SpriteOf("Music"));
        Assert.Equal("soundmute", SpriteOf("Sound"));
    }

    [Fact]
    public void LevelSelect_UnlocksMarksMedalsAndLoadsLevels()
    {
        // With three levels passed, levels 1 to 4 are open and 5 is locked; Other5 mirrors button
        // 5.
        Save(new[] { 3, 2, 1 }, new[] { 1, 2 });
        Boot(menuBeh: true);
        Do("tap Play", "wait 0.1");

        Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(1, 5).Select(i => Interactable(i.ToString())));
        Assert.Equal(Interactable("5"), Interactable("Other5"));
        // Each passed level shows only its own medal marker, and unplayed level 4 shows none.
        Assert.True(Active("1Gold") && Active("2Silver") && Active("3Bronze"));
        Assert.False(Active("1Silver") || Active("4Done") || Active("4Gold"));
        Assert.Equal("9", Get<UnityEngine.UI.Text>("HeartCount").text);
        Assert.Equal("2", Get<UnityEngine.UI.Text>("TeddyCount").text);

        Do("tap 4");
        Assert.Equal("Level4", Scene);
        Assert.Contains("startAction(Level_4)", log.ToString());
    }

    [Fact]
    public void LevelSelect_PagesSlideBothWaysWithArrowsLockedAndHelpShows()
    {
        Boot(menuBeh: true);
        // While a page slides, both arrows are disabled.
        Do("tap Play", "wait 0.1", "tap leftArr");
        Assert.False(Interactable("leftArr") || Interactable("rightArr"));
        Do("wait 0.6");
        // After the slide the pages sit at -2800, and only the right arrow can be used to slide
        // back to 0.
        Assert.Equal(-2800, Find("Pages").transform.localPosition.x);
        Assert.True(Interactable("rightArr"));
        Assert.False(Interactable("leftArr"));

        Do("tap rightArr", "wait 0.6");
        Assert.Equal(0, Find("Pages").transform.localPosition.x);
        Assert.True(Interactable("leftArr"));

        Do("tap HelpLevels");
        Assert.True(Active("HelpScreen"));
        // The help screen closes after a tap, a wait and a second tap.
        Do("tap HelpScreen", "wait 0.6", "tap HelpScreen");
        Assert.False(Active("HelpScreen"));
    }

    [Fact]
    public void Audio_TogglesGateMusicAndSoundAndAreSaved()
    {
        Boot();
        Do("tap Sound");
        Assert.Equal("soundmute", SpriteOf("Sound"));
        // Muting sound saves SoundMute as 1 and silences click sounds.
        Assert.Equal(1, PlayerPrefs.GetFloat("SoundMute"));
        Do("wait 1", "tap Play");
        Assert.False(Playing("Click"));

        // Unknown sound names must not throw, and LevelMusic still plays while sound is muted,
        // because music has its own switch.
        AudioManager.inst.Play("NoSuchSound");
        AudioManager.inst.Stop("NoSuchSound");
        AudioManager.inst.PlayMusic("LevelMusic");
        Assert.True(Playing("LevelMusic"));
        AudioManager.inst.Stop("LevelMusic");
        Assert.False(Playing("LevelMusic"));

        Do("tap Music");
        Assert.False(Playing("MenuMusic"));
        Assert.Equal("musicmute", SpriteOf("Music"));
        Assert.Equal(1, PlayerPrefs.GetFloat("MusicMute"));
        Do("tap Music", "tap Sound");
        Assert.True(Playing("MenuMusic"));
        // Unmuting both sets both keys back to 0 and restarts the menu music.
        Assert.Equal(new[] { 0f, 0f }, new[] { PlayerPrefs.GetFloat("MusicMute"), PlayerPrefs.GetFloat("SoundMute") });
    }

    [Fact]
    public void Audio_MenuMusicPlaysAfterALevelWithSoundMuted()
    {
        Boot();
        // Sound is muted before entering the level, yet leaving it still swaps LevelMusic for
        // MenuMusic.
        Do("tap Sound", "tap Play", "tap 1", "wait 0.1");
        Assert.True(Playing("LevelMusic"));
        Do("tap Pause", "tap Home", "wait 0.1");

        Assert.True(Playing("MenuMusic"));
        Assert.False(Playing("LevelMusic"));
    }

    [Fact]
    public void Privacy_TextsComeFromTheResourceAndThePanelOpensLinks()
    {
        Boot();
        // The title and body text are set when the menu boots, while the panel starts hidden at
        // alpha 0.
        Assert.Equal("Privacy Policy", Get<UnityEngine.UI.Text>("PrivacyTitle").text);
        Assert.Equal("Example Studio keeps your progress on this device only.", Get<UnityEngine.UI.Text>("PrivacyText").text);
        Assert.Equal(0, Get<UnityEngine.UI.CanvasGroup>("PrivacyPanel").alpha);

        Do("tap Privacy");
        Assert.Equal(1, Get<UnityEngine.UI.CanvasGroup>("PrivacyPanel").alpha);
        // Each link only logs an OpenURL line, and closing the panel stops it from blocking
        // raycasts.
        Do("tap PrivacyLink", "tap PrivacyEmail", "tap PrivacyClose");
        Assert.Contains("OpenURL https://example.com/privacy", log.ToString());
        Assert.Contains("OpenURL mailto:privacy@example.com", log.ToString());
        Assert.False(Get<UnityEngine.UI.CanvasGroup>("PrivacyPanel").blocksRaycasts);
    }
}
