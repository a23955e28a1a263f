/*
 * Drives the menu, map-select, daily-gift, shop, start-ninja and spin-wheel behaviours through the
 * GameTest harness. Each fact loads or builds a scene and advances it with Engine.Step or
 * Engine.Run. It then asserts on saved ES2 keys, DBManager funds, the loaded level name and lines
 * captured in Log. Saved keys survive scene loads within a fact, so several facts load Start twice
 * to see how a relaunch treats values stored after the first launch. The helpers LoadStart,
 * SelectMap, Gift, Shop and Spin build the shared fixtures, and the facts call them before
 * touching the objects they return.
 */
using System;
using System.Linq;
using MadLevelManager;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuJobsTests : GameTest
{
    /// <summary>
    /// Loads Start and steps once, so the scene's startup code has run before any assertion reads
    /// saved keys or objects.
    /// </summary>
    void LoadStart()
    {
        Engine.LoadScene("Start");
        Engine.Step();
    }

    [Fact]
    public void FirstLaunchSavesDefaultsOnceAndTheStartPackButtonHidesOncePaid()
    {
        LoadStart();
        // A fresh launch stores 3 lives. Lives saved as 5 are still 5 after the relaunch, so the
        // default is not rewritten over an existing value.
        Assert.Equal(3, ES2.Load<int>("KeyLive"));
        Assert.True(Find("StartPackButton").activeSelf);
        ES2.Save(5, "KeyLive");
        ES2.Save(true, "KeyStartedPack");
        LoadStart();
        Assert.Equal(5, ES2.Load<int>("KeyLive"));
        // Once KeyStartedPack is true, the button is expected to be absent from the scene, not
        // merely inactive.
        Assert.Null(Find("StartPackButton"));
    }

    [Fact]
    public void MenuTracksTheOpeningAndPlayLoadsSelectMap()
    {
        LoadStart();
        Assert.Contains("Analytics: start tracking", Log);
        // ClickPlay's scene change only shows after the following step.
        UnityEngine.Object.FindObjectOfType<Menu>().ClickPlay();
        Engine.Step();
        Assert.Equal("SelectMap", Application.loadedLevelName);
    }

    [Fact]
    public void CountStarShowsFundsAndTheStarsAcquired()
    {
        DBManager.SetFunds("coins", 120);
        DBManager.SetFunds("gems", 7);
        MadLevelProfile.SetLevelBoolean("Level 01", "star_1", true);
        MadLevelProfile.SetLevelBoolean("Level 01", "star_3", true);
        MadLevelProfile.SetLevelBoolean("Level 02", "star_2", true);
        LoadStart();
        var count = UnityEngine.Object.FindObjectOfType<CountStar>();
        // Three stars across two levels (Level 01 star_1 and star_3, Level 02 star_2) give "x3".
        // Funds are shown as bare numbers.
        Assert.Equal(("x3", "120", "7"), (count.TextStar.text, count.TextGold.text, count.TextGem.text));
        // Matches the five levels reported by map select at three stars each: 5 × 3 = 15.
        Assert.Equal(15, CountStar.CountAvailableStars("AllMapNinja"));
    }

    [Fact]
    public void SelectScarfShowsOnlyTheSavedScarf()
    {
        ES2.Save(2, "KeyTrail");
        var select = Make<SelectScarf>("Scarves");
        // The step after the assignment lets the component's startup read KeyTrail 2, so only
        // element 2 of the six stays active.
        select.ScarfNinja = Enumerable.Range(0, 6).Select(i => Scenes.Make("Scarf" + i)).ToArray();
        Engine.Step();
        Assert.Equal(new[] { false, false, true, false, false, false }, select.ScarfNinja.Select(s => s.activeSelf));
    }

    [Fact]
    public void SoundsPlayUnlessAudioIsOff()
    {
        // playSfx logs its effect sound and its background music with the camera object's name,
        // while playSfxNoDestroy logs only its own sound.
        Engine.Build(() =>
        {
            var sfx = Scenes.Make("Sfx").AddComponent<playSfx>();
            sfx.SoundID = "Click";
            sfx.BgMusicID = "Theme";
            sfx.CamTranform = Scenes.Make("Cam").transform;
            Scenes.Make("Once").AddComponent<playSfxNoDestroy>().SoundID = "Whoosh";
        });
        Engine.Step();
        Assert.Contains("Sound: Click", Log);
        Assert.Contains("Sound: Theme on Cam", Log);
        Assert.Contains("Sound: Whoosh", Log);
        Engine.Build(() =>
        {
            // With an object tagged AudioOff in the scene, a playSfxNoDestroy created afterwards
            // logs nothing.
            Scenes.Make("Off", tag: "AudioOff");
            Scenes.Make("Muted").AddComponent<playSfxNoDestroy>().SoundID = "Muted";
        });
        Engine.Step();
        Assert.DoesNotContain("Sound: Muted", Log);
    }

    [Fact]
    public void GotoGoesThroughLoadingAfterAFifthOfASecondAndFromTheShopStraightToStart()
    {
        LoadStart();
        UnityEngine.Object.FindObjectOfType<MenuControl>().Goto("Level 02");
        Engine.Step();
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<LoadingControl>());
        // The scene is still Start after 0.15 s and is Level 02 after 0.25 s, so the switch
        // happens between those times, by way of a LoadingControl.
        Engine.Run(0.15f);
        Assert.Equal("Start", Application.loadedLevelName);
        Engine.Run(0.1f);
        Assert.Equal("Level 02", Application.loadedLevelName);
        // When Goto is called from the Shop scene it goes straight to Start after one step, with
        // no loading delay.
        Engine.LoadScene("Shop");
        Make<MenuControl>("Menu").Goto("Level 03");
        Engine.Step();
        Assert.Equal("Start", Application.loadedLevelName);
    }

    [Fact]
    public void RestartLoadNextAndLevelSelectPickTheirLevels()
    {
        LoadStart();
        // Dead mode with zero dead-mode lives makes RestartGame pick Level 01, refill
        // KeyDeadModeLive to 3 and set KeyCurrentLevel to 1.
        ES2.Save(true, "KeyDeadMode");
        ES2.Save(0, "KeyDeadModeLive");
        Engine.LoadScene("Level 03");
        var menu = Make<MenuControl>("Menu");
        menu.RestartGame();
        Assert.Equal(("Level 01", 3, 1), (LoadingControl._LevelName, ES2.Load<int>("KeyDeadModeLive"), ES2.Load<int>("KeyCurrentLevel")));
        ES2.Save(false, "KeyDeadMode");
        // Outside dead mode, RestartGame picks the current scene, Level 03.
        menu.RestartGame();
        Assert.Equal("Level 03", LoadingControl._LevelName);
        menu.LoadNext();
        Assert.Equal("Level 04", LoadingControl._LevelName);
        // LoadNext goes from Level 03 to Level 04, but from Level 05 it picks LevelSelect instead
        // of a sixth level.
        Engine.LoadScene("Level 05");
        Make<MenuControl>("Menu").LoadNext();
        Assert.Equal("LevelSelect", LoadingControl._LevelName);
        // LoadLevelSelect ends on the Start scene within 0.3 s.
        Make<MenuControl>("Menu").LoadLevelSelect();
        Engine.Run(0.3f);
        Assert.Equal("Start", Application.loadedLevelName);
    }

    [Fact]
    public void TestScreensLoadTheirScenes()
    {
        Make<BetaTest>("Beta").LoadTestMap();
        Engine.Step();
        Assert.Equal("TestMap", Application.loadedLevelName);
        Make<BetaTest>("Beta").LoadTestEnemy();
        Engine.Step();
        Assert.Equal("TestEnemy", Application.loadedLevelName);
        Make<TestMap>("Test").OpenOldScreenNoBGR();
        Engine.Step();
        Assert.Equal("OldScreenNoBGR", Application.loadedLevelName);
    }

    /// <summary>
    /// Builds a ControlSelectMap with a Text on the same object, a camera, and three maps at x = 0,
    /// 10 and 20. The step lets its startup fill the info text before the map is returned.
    /// </summary>
    ControlSelectMap SelectMap()
    {
        ControlSelectMap map = null;
        Engine.Build(() =>
        {
            map = Scenes.Make("SelectMap").AddComponent<ControlSelectMap>();
            map.txtInforMap = map.gameObject.AddComponent<Text>();
            map.CameraMap = Scenes.Make("MapCamera").transform;
            for (int i = 0; i < 3; i++) map.ListMap.Add(Scenes.Make("Map" + i, 10 * i).transform);
        });
        Engine.Step();
        return map;
    }

    [Fact]
    public void MapSelectShowsTheGroupAndStepsTheCameraWithinItsMaps()
    {
        // Completing Level 01 with one star makes the group report 2 unlocked levels and 1
        // acquired star out of 15.
        MadLevelProfile.SetCompleted("Level 01", true);
        MadLevelProfile.SetLevelBoolean("Level 01", "star_1", true);
        var map = SelectMap();
        Assert.Equal("Levels: 5, Unlocked: 2\n Stars: 15, Acquired: 1", map.txtInforMap.text);
        // Left on the first map keeps idMap at 0. Right then selects Map1 and shows its name.
        map.ClickButtonLeft();
        Assert.Equal(0, map.idMap);
        map.ClickButtonRight();
        Assert.Equal("Map1", map.txtInforMap.text);
        // After 1.1 s the camera has moved to Map1's x of 10.
        Engine.Run(1.1f);
        Assert.Equal(10, map.CameraMap.position.x, 3);
        // Two more rights from map 1 stop at 2, the last of the three maps.
        map.ClickButtonRight();
        map.ClickButtonRight();
        Assert.Equal(2, map.idMap);
        // One star is not enough to complete Level6.
        Assert.False(MadLevelProfile.IsCompleted("Level6"));
    }

    [Fact]
    public void MapSelectCompletesLevel6PastSixStarsAndLevel12PastTwelve()
    {
        // Three levels × three stars = 9 stars, which is past 6 but not past 12.
        foreach (var level in MadLevel.GetAllLevelNames(MadLevel.Type.Level, "AllMapNinja").Take(3))
            foreach (var star in new[] { "star_1", "star_2", "star_3" }) MadLevelProfile.SetLevelBoolean(level, star, true);
        SelectMap();
        Assert.True(MadLevelProfile.IsCompleted("Level6"));
        Assert.False(MadLevelProfile.IsCompleted("Level12"));
        // Setting star_1 a second time adds nothing, so Level 04 adds 3 and Level 05 adds 1,
        // giving 9 + 3 + 1 = 13. That is past 12, and a fresh SelectMap completes Level12.
        foreach (var star in new[] { "star_1", "star_2", "star_3", "star_1" }) MadLevelProfile.SetLevelBoolean("Level 04", star, true);
        MadLevelProfile.SetLevelBoolean("Level 05", "star_1", true);
        SelectMap();
        Assert.True(MadLevelProfile.IsCompleted("Level12"));
    }

    [Fact]
    public void PlayButtonTakesTheIconsLevelAndStartsItOutOfDeadMode()
    {
        LoadStart();
        ES2.Save(true, "KeyDeadMode");
        var play = Make<Playbutton>("Play");
        play._BtnStart = Scenes.Make("StartButton");
        play._BtnStart.SetActive(false);
        var icon = Make<MadLevelIcon>("Icon");
        icon.level = MadLevelConfiguration.Levels.First(l => l.name == "Level 02");
        // GetMessage takes the level from the icon and reveals the hidden start button. StartBtn
        // then loads that level within 0.3 s and clears KeyDeadMode.
        play.GetMessage(icon);
        Assert.True(play._BtnStart.activeSelf);
        play.StartBtn();
        Engine.Run(0.3f);
        Assert.Equal("Level 02", Application.loadedLevelName);
        Assert.False(ES2.Load<bool>("KeyDeadMode"));
    }

    /// <summary>
    /// Each call loads Start again, standing in for a relaunch, and returns that launch's
    /// DailyGift.
    /// </summary>
    DailyGift Gift()
    {
        LoadStart();
        return UnityEngine.Object.FindObjectOfType<DailyGift>();
    }

    [Fact]
    public void FirstGiftPaysThePressedDayAdvancesAndWaitsADay()
    {
        var gift = Gift();
        Assert.True(gift.GiftNotification.activeSelf);
        // The first gift pays 400 coins for day 0, advances KeyDayGift to 1 and hides the
        // notification. Only button 1 is left interactable.
        gift.BtnGift(0);
        Assert.Equal(400, DBManager.GetFunds("coins"));
        Assert.Equal(1, ES2.Load<int>("KeyDayGift"));
        Assert.False(gift.GiftNotification.activeSelf);
        Assert.Equal(new[] { false, true, false, false, false, false, false }, gift._GiftBtn.Select(b => b.interactable));
        // Pressing the next day straight away pays nothing, because a day has not passed.
        gift.BtnGift(1);
        Assert.Equal(400, DBManager.GetFunds("coins"));
    }

    [Fact]
    public void GiftAfterADayPaysAndWrapsAfterDaySix()
    {
        var gift = Gift();
        // First gift already taken, day 6, and the last claim 1.5 days ago. Claiming day 6 pays
        // 100 gems, and the counter wraps to 0.
        ES2.Save(false, "KeyFirstGift");
        ES2.Save(6, "KeyDayGift");
        ES2.Save(DateTime.Now.AddDays(-1.5), "KeyLastDay");
        gift.BtnGift(6);
        Assert.Equal(100, DBManager.GetFunds("gems"));
        Assert.Equal(0, ES2.Load<int>("KeyDayGift"));
    }

    [Fact]
    public void ClockSetBackADayHidesTheGiftButtons()
    {
        Gift();
        // A last-claim time two days ahead sets KeyHackTime on the next launch. The buttons still
        // show on that launch and are hidden from the launch after it.
        ES2.Save(DateTime.Now.AddDays(2), "KeyLastDay");
        var gift = Gift();
        Assert.True(ES2.Load<bool>("KeyHackTime"));
        Assert.All(gift._GiftBtn, b => Assert.True(b.gameObject.activeSelf));
        gift = Gift();
        Assert.All(gift._GiftBtn, b => Assert.False(b.gameObject.activeSelf));
    }

    /// <summary>
    /// Start is loaded first so that StartScript.Instant exists when the start pack's reward hides
    /// its button.
    /// </summary>
    void Shop()
    {
        LoadStart();
        Engine.Build(() =>
        {
            Scenes.Make("Shop").AddComponent<ShopManager>();
            Scenes.Make("IAP").AddComponent<SIS.IAPListener>();
        });
    }

    [Fact]
    public void PaidPurchasesApplyTheirRewards()
    {
        Shop();
        // The coin and gem totals below are the sums over all six purchases, not per item.
        foreach (var id in new[] { "start_pack1", "lives3", "drat_speed2", "dragon5", "hidden4", "remove_ads" })
            IAPManager.CompletePaidPurchaseForTest(id);
        Assert.Equal((3500, 250), (DBManager.GetFunds("coins"), DBManager.GetFunds("gems")));
        Assert.True(ES2.Load<bool>("KeyStartedPack"));
        Assert.False(StartScript.Instant.StartPackBtn.activeSelf);
        // Lives go from the default 3 to 6.
        Assert.Equal((6, 0.65f, 10.5f, 14.5f), (ES2.Load<int>("KeyLive"), ES2.Load<float>("keyNemTieu"), ES2.Load<float>("KeyDash"), ES2.Load<float>("KeyInvi")));
        Assert.False(ES2.Load<bool>("KeyAds"));
        Assert.Contains("Shop: Started pack were added to your inventory!", Log);
    }

    [Fact]
    public void UnpaidPurchaseShowsTheFailureAndChangesNothing()
    {
        Shop();
        // Buying through PurchaseProduct without the test completion is reported as unpaid and
        // changes no saved value.
        IAPManager.PurchaseProduct("start_pack1");
        Assert.Contains("Shop: Purchase of start_pack1 was not paid.", Log);
        Assert.False(ES2.Load<bool>("KeyStartedPack"));
        Assert.Equal(0, DBManager.GetFunds("coins"));
    }

    [Fact]
    public void SelectingABoughtScarfSavesItsTrailIndex()
    {
        Shop();
        var shop = UnityEngine.Object.FindObjectOfType<ShopManager>();
        // Selecting a scarf that has not been bought leaves KeyTrail at 0. Once scarf4 is bought,
        // selecting it saves trail index 3.
        shop.SelectItem("scarf4");
        Assert.Equal(0, ES2.Load<int>("KeyTrail"));
        IAPManager.CompletePaidPurchaseForTest("scarf4");
        shop.SelectItem("scarf4");
        Assert.Equal(3, ES2.Load<int>("KeyTrail"));
    }

    [Fact]
    public void StartNinjaJumpsShowsTheDropAndLoadsItsLevelThroughLoading()
    {
        LoadStart();
        var ninja = StartNinja.startNinjaInstant;
        string played = null;
        ninja.NinjaAnim.AnimationState.Complete += entry => played = entry.Animation.Name;
        ES2.Save(true, "KeyDeadMode");
        // The second press, one step later, must not start a second run: only one LoadingControl
        // ever appears.
        ninja.StartButton();
        Engine.Step();
        ninja.StartButton();
        // By 0.55 s the Jump animation has completed, the drop is shown and particle emission is
        // off. The level loads about 0.9 s later, with dead mode cleared.
        Engine.Run(0.55f);
        Assert.Equal("Jump", played);
        Assert.True(ninja.NinjaDrop.activeSelf);
        Assert.False(ninja._Particle.enableEmission);
        Engine.Run(0.6f);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<LoadingControl>());
        Engine.Run(0.3f);
        Assert.Equal("Level 01", Application.loadedLevelName);
        Assert.False(ES2.Load<bool>("KeyDeadMode"));
        LoadStart();
        // StartDeadMode follows the same single-run path but loads the level it is given and
        // leaves KeyDeadMode true.
        StartNinja.startNinjaInstant.StartDeadMode("Level 02");
        Engine.Step();
        StartNinja.startNinjaInstant.StartDeadMode("Level 02");
        Engine.Run(1.15f);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<LoadingControl>());
        Engine.Run(0.3f);
        Assert.Equal("Level 02", Application.loadedLevelName);
        Assert.True(ES2.Load<bool>("KeyDeadMode"));
    }

    /// <summary>
    /// Start is loaded before Level Spin, and the 5.1 s run leaves time for the connection check to
    /// settle before the wheel is returned.
    /// </summary>
    SpinColider Spin()
    {
        LoadStart();
        Engine.LoadScene("Level Spin");
        SpinColider spin = null;
        Engine.Build(() =>
        {
            Scenes.Make("AdsManager").AddComponent<AdsManager>();
            spin = Scenes.Make("Spin").AddComponent<SpinColider>();
            spin.gameObject.AddComponent<DG.Tweening.DOTweenAnimation>().animationType = DG.Tweening.DOTweenAnimationType.Rotate;
            spin._Sprite = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
            spin._ParCoin = Scenes.Make("Coins").AddComponent<ParticleSystem>();
            spin.SpinFx = Scenes.Make("SpinFx");
            spin.Candy = Scenes.Make("Candy");
            spin.Candy.AddComponent<SpriteRenderer>();
            spin.CheckInternet = Scenes.Make("CheckInternet").AddComponent<Text>();
        });
        Engine.Run(5.1f);
        return spin;
    }

    [Fact]
    public void SpinWaitsForTheConnectionCheckPaysARewardAndShowsAnAdEveryThirdSpin()
    {
        var spin = Spin();
        // The status text reads "Internet Ready!!" exactly when internetStatus is true.
        Assert.Equal(spin.internetStatus, spin.CheckInternet.text == "Internet Ready!!");
        spin.internetStatus = false;
        // Spinning offline does not start a spin, so Candy stays shown.
        spin.SpinBtn();
        Assert.True(spin.Candy.activeSelf);
        spin.internetStatus = true;
        // Each online spin hides Candy until the spin ends within 4 s. After three spins, one ad
        // has been shown.
        for (int i = 0; i < 3; i++)
        {
            spin.SpinBtn();
            Assert.False(spin.Candy.activeSelf);
            Engine.Run(4);
            Assert.True(spin.Candy.activeSelf);
        }
        Assert.True(DBManager.GetFunds("coins") >= 15 || DBManager.GetFunds("gems") > 0);
        Assert.Equal(1, Count("Ads: show"));
        spin.EscapeBtn();
        Engine.Step();
        Assert.Equal("Start", Application.loadedLevelName);
    }

    [Fact]
    public void RateButtonPaysOnceOnADartHitWhileOnline()
    {
        var spin = Spin();
        // The rate button is a trigger at x = 20. The dart toucher enters it by moving from 0 to
        // 20.
        var rate = Make<ShootRateBtn>("Rate", 20);
        Engine.Build(() => Scenes.Box(rate.gameObject, 1, 1, true));
        rate.TextAdd = Scenes.Make("TextAdd");
        var dart = Toucher("DartNinja", 0);
        // A hit while offline pays nothing. Later online hits pay 200 coins only once and open a
        // URL once.
        spin.internetStatus = false;
        MoveTo(dart, 20);
        Assert.Equal(0, DBManager.GetFunds("coins"));
        spin.internetStatus = true;
        MoveTo(dart, 0);
        MoveTo(dart, 20);
        MoveTo(dart, 0);
        MoveTo(dart, 20);
        Assert.Equal(200, DBManager.GetFunds("coins"));
        Assert.False(rate.TextAdd.activeSelf);
        Assert.Equal(1, Count("OpenURL"));
    }
}
