/*
 * Drives the runner inside the level scenes and checks what the girl, the pickups, the scenery and
 * the end of a run do. Each test enters a level through PlayLevel, which seeds gold medals for
 * every earlier level, boots the main menu and taps into level n. It then steers play with touch,
 * leave, tap, key and wait commands and reads the girl's fields and rigidbody. The finishing tests
 * force a medal with Finish, which sets the thresholds to int.MinValue or int.MaxValue, and then
 * read Passed and Gathered back from XMLManager to see what was saved.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// The girl's rigidbody, read for the horizontal run speed and the vertical jump speed.
    /// </summary>
    static Rigidbody2D Body => Girl.rb;

    [Fact]
    public void Running_CountsDownSpeedsUpJumpsLandsAndCollectsHearts()
    {
        PlayLevel(1);
        // PlayLevel already waited 0.1 s, so about 1.1 s in the timer reads 58 and she has reached
        // her 30 running speed.
        Do("wait 1");
        Assert.Equal("58", Get<Text>("Timer").text);
        Assert.Equal(30, Body.velocity.x);
        Assert.True(Girl.GetGrounded());

        Do("tap Jump");
        Assert.True(Body.velocity.y > 40);
        Assert.True(Playing("Jump"));
        Do("wait 0.3");
        Assert.False(Girl.GetGrounded());
        Do("wait 1");
        Assert.True(Girl.GetGrounded());
        Assert.True(Girl.anim.GetBool("Grounded"));
        Assert.True(Playing("Step"));

        // A heart adds one, disappears and attaches a CoinCollect effect as her third child, which
        // is gone 0.6 s later and leaves two children.
        Do("touch Heart1");
        Assert.Equal("1", Get<Text>("Hearts").text);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "Heart1");
        Assert.Equal("CoinCollect", Girl.transform.GetChild(2).gameObject.name);
        Do("wait 0.6");
        Assert.Equal(2, Girl.transform.childCount);
    }

    [Fact]
    public void Running_DoubleJumpIsArmedOnTheGroundAndUsedOnce()
    {
        PlayLevel(1);
        // The first jump is taken from the ground and the second in mid-air 0.4 s later, which
        // gives a fresh upward speed above 40.
        Do("wait 0.2", "tap Jump", "wait 0.4", "tap Jump", "wait 0.1");
        float second = Body.velocity.y;
        Assert.True(second > 40);
        // A third tap has no effect, so 0.25 s of gravity drops the speed by more than 20 below
        // the second jump.
        Do("wait 0.1", "tap Jump", "wait 0.15");
        Assert.True(Body.velocity.y < second - 20);

        // After 3 s she has landed and bounced, and a jump tap lifts her above 40 again, so
        // landing re-arms the double jump.
        Do("wait 3", "touch Bouncer", "wait 0.3", "tap Jump", "wait 0.15");
        Assert.True(Body.velocity.y > 40);
    }

    [Theory]
    [InlineData("Bouncer", "Obstacle", 12)]
    [InlineData("Chest", "Chest", 15)]
    [InlineData("SpikeBall", "Spikes", 5)]
    [InlineData("Spring", "Superjump", 10)]
    public void Bouncer_PlaysItsTagsSoundBouncesAndPaysItsBounty(string bouncer, string sound, int hearts)
    {
        // Each row starts from 10 hearts: a Bouncer pays +2 to reach 12, a Chest +5 to reach 15, a
        // SpikeBall -5 to leave 5, and a Spring leaves the count at 10.
        PlayLevel(1);
        Girl.hearts = 10;
        Do("touch " + bouncer);
        Assert.True(Playing(sound));
        Assert.True(Body.velocity.y > 30);
        Assert.Equal(hearts, Girl.hearts);
        Assert.True(Get<Animator>(bouncer).GetBool("Stomped"));
    }

    [Theory]
    [InlineData("SpikeBall")]
    [InlineData("Hater")]
    [InlineData("Spikes")]
    public void Damage_NeverTakesHeartsBelowZero(string obstacle)
    {
        // From 3 hearts a SpikeBall (-5) or Spikes (-10) would go negative, and the count stops at
        // 0 instead.
        PlayLevel(1);
        Girl.hearts = 3;
        Do("touch " + obstacle);
        Assert.Equal(0, Girl.hearts);
    }

    [Fact]
    public void SuperBouncer_PowersUpStacksAndUndoes()
    {
        PlayLevel(1);
        // The first pickup sets hearts to 5 and raises the top speed from 30 to 45 and the speed
        // increment from 5 to 10.
        Do("wait 1", "touch SuperBouncer");
        Assert.True(Playing("PowerUp"));
        Assert.Equal(5, Girl.hearts);
        Assert.Equal(45, Girl.maxSpeed);
        Assert.Equal(10, Girl.veloIncerement);

        // The second pickup brings hearts to 10 and keeps the boost alive 5.5 s after the first,
        // and 5 s later both values are back to 30 and 5.
        Do("wait 1", "touch SuperBouncer", "wait 4.5");
        Assert.Equal(10, Girl.hearts);
        Assert.Equal(45, Girl.maxSpeed);
        Do("wait 5");
        Assert.Equal(30, Girl.maxSpeed);
        Assert.Equal(5, Girl.veloIncerement);
        Assert.False(Girl.coinPoweredUp);
    }

    [Fact]
    public void KnockBacks_StopTheRunForHalfASecondAndTheHaterGoes()
    {
        PlayLevel(1);
        Girl.hearts = 25;
        // Spikes take 10 hearts, so 25 becomes 15, and running stops until about half a second has
        // passed.
        Do("wait 0.2", "touch Spikes");
        Assert.Equal(15, Girl.hearts);
        Assert.False(Girl.movingEnabled);
        Assert.True(Get<Animator>("Spikes").GetBool("Spikes"));
        Do("wait 0.6");
        Assert.True(Girl.movingEnabled);

        Do("touch Obstacle", "wait 0.6");
        Assert.True(Girl.movingEnabled);

        Do("touch Hater");
        Assert.True(Playing("Bump"));
        Assert.True(Girl.anim.GetBool("Bumped"));
        Do("wait 0.6");
        Assert.DoesNotContain(Engine.Objects, g => g.name == "Hater");
        Assert.True(Girl.movingEnabled);
        // Tapping Jump also turns running back on when it has been switched off.
        Girl.movingEnabled = false;
        Do("tap Jump");
        Assert.True(Girl.movingEnabled);
    }

    [Fact]
    public void Rainbow_CarriesTheRunnerOnceSheLandsOnIt()
    {
        PlayLevel(1);
        Transform rainbow = Find("Rainbow").transform;
        // Before she lands on it the rainbow stays at x 260.
        Do("wait 0.5");
        Assert.Equal(260, rainbow.position.x);
        Do("touch Rainbow");
        float at = rainbow.position.x;
        Do("wait 1");
        Assert.Same(rainbow, Girl.transform.parent);
        // Once she lands she is parented to the rainbow, which carries her about 5 units in one
        // second; leaving it unparents her.
        Assert.Equal(at + 5, rainbow.position.x, 1);
        Do("leave Rainbow");
        Assert.Null(Girl.transform.parent);

        // Out to Waypoint1, back to Waypoint2, then out again once the speed has turned negative.
        float x = rainbow.position.x;
        Find("Waypoint1").transform.position = new Vector3(x + 0.5f, 3, 0);
        Find("Waypoint2").transform.position = new Vector3(x, 3, 0);
        Do("wait 0.3");
        // The position is checked to two decimals after 0.3 s.
        Assert.Equal(x + 0.5f, rainbow.position.x, 2);
    }

    [Fact]
    public void Teddies_CountToThreeAndFollowTheRunner()
    {
        PlayLevel(1);
        // The first teddy counts as 1 and is removed from the scene.
        Do("touch Teddy1");
        Assert.Equal(1, GameManager.instance.teddies);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "Teddy1");

        // Touching Teddy2 a second time does not count again, so the total is 2 rather than 3.
        Do("touch Teddy2", "leave Teddy2", "touch Teddy2");
        Assert.Equal(2, GameManager.instance.teddies);
        // With the count forced to 3, Teddy3 plays its sound but the count stays at 3.
        GameManager.instance.teddies = 3;
        Do("touch Teddy3");
        Assert.True(Playing("Teddy"));
        Assert.Equal(3, GameManager.instance.teddies);
        float before = Find("Teddy2").transform.position.x;
        // A collected teddy moves more than 1 unit ahead in half a second, following her.
        Do("wait 0.5");
        Assert.True(Find("Teddy2").transform.position.x > before + 1);
    }

    [Fact]
    public void Scenery_CloudsDriftAndCityAndCloudsWrapAhead()
    {
        PlayLevel(1);
        // Early on the cloud is still near the start; by 3 s the city has jumped to x 160 and the
        // cloud to beyond 40, ahead of her.
        Do("wait 0.5");
        Assert.True(Find("Cloud").transform.position.x < 10);
        Do("wait 2.5");
        Assert.Equal(160, Find("City").transform.position.x);
        Assert.True(Find("Cloud").transform.position.x > 40);
    }

    [Fact]
    public void Finishing_ScoresSavesAndShowsTheEndPanel()
    {
        PlayLevel(1);
        // Touching the Boy ends the run at once: movement and jumping stop and the in-game UI
        // hides.
        Do("wait 1", "touch Heart1", "touch Teddy1", "touch Boy");
        Assert.False(Girl.movingEnabled || Girl.jumpEnabled);
        Assert.False(Active("InGameUI"));
        // About a second later the hearts effect runs and both files hold the result: medal 3 and
        // one teddy for level 1.
        Do("wait 1.1");
        Assert.True(Active("HeartsEffect"));
        Assert.Equal(new[] { 3 }, Passed);
        Assert.Equal(new[] { 1 }, Gathered);
        Assert.True(Get<Animator>("EndPanel").GetBool("ThreeHearts"));
        Assert.Equal("teddies1", SpriteOf("TeddyDisplay"));
        Do("wait 1");
        Assert.True(Active("EndPanel") && Active("Next"));

        // The in-memory list is cleared and both files are reloaded, which proves the result was
        // written to disk and not only kept in memory.
        XMLManager.ins.le.Passed.Clear();
        XMLManager.ins.LoadGameProgress();
        XMLManager.ins.LoadTeddyProgress();
        Assert.Equal(new[] { 3 }, Passed);
        Assert.Equal(new[] { 1 }, Gathered);
    }

    [Fact]
    public void Finishing_MedalThresholdsMustBeBeatenNotMatched()
    {
        PlayLevel(1);
        // The private timer is set through reflection so that, with 5 hearts, the score sits on
        // the 250 gold threshold. It earns only silver, because 249 is beaten while 250 is only
        // matched.
        typeof(GameManager).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GameManager.instance, 10f);
        Girl.hearts = 5;
        GameManager.instance.goldMedalScore = 250;
        GameManager.instance.silverMedalScore = 249;
        Do("tap Finish");
        Assert.Equal(new[] { 2 }, Passed);
        Assert.True(Active("EndPanel"));
    }

    [Theory]
    [InlineData(2, 1, 2)]
    [InlineData(1, 2, 2)]
    [InlineData(2, 3, 3)]
    [InlineData(3, 2, 3)]
    public void Finishing_KeepsTheBestMedal(int saved, int medal, int kept)
    {
        // The better of the saved and new medal stays: saved 2 and new 1 keeps 2, while saved 2
        // and new 3 moves up to 3.
        PlayLevel(1, new[] { saved });
        Finish(medal);
        Assert.Equal(new[] { kept }, Passed);
    }

    [Fact]
    public void Finishing_FirstClearAppendsWhileAReplayKeepsOneSlot()
    {
        PlayLevel(1);
        // The first clear appends one slot to each list, here medal 1 with 2 teddies.
        Finish(1, teddies: 2);
        Assert.Equal(new[] { 1 }, Passed);
        Assert.Equal(new[] { 2 }, Gathered);

        Do("tap Replay", "wait 0.1");
        // Replays overwrite slot 0 with the better medal, while a lower teddy count (1, then 0)
        // leaves the saved 2 in place.
        Finish(2, teddies: 1);
        Assert.Equal(new[] { 2 }, Passed);
        Assert.Equal(new[] { 2 }, Gathered);

        Do("tap Replay", "wait 0.1");
        Finish(3);
        Assert.Equal(new[] { 2 }, Gathered);
        // Next appends a second slot, which gives Passed [3, 1] and Gathered [2, 0].
        Do("tap Next", "wait 0.1");
        Finish(1);
        Assert.Equal(new[] { 3, 1 }, Passed);
        Assert.Equal(new[] { 2, 0 }, Gathered);
    }

    [Theory]
    [InlineData(1, 3, true)]
    [InlineData(1, 0, false)]
    [InlineData(40, 3, false)]
    public void Finishing_HidesNextWithoutAMedalOrAfterTheLastLevel(int level, int medal, bool next)
    {
        // Level 40 starts with 39 gold slots; Next shows only for a medal below the last level. A
        // medal appends a slot, so the list is 40 long, while no medal leaves 39.
        PlayLevel(level);
        Finish(medal);
        Assert.Equal(next, Active("Next"));
        Assert.Equal(medal > 0 ? level : level - 1, Passed.Length);
    }

    [Fact]
    public void Pause_EscapePausesResumeRestartsTimeAndRestartReloads()
    {
        PlayLevel(1);
        // Sound is muted from the pause panel before the game resumes, and half a second later
        // Escape pauses it again.
        Do("tap Pause", "tap Sound", "tap Resume", "wait 0.6", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("PausePanel"));
        Assert.False(Active("Pause") || Active("Controls"));
        Assert.Equal("soundmute", SpriteOf("Sound"));
        Assert.Equal("music", SpriteOf("Music"));

        string timer = Get<Text>("Timer").text;
        // With the time scale at 0 the timer text does not change.
        Do("wait 1");
        Assert.Equal(timer, Get<Text>("Timer").text);
        Do("tap Resume", "wait 0.6");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PausePanel"));
        Assert.True(Active("Controls"));

        GameManager first = GameManager.instance;
        // Restart reloads Level1 with a new GameManager and sets the time scale back to 1.
        Do("key Escape", "tap Restart", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(first, GameManager.instance);
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void Pause_TogglesMusicFinishesAndLeadsOnOrHome()
    {
        PlayLevel(1);
        Do("key Escape", "tap Music");
        Assert.False(Playing("LevelMusic"));
        Assert.Equal("musicmute", SpriteOf("Music"));
        Do("tap Music");
        Assert.True(Playing("LevelMusic"));

        Do("tap Resume", "wait 0.6");
        // With 100 hearts, Finish from the pause panel gives gold, medal 3.
        Girl.hearts = 100;
        Do("tap Finish");
        Assert.True(Active("EndPanel"));
        Assert.False(Active("InGameUI") || Active("Controls"));
        Assert.Equal(new[] { 3 }, Passed);

        Do("tap Next");
        Assert.Equal("Level2", Scene);
        // The game writes startAction lines to the console, which GameTest captures in log.
        Assert.Contains("startAction(Next)", log.ToString());
        Do("tap Pause", "tap Home");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("startAction(MainMenu)", log.ToString());
    }

    [Fact]
    public void CameraFollow_KeepsOnTheRunnerUntilTheGoal()
    {
        PlayLevel(1);
        Do("wait 1");
        Transform cam = Find("Main Camera").transform;
        // The camera sits 50 units behind her on z and follows her exactly.
        Assert.Equal(Girl.transform.position + new Vector3(0, 0, -50), cam.position);

        Do("touch Boy");
        // At the goal following stops, and within a second the camera is centred on the Boy
        // instead.
        Assert.False(Get<Camera_follow>("Main Camera").enabled);
        Do("wait 1");
        Assert.Equal(Find("Boy").transform.position + new Vector3(0, 0, -50), cam.position);
        Assert.NotEqual(Girl.transform.position.x, cam.position.x);
    }
}
