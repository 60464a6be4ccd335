// The console host's scene layouts: what each scene of the game would hold, the host's part and no
// more (objects, the fields that a scene sets, buttons wired to the methods that they call, tags,
// blank named sprites and clips, and the animation events that the scripts expect).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Boot hooks Lay to sceneLoaded, so every load ends in Lay, whether it is the first one or one a
/// script asks for. Lay adds an EventSystem, builds the layout that the scene's name picks with
/// every root left inactive by Obj, and only then activates the roots, so no script runs before its
/// fields are set.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer number of the ground; Level sets the runner's isWalkable to 1 &lt;&lt; 8 = 256, a mask
    /// with only this layer's bit set.
    /// </summary>
    public const int Walkable = 8;

    /// <summary>MainMenu, Level1 … Level40 (build index = level number), LevelSelect, loading.</summary>
    public static readonly string[] BuildList = new[] { "MainMenu" }.Concat(Enumerable.Range(1, 40).Select(i => "Level" + i)).Concat(new[] { "LevelSelect", "loading" }).ToArray();

    /// <summary>
    /// Managers builds one Sound per name; Status lists those whose source is playing.
    /// </summary>
    public static readonly string[] SoundNames = { "MenuMusic", "LevelMusic", "Click", "Step", "Jump", "Collect", "Kiss", "LevelFinish", "Gold", "Silver", "Bronze", "Superjump", "Chest", "Spikes", "Obstacle", "PowerUp", "Bump", "Teddy" };

    /// <summary>Set when a scene has been laid out; the host then runs its first frame.</summary>
    public static bool Loaded;

    /// <summary>
    /// Set only by Boot and read on every MainMenu layout, so a later return to MainMenu is built
    /// in the same form as the first.
    /// </summary>
    static bool menuBeh;
    /// <summary>
    /// Roots built during one Lay, each paired with the active state it should end with; Lay
    /// activates them and then empties the list.
    /// </summary>
    static readonly List<(GameObject go, bool active)> roots = new List<(GameObject, bool)>();

    /// <summary>Starts at scene MainMenu, built around MenuBeh.cs or around MainMenu.cs.</summary>
    public static void Boot(bool withMenuBeh)
    {
        menuBeh = withMenuBeh;
        Engine.buildList = BuildList;
        // Removing the handler first keeps a single subscription if Boot runs again; two
        // subscriptions would lay every scene out twice.
        SceneManager.sceneLoaded -= Lay;
        SceneManager.sceneLoaded += Lay;
        // This only records build index 0, MainMenu, as pending. The zero-length frame below
        // applies it at its end, which raises sceneLoaded and so runs Lay. With no time passing,
        // no fixed step runs.
        SceneManager.LoadScene(0);
        Engine.Frame(0);
    }

    static void Lay(Scene scene, LoadSceneMode mode)
    {
        // The host's Settle clears this and runs a frame; a load during that frame sets it again,
        // so settling goes on until a frame loads nothing.
        Loaded = true;
        // A load removes every root that is not kept, so each layout needs its own EventSystem;
        // Tap makes no button react while EventSystem.current is null.
        Obj("EventSystem").AddComponent<EventSystem>();
        switch (scene.name)
        {
            case "MainMenu":
                // Only the MainMenu layout creates the managers; other scenes find them only if
                // they outlive the load, and Status copes with AudioManager.inst being null.
                Managers();
                if (menuBeh)
                {
                    StartMenu();
                }
                else
                {
                    MainMenuScene();
                }
                break;
            case "LevelSelect":
                LevelSelect();
                break;
            case "loading":
                Obj("Loading").AddComponent<LoadingControl>();
                break;
            // Every other name in the build list, Level1 to Level40, gets the one level layout.
            default:
                Level();
                break;
        }
        // Objects are built inactive, their fields set as a scene sets them, and then activated.
        foreach ((GameObject go, bool active) in roots)
        {
            // A root queued as inactive, as Prefabs is, stays inactive here, and its children with
            // it.
            go.SetActive(active);
        }
        // Emptied so that the next Lay does not activate this scene's roots again.
        roots.Clear();
    }

    /// <summary>
    /// A root is deactivated and queued for Lay to activate. A child takes its active state at
    /// once, because the inactive root keeps it out of the hierarchy anyway. x and y are set after
    /// parenting, so they are relative to the parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add((go, active));
        }
        else
        {
            go.transform.parent = parent.transform;
            go.SetActive(active);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The Image gets a sprite named after the button, which show prints. onClick may be null:
    /// MainMenu's level buttons get their listener afterwards, and the season buttons get none.
    /// </summary>
    static Button Btn(string name, GameObject parent, Action onClick, bool interactable = true)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>().sprite = new Sprite(name);
        Button b = go.AddComponent<Button>();
        b.interactable = interactable;
        if (onClick != null)
        {
            b.onClick.AddListener(onClick);
        }
        return b;
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>An animator whose clip for trigger sends each message after seconds.</summary>
    static Animator Anim(GameObject go, string trigger = null, float seconds = 0, params string[] messages)
    {
        // With a null trigger, the events belong to the clip that Engine.Activated schedules each
        // time the object becomes active; with no messages, no event is added.
        Animator a = go.AddComponent<Animator>();
        foreach (string m in messages)
        {
            a.AddEvent(trigger, seconds, m);
        }
        return a;
    }

    /// <summary>
    /// A root at (x, y) with a collider. With a trigger collider, the host's touch and leave send
    /// OnTriggerEnter2D and OnTriggerExit2D. With a solid one, touch sends OnCollisionEnter2D and
    /// leave sends nothing.
    /// </summary>
    static GameObject Body(string name, float x, float y, bool trigger, string tag = "Untagged")
    {
        GameObject go = Obj(name, null, true, x, y);
        go.tag = tag;
        go.AddComponent<Collider2D>().isTrigger = trigger;
        return go;
    }

    static void Managers()
    {
        AudioManager am = Obj("AudioManager").AddComponent<AudioManager>();
        // Each clip is given a length of 1, and volume and pitch of 1; Loop is set only for
        // MenuMusic and LevelMusic, the two names ending in Music.
        am.sounds = SoundNames.Select(n => new Sound { name = n, clip = new AudioClip(n) { length = 1 }, volume = 1, pitch = 1, Loop = n.EndsWith("Music") }).ToArray();
        // The four sprites AudioManager is given for its buttons; MuteButtons starts the buttons
        // on the ones named music and sound.
        am.soundmute = new Sprite("soundmute");
        am.sound = new Sprite("sound");
        am.musicmute = new Sprite("musicmute");
        am.music = new Sprite("music");
        Obj("XMLManager").AddComponent<XMLManager>();
        Obj("ZenvirixCMS").AddComponent<ZenvirixCMS>();
    }

    static GameObject[] MuteButtons(GameObject parent, Action music, Action sound)
    {
        Button m = Btn("Music", parent, music);
        m.tag = "MusicBtn";
        // Btn named the sprite Music after the button; it is replaced with the name that
        // AudioManager holds, and the same happens for Sound below.
        m.GetComponent<Image>().sprite = new Sprite("music");
        Button s = Btn("Sound", parent, sound);
        s.tag = "SoundBtn";
        s.GetComponent<Image>().sprite = new Sprite("sound");
        // The order, music then sound, is what callers read as index 0 and 1.
        return new[] { m.gameObject, s.gameObject };
    }

    static void Privacy(GameObject parent)
    {
        GameObject panel = Obj("PrivacyPanel", parent);
        // The panel itself holds the loader and the CanvasGroup given to it, whose alpha show
        // prints.
        PrivacyPolicyLoader p = panel.AddComponent<PrivacyPolicyLoader>();
        p.privacyPanel = panel.AddComponent<CanvasGroup>();
        p.contentHolder = Obj("PrivacyContent", panel);
        p.privacyPolicyTitleText = Txt("PrivacyTitle", p.contentHolder);
        p.privacyPolicyText = Txt("PrivacyText", p.contentHolder);
        // The link and email buttons each carry a Text as well, and those Text components are what
        // the loader's fields get.
        p.privacyPolicyLink = Btn("PrivacyLink", p.contentHolder, p.GoToSitePrivacyPolicy).gameObject.AddComponent<Text>();
        p.privacyPolicyEmail = Btn("PrivacyEmail", p.contentHolder, p.GoToEmail).gameObject.AddComponent<Text>();
        Btn("PrivacyClose", panel, p.DisablePanel);
        // The opening button sits on the parent, outside the panel, while the close button sits
        // inside it.
        Btn("Privacy", parent, p.EnablePanel);
    }

    /// <summary>A help panel that is itself a button; it turns clickable once its opening clip has played.</summary>
    static GameObject Help(string name, GameObject parent, Action<HelpControl> onClick)
    {
        // Built inactive, with a button that is not interactable, so a tap prints that it does not
        // react. The clip that plays on activation sends ActivateButton after 0.5 s, and the
        // Closing trigger sends Deactivate after 0.5 s.
        GameObject go = Obj(name, parent, false);
        HelpControl h = go.AddComponent<HelpControl>();
        go.AddComponent<Button>().interactable = false;
        // The listener hands its own HelpControl to onClick; the MainMenu form ignores it and
        // calls CloseHelp, and the LevelSelect form calls its Deactivate.
        go.GetComponent<Button>().onClick.AddListener(() => onClick(h));
        Anim(go, null, 0.5f, "ActivateButton").AddEvent("Closing", 0.5f, "Deactivate");
        return go;
    }

    /// <summary>The start menu of the MenuBeh form.</summary>
    static void StartMenu()
    {
        GameObject canvas = Obj("Canvas");
        MenuBeh menu = canvas.AddComponent<MenuBeh>();
        // AudioManager.inst is read only when a mute button is tapped, since the AudioManager
        // object is still inactive during layout.
        MuteButtons(canvas, () => AudioManager.inst.Music(), () => AudioManager.inst.Sound());
        Btn("Play", canvas, menu.PlayGame);
        Btn("Quit", canvas, menu.QuitGame);
        Privacy(canvas);
    }

    static void MainMenuScene()
    {
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // MenuCamera's pos2 is a bare root 20 units right of the origin.
        cam.AddComponent<MenuCamera>().pos2 = Obj("CameraAtLevels", null, true, 20, 0);

        GameObject canvas = Obj("Canvas");
        MainMenu m = canvas.AddComponent<MainMenu>();
        GameObject[] mute = MuteButtons(canvas, m.Music, m.Sound);
        m.musicBtn = mute[0];
        m.soundBtn = mute[1];

        m.startMenu = Obj("StartMenu", canvas);
        m.startMenu.AddComponent<StartMenuControl>();
        // The Closing trigger sends Deactivate 0.5 s later.
        Anim(m.startMenu, "Closing", 0.5f, "Deactivate");
        Btn("Play", m.startMenu, m.Play);
        m.helpBtn = Btn("Help", m.startMenu, m.ShowHelp);
        Btn("MoreApps", m.startMenu, m.MoreApps);
        Btn("Reset", m.startMenu, m.OpenResetPrompt);
        Btn("Back", m.startMenu, () => m.Back(m.startMenu));

        // Starts inactive; its Back trigger sends Deactivate after 0.5 s, and that Animator is
        // kept as levelAnim.
        m.levels = Obj("Levels", canvas, false);
        m.levels.AddComponent<LevelsControl>();
        m.levelAnim = Anim(m.levels, "Back", 0.5f, "Deactivate");
        Btn("CloseLevels", m.levels, m.CloseLevels);
        Btn("Home", m.levels, () => m.ActivateMenu(m.startMenu));
        // The season buttons start not interactable and have no listener, so taps on them print
        // that they do not react unless a script changes that.
        m.autumn = Btn("Autumn", m.levels, null, false);
        m.winter = Btn("Winter", m.levels, null, false);
        m.spring = Btn("Spring", m.levels, null, false);
        // AutumnLock goes to elevenToTwentyLock, WinterLock to twentyOneToThirtyLock, and
        // SpringLock to thirtyOneToFourtyLock.
        m.elevenToTwentyLock = Obj("AutumnLock", m.levels);
        m.twentyOneToThirtyLock = Obj("WinterLock", m.levels);
        m.thirtyOneToFourtyLock = Obj("SpringLock", m.levels);
        m.notYetUnlockedSprite = new Sprite("locked");
        m.nextLevel = new Sprite("nextLevel");
        m.achievements = Enumerable.Range(1, 3).Select(i => new Sprite("medal" + i)).ToList();
        // Four teddy sprites, teddies0 to teddies3, against three medal sprites, medal1 to medal3.
        m.teddiesprites = Enumerable.Range(0, 4).Select(i => new Sprite("teddies" + i)).ToList();
        m.levelButtons = new List<GameObject>();
        m.levelTeddies = new List<GameObject>();
        for (int i = 1; i <= 40; i++)
        {
            // The buttons are named 1 to 40, so tap 7 reaches level 7's button; each starts on the
            // locked sprite.
            Button b = Btn(i.ToString(), m.levels, null);
            // b is declared inside the loop body, so each listener passes its own button, not the
            // last one built.
            b.onClick.AddListener(() => m.LoadLevel(b.gameObject));
            b.GetComponent<Image>().sprite = m.notYetUnlockedSprite;
            m.levelButtons.Add(b.gameObject);
            // levelTeddies[i - 1] pairs with levelButtons[i - 1]; for i = 1 both sit at index 0.
            // The teddies object is a child of its button and gets a bare Image.
            m.levelTeddies.Add(Obj("Teddies" + i, b.gameObject));
            m.levelTeddies[i - 1].AddComponent<Image>();
        }

        m.helpPanel = Help("HelpPanel", canvas, h => m.CloseHelp());
        m.resetPanel = Obj("ResetPrompt", canvas, false);
        ResetPrompt prompt = m.resetPanel.AddComponent<ResetPrompt>();
        Anim(m.resetPanel, "Closes", 0.5f, "Disable");
        Btn("ResetYes", m.resetPanel, m.ResetProgress);
        // ResetNo closes through the prompt itself; the prompt's Closes trigger sends Disable
        // after 0.5 s.
        Btn("ResetNo", m.resetPanel, prompt.Close);
        Privacy(canvas);
    }

    static void LevelSelect()
    {
        GameObject canvas = Obj("Canvas");
        GameObject pages = Obj("Pages", canvas);
        // The LevelManager sits on Pages, the parent of the first button list.
        LevelManager lm = pages.AddComponent<LevelManager>();
        lm.level1Buttons = new List<Button>();
        lm.level2Buttons = new List<Button>();
        // The second list is the same forty levels in another layout, kept hidden here.
        GameObject other = Obj("OtherLayout", canvas, false);
        for (int i = 1; i <= 40; i++)
        {
            // Each level gets two buttons that load it; level 7 gets 7 and Other7.
            lm.level1Buttons.Add(LevelButton(i.ToString(), pages, lm, i));
            lm.level2Buttons.Add(LevelButton("Other" + i, other, lm, i));
        }
        lm.leftArr = Btn("leftArr", canvas, lm.NextLevelsPanel);
        // The right arrow starts not interactable; the left arrow calls NextLevelsPanel and the
        // right one PreviousLevelsPanel.
        lm.rightArr = Btn("rightArr", canvas, lm.PreviousLevelsPanel, false);
        // Once interactable, tapping the help screen closes it through its own HelpControl.
        lm.helpScreen = Help("HelpScreen", canvas, h => h.Deactivate());
        Btn("HelpLevels", canvas, lm.OpenHelpScreen);
        lm.heartText = Txt("HeartCount", canvas);
        lm.teddyText = Txt("TeddyCount", canvas);
    }

    /// <summary>Children: label, done mark, then the bronze, silver and gold marks that a medal shows.</summary>
    static Button LevelButton(string name, GameObject parent, LevelManager lm, int level)
    {
        // The lambda captures level, so the button for 12 loads level 12 whatever its name.
        Button b = Btn(name, parent, () => lm.LoadLevel(level));
        foreach (string part in new[] { "Label", "Done", "Bronze", "Silver", "Gold" })
        {
            // Label and Done are built active, and the three medal marks inactive.
            Obj(name + part, b.gameObject, part == "Label" || part == "Done");
        }
        return b;
    }

    /// <summary>One layout for all 40 levels: a gold run must finish within 5 s, a bronze within 15 s.</summary>
    static void Level()
    {
        // The camera starts at the origin; Camera_follow then puts it on the runner at its offset
        // each LateUpdate.
        GameObject cam = Obj("Main Camera", null, true, 0, 0);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 10;
        Camera_follow follow = cam.AddComponent<Camera_follow>();

        // Ground is 2200 wide and centred at x 1000, so it spans x −100 to 2100. It is 2 high and
        // centred at y −2, so its top is at y −1, where a 2-high Girl centred at y 0 has her feet.
        GameObject ground = Body("Ground", 1000, -2, false);
        ground.transform.localScale = new Vector3(2200, 2, 1);
        ground.layer = Walkable;

        // Tagged Player, the tag the host's touch and leave use to find the runner.
        GameObject girl = Body("Girl", 0, 0, false, "Player");
        girl.transform.localScale = new Vector3(1, 2, 1);
        GirlController g = girl.AddComponent<GirlController>();
        g.rb = girl.AddComponent<Rigidbody2D>();
        g.rb.gravityScale = 10;
        // The FinishedLevel trigger sends SpawnHearts one second later.
        g.anim = Anim(girl, "FinishedLevel", 1, "SpawnHearts");
        // GroundCheck and CeilingCheck sit one unit below and above the Girl's centre, in local
        // coordinates.
        g.groundCheck = Obj("GroundCheck", girl, true, 0, -1);
        g.ceilingCheck = Obj("CeilingCheck", girl, true, 0, 1);
        g.isWalkable = 1 << Walkable;
        follow.player = girl.transform;

        // Prefabs stays inactive, so its children are templates whose Destroyer never runs: Engine
        // calls only behaviours in objects active in the hierarchy.
        GameObject prefabs = Obj("Prefabs", null, false);
        g.coinCollect = Obj("CoinCollect", prefabs);
        g.coinCollect.AddComponent<Destroyer>().timeToDie = 0.5f;
        g.heartsPf = Obj("HeartsEffect", prefabs);
        g.heartsPf.AddComponent<Destroyer>().timeToDie = 2;

        GameObject canvas = Obj("Canvas");
        UIController ui = canvas.AddComponent<UIController>();
        ui.coinsAndTime = Obj("InGameUI", canvas);
        g.heartText = Txt("Hearts", ui.coinsAndTime, "0");
        GameManager gm = Obj("GameManager").AddComponent<GameManager>();
        gm.timerTxt = Txt("Timer", ui.coinsAndTime, "60");
        ui.optionsButton = Btn("Pause", ui.coinsAndTime, ui.PauseGame).gameObject;
        ui.controlPanel = Obj("Controls", canvas);
        Btn("Jump", ui.controlPanel, g.Jump);
        Btn("Finish", ui.controlPanel, ui.Finish);

        ui.optionsPanel = Obj("PausePanel", canvas, false);
        ui.optionsPanel.AddComponent<PauseMenuController>();
        // The Close trigger sends TimeScaleSetting and then Disable, both 0.5 s in. Engine.Frame
        // gives animators the unscaled frame length, so this clip plays out even while
        // Time.timeScale is 0.
        Anim(ui.optionsPanel, "Close", 0.5f, "TimeScaleSetting", "Disable");
        Btn("Resume", ui.optionsPanel, ui.ResumeGame);
        Btn("Restart", ui.optionsPanel, ui.RestartLevel);
        Btn("Home", ui.optionsPanel, ui.MainMenu);
        GameObject[] mute = MuteButtons(ui.optionsPanel, ui.Music, ui.Sound);
        ui.musicButton = mute[0];
        ui.soundButton = mute[1];

        ui.levelCompletePanel = Obj("EndPanel", canvas, false);
        // An Animator with no events, given to GameManager.
        gm.anim = Anim(ui.levelCompletePanel);
        gm.nextLvlBtn = Btn("Next", ui.levelCompletePanel, ui.NextLevel).gameObject;
        Btn("Replay", ui.levelCompletePanel, ui.RestartLevel);
        Btn("Menu", ui.levelCompletePanel, ui.MainMenu);
        gm.teddieDisplay = Obj("TeddyDisplay", ui.levelCompletePanel).AddComponent<Image>();
        gm.teddySprites = Enumerable.Range(0, 4).Select(i => new Sprite("teddies" + i)).ToList();
        gm.player = girl;
        gm.goldMedalScore = 1100;
        gm.silverMedalScore = 1000;
        gm.bronzeMedalScore = 900;

        // Boy is a trigger at x 600, so touch sends OnTriggerEnter2D to both sides; its Kissed
        // trigger sends EnableMenu after 1 s.
        GameObject boy = Body("Boy", 600, 0, true);
        LevelGoalControl goal = boy.AddComponent<LevelGoalControl>();
        goal.endGameUI = ui.levelCompletePanel;
        goal.inGameUI = ui.coinsAndTime;
        boy.AddComponent<BoyControl>();
        Anim(boy, "Kissed", 1, "EnableMenu");

        for (int i = 1; i <= 3; i++)
        {
            // Hearts at x 20, 40 and 60 and y 1, tagged Heart, all triggers.
            Body("Heart" + i, 20 * i, 1, true, "Heart");
        }
        // These differ only in name, tag, bounty and x (100, 120, 140, 160). Touch moves an object
        // to the runner's front anyway, so x only sets where it waits until then.
        Bouncer("Bouncer", "Untagged", 2, 100);
        Bouncer("Chest", "Chest", 5, 120);
        Bouncer("SpikeBall", "Spikes", -5, 140);
        Bouncer("Spring", "SuperJump", 0, 160);
        GameObject super = Body("SuperBouncer", 180, -0.5f, false);
        SuperBouncer sb = super.AddComponent<SuperBouncer>();
        sb.bounty = 5;
        // Force 60, against the 40 that every plain bouncer gets.
        sb.bounceForce = 60;
        sb.anim = Anim(super);
        GameObject hater = Body("Hater", 200, -0.5f, false);
        hater.AddComponent<HaterControl>();
        // The Bounced trigger sends Destroyer after 0.3 s.
        Anim(hater, "Bounced", 0.3f, "Destroyer");
        Body("Obstacle", 220, -0.5f, false).AddComponent<ObsticleControl>();
        GameObject spikes = Body("Spikes", 240, -0.5f, false);
        spikes.AddComponent<SpikesControl>();
        Anim(spikes);

        GameObject rainbow = Body("Rainbow", 260, 3, true);
        RainbowScript rs = rainbow.AddComponent<RainbowScript>();
        // Two waypoints, at x 280 and at x 260, the Rainbow's own starting point.
        rs.waypoints = new[] { Obj("Waypoint1", null, true, 280, 3).transform, Obj("Waypoint2", null, true, 260, 3).transform };
        rs.speed = 5;

        Body("Teddy1", 300, 1, true).AddComponent<Teddy>();
        for (int i = 2; i <= 3; i++)
        {
            // Teddy2 sits at x 340 with xPlacement −3, and Teddy3 at x 360 with xPlacement −4;
            // Teddy1, at x 300, uses the Teddy script instead.
            TeddyControl t = Body("Teddy" + i, 300 + 20 * i, 1, true).AddComponent<TeddyControl>();
            t.xPlacement = -1 - i;
            t.yPlacement = 1;
        }

        GameObject clouds = Obj("Clouds");
        // Placed relative to Clouds, which sits at the origin.
        Obj("Cloud", clouds, true, 10, 8).AddComponent<Cloud>();
        GameObject city = Obj("City", null, true, 0, 4);
        city.transform.localScale = new Vector3(40, 10, 1);
        city.AddComponent<SpriteRenderer>();
        city.AddComponent<City>();
    }

    static void Bouncer(string name, string tag, int bounty, float x)
    {
        GameObject go = Body(name, x, -0.5f, false, tag);
        BouncerScript b = go.AddComponent<BouncerScript>();
        b.bounty = bounty;
        // Every plain bouncer gets the same force of 40, sits at y −0.5 and is solid.
        b.bounceForce = 40;
        b.anim = Anim(go);
    }
}
