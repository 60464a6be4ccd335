/*
 * Checks how ZenvirixCMS answers the messages that the phone's native side sends. Each test boots
 * the game through the GameTest base and feeds it command strings with Do. It then asserts on the
 * captured log, the current scene, static flags on ZenvirixCMS and the state of input.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CmsTests : GameTest
{
    [Fact]
    public void Cms_HandlesEveryMessageFromThePhone()
    {
        Boot();
        // Boot alone must already have asked the phone for its native id. The stub's GetStatic
        // returns an object named after the field, currentActivity, so that object's Call logs
        // currentActivity.getNativeId().
        Assert.Contains("currentActivity.getNativeId()", log.ToString());
        Do("native onCMSReady true", "native BannerAlert Ready", "native NativeAdsResults placement-7",
            "native RewardFinished 5", "native CurrentTime 05.03.2021 14:07:09", "native ValueFromServer opt#dailyReward#5",
            "native isActionLoadedResult NotReady#video", "native InAppPurchased RemoveAds", "native PriceInApp 1$");
        Assert.True(ZenvirixCMS.cmsReady && ZenvirixCMS.bannerReady);
        Assert.Equal("placement-7", ZenvirixCMS.Instance.placementId);
        string printed = log.ToString();
        Assert.Contains("Reward finnished Nagrade : 5", printed);
        Assert.Contains("Trenutno vreme na serveru je: ", printed);
        Assert.Contains("i field:dailyReward sa servera je: 5", printed);
        Assert.Contains("Action sa imenom: video nije dostupan", printed);
        Assert.Contains("InAppPurchased: RemoveAds", printed);

        Do("native onCMSReady false");
        Assert.False(ZenvirixCMS.cmsReady);
        Do("native isActionLoadedResult Ready#reward");
        Assert.Contains("currentActivity.startAction(Reward)", log.ToString());
    }

    [Fact]
    public void Cms_LoadingGoesStraightToTheTargetOrWaitsForTheAd()
    {
        Boot();
        Do("native AdDidWait");
        Assert.Equal("MainMenu", Scene);

        ZenvirixCMS.Instance.InitializeLoading("Level1", "Level_1", false);
        Do("wait 0.02");
        Assert.Equal("Level1", Scene);

        ZenvirixCMS.Instance.InitializeLoading("Level2", "Level_2", true);
        // With the ad flag set, half a second on the game still sits in the loading scene after
        // asking the phone to start the Level_2 action; only AdDidWait moves it on.
        Do("wait 0.5");
        Assert.Equal("loading", Scene);
        Assert.Contains("currentActivity.startAction(Level_2)", log.ToString());
        Do("native AdDidWait");
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void Cms_BlocksAndUnblocksInput()
    {
        Boot();
        Do("native TurnOffUserInteraction", "native TurnOffUserInteraction");
        // While input is off, EventSystem.current is null and touchCount is 0, so neither the tap
        // on Play nor Escape has any effect.
        Assert.Null(EventSystem.current);
        Assert.Equal(0, Input.touchCount);
        Do("tap Play", "key Escape");
        Assert.False(Active("Levels"));
        Assert.False(Application.quitting);

        Do("native TurnOnUserInteraction", "tap Play");
        Assert.True(Active("Levels"));
        Do("key Escape");
        Assert.True(Application.quitting);
    }
}
