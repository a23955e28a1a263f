/*
 * Drives whole levels through the engine in simulated time and checks what the player sees and
 * what gets saved: movement and facing, double jump and wall cling, dart and dash skills, the
 * decoy, deaths and respawns, ads, pickups, boxes and bombs, winning, reviving, and pausing. Each
 * test gets its player from StartLevel or a scene load. It moves the player with Put, which
 * returns that same player, or presses on-screen buttons and keys. It then steps the engine and
 * asserts on player fields, pooled effect clones, saved keys and the log.
 */
using Dev90Lib.Observer;
using MadLevelManager;
using SIS;
using UnityEngine;
using Xunit;

public class PlayerJobsTests : GameTest
{
    /// <summary>
    /// Button presses go through pointer events on the named UI object, so they take the same path
    /// as a touch.
    /// </summary>
    static void Press(string button) => Engine.PointerDown(Find(button));
    static void Release(string button) => Engine.PointerUp(Find(button));

    /// <summary>
    /// Pooled objects are found by their clone name, so this finds a spawned instance of that pool
    /// type.
    /// </summary>
    static GameObject Active(PoolType type) => Find(type + "(Clone)");

    [Fact]
    public void ButtonsAndKeysMoveAndTurnTheNinja()
    {
        var player = StartLevel();
        Press("MoveRight");
        Engine.Run(0.5f);
        // Starting from x 0, reaching 2 to 3 in 0.5 s means the run speed is about 4 to 6 units
        // per second.
        Assert.InRange(player.transform.position.x, 2, 3);
        Assert.True(player.ViewRight);
        // Facing right gives a negative x scale, so the skeleton is drawn mirrored when it looks
        // right.
        Assert.True(player.transform.localScale.x < 0);
        Assert.Equal(("AnimRun", "run"), (player.OldTypeAnim, player.skeletonAnimation.AnimationName));
        Release("MoveRight");
        // One step after release lets the stop take effect before the resting x is sampled.
        Engine.Step();
        var stopped = player.transform.position.x;
        Engine.Run(0.3f);
        Assert.Equal(stopped, player.transform.position.x);
        Assert.Equal("AnimIdle", player.OldTypeAnim);
        Engine.KeyDown(KeyCode.A);
        Engine.Run(0.2f);
        Assert.True(player.transform.position.x < stopped);
        Assert.False(player.ViewRight);
        Engine.KeyUp(KeyCode.A);
        Engine.Step();
        Assert.Equal("AnimIdle", player.OldTypeAnim);
    }

    [Fact]
    public void TwoJumpsThenNoneUntilLandingWhichGivesIdleAndAPuff()
    {
        var player = StartLevel();
        Press("Jump");
        Engine.Run(0.2f);
        Assert.True(player.transform.position.y > 1);
        Press("Jump");
        // After the second press no jumps are left, which caps the player at two jumps in the air.
        Assert.Equal(0, player.canJump);
        Engine.Run(0.1f);
        var rising = player.GetComponent<Rigidbody2D>().velocity.y;
        Press("Jump");
        // A third press while airborne must leave vertical speed unchanged, proving the empty
        // counter blocks it.
        Assert.Equal(rising, player.GetComponent<Rigidbody2D>().velocity.y);
        while (player.transform.position.y > 0.001f) Engine.Step();
        Engine.Step();
        Assert.Equal(("AnimIdle", 2), (player.OldTypeAnim, player.canJump));
        Assert.NotNull(Active(PoolType.EfGrounding));
    }

    [Fact]
    public void AgainstAWallTheNinjaClingsSlidesAndGetsAJumpBack()
    {
        // Placed in the air beside the left wall with both jumps used, so any jump afterwards must
        // come from the cling.
        var player = Put(StartLevel(), -2.6f, 3);
        player.canJump = 0;
        Engine.Run(0.3f);
        // The slide is a fixed fall speed of -1.5 rather than free fall.
        Assert.Equal(("ClingToTheWall", -1.5f), (player.OldTypeAnim, player.GetComponent<Rigidbody2D>().velocity.y));
        Assert.Equal(1, player.canJump);
    }

    [Fact]
    public void DartFliesTheWayTheNinjaFacesBackToThePoolOnAWallOrAfterItsTime()
    {
        // x 30 is clear ground, so the dart flies freely to the right.
        var player = Put(StartLevel(), 30);
        var fill = Find("At3").GetComponent<UnityEngine.UI.Image>();
        Press("At3");
        var dart = Active(PoolType.Dart);
        Engine.Run(0.3f);
        Assert.True(dart.transform.position.x > 34);
        // The button image fill shows the cooldown still left, so part way through it sits between
        // 0.4 and 0.7.
        Assert.InRange(fill.fillAmount, 0.4f, 0.7f);
        var cooldown = Find("At3").GetComponent<ControlButton>().tempTimeDart;
        Press("At3");
        // Pressing during cooldown must not restart the timer.
        Assert.Equal(cooldown, Find("At3").GetComponent<ControlButton>().tempTimeDart);
        Engine.Run(0.8f);
        // After 1.1 s in all the dart has returned to its pool and the cooldown fill is empty.
        Assert.False(dart.activeSelf);
        Assert.Equal(0, fill.fillAmount, 1);
        // A single step of A turns the player left without moving far, so the next dart flies
        // toward the wall at about -2.6.
        Put(player, -1);
        Engine.KeyDown(KeyCode.A);
        Engine.Step();
        Engine.KeyUp(KeyCode.A);
        Press("At3");
        // The pool hands back the same dart object rather than a new one.
        Assert.Same(dart, Active(PoolType.Dart));
        Engine.Run(0.15f);
        Assert.False(dart.activeSelf);
        // A dart that hits the wall spawns the wall-impact effect.
        Assert.NotNull(Active(PoolType.EfGroundMap));
    }

    [Fact]
    public void DashShowsTheDragonAndStopsBeforeTheWallOrAtItsMaxDistance()
    {
        var player = Put(StartLevel(), 30);
        Press("At2");
        Assert.True(player.SkillSpeedCollider.activeSelf);
        // The dragon collider's negative world scale matches the player's mirrored, right-facing
        // scale.
        Assert.True(player.SkillSpeedCollider.transform.lossyScale.x < 0);
        Engine.Run(0.6f);
        // From x 30 the dash covers 5.6 units, ending at 35.6.
        Assert.Equal(35.6f, player.transform.position.x, 1);
        Engine.Run(0.3f);
        Assert.False(player.SkillSpeedCollider.activeSelf);
        Put(player, 0);
        Engine.KeyDown(KeyCode.A);
        Engine.Step();
        Engine.KeyUp(KeyCode.A);
        Engine.Step();
        player.SkillSpeed();
        Assert.True(player.SkillSpeedCollider.transform.lossyScale.x > 0);
        Engine.Run(0.5f);
        // Dashing left from 0 would end at -5.6, but it stops at -2.6, in front of the wall.
        Assert.Equal(-2.6f, player.transform.position.x, 1);
    }

    [Fact]
    public void DashDestroysABatBulletThatMeetsIt()
    {
        var player = Put(StartLevel(), 30);
        // The bullet sits at x 33, inside the 5.6-unit dash path from 30.
        var bullet = PoolSpawn.Instance.Spawn(PoolType.BatBullet, new Vector3(33, 0.5f, 0));
        Press("At2");
        Engine.Run(0.4f);
        Assert.False(bullet.activeSelf);
        Assert.NotNull(Active(PoolType.EfectDestroyDart));
        // The player keeps control, so the bullet does not kill a dashing player.
        Assert.True(player.isControl);
    }

    [Fact]
    public void DecoyDestroysItselfAfterTimeDummyWhileTheNinjaIsHalfSeen()
    {
        var player = StartLevel();
        Press("At1");
        Engine.Step();
        Assert.NotNull(Find("Dummy(Clone)"));
        // While the decoy exists the skeleton alpha drops to 0.6.
        Assert.Equal((0.6f, true), (player.skeletonAnimation.Skeleton.A, player.IsDummy));
        Engine.Run(3.1f);
        Assert.Null(Find("Dummy(Clone)"));
        Assert.Equal((1f, false), (player.skeletonAnimation.Skeleton.A, player.IsDummy));
    }

    /// <summary>
    /// Empty component used only as a host for registering an event listener.
    /// </summary>
    class Listener : MonoBehaviour { }

    [Fact]
    public void TrapKillsOnceTakesALifeAndRespawnsAtTheFurthestCheckpoint()
    {
        // The counter is static and survives between tests, so it is reset to make the ad count
        // start from zero.
        ControlPlayer._adsNum = 0;
        // Passing x 14 first reaches the checkpoint the respawn returns to.
        var player = Put(StartLevel(), 14);
        int deaths = 0;
        object died = null;
        // The lambda counts PlayerDie events and keeps the last parameter so the test can check
        // who died.
        Make<Listener>("Listener").RegisterListener(EventID.PlayerDie, (sender, param) => (deaths, died) = (deaths + 1, param));
        Put(player, 18);
        // Leaving and re-touching the trap at 18 while dead must not kill again, so there is one
        // death and lives go from 3 to 2.
        Put(player, 17);
        Put(player, 18);
        Assert.Equal((2, "x2", 1, "AnimDie"), (player.numLife, player.txtNumLife.text, deaths, player.OldTypeAnim));
        Assert.Same(player.gameObject, died);
        Assert.False(player.isControl);
        Engine.Run(1);
        // Respawn happens within a second, at the checkpoint at 14 rather than the level start.
        Assert.Equal(14, player.transform.position.x);
        Engine.Run(2.5f);
        Assert.True(player.isControl);
        Assert.Equal(1f, player.skeletonAnimation.Skeleton.A);
        // With the counter at zero the first death shows no interstitial. The second death does.
        Assert.DoesNotContain("AdMob: show interstitial", Log);
        Put(player, 18);
        Assert.Contains("AdMob: show interstitial", Log);
    }

    [Fact]
    public void EachTrapKindKillsWithItsEffectAndAnimation()
    {
        var player = Put(StartLevel(), 30);
        float x = 40;
        // Three trap tags placed at x 45, 50 and 55, each with the effect and animation it should
        // cause. The electric case checks no effect.
        foreach (var (tag, effect, animation) in new[] { ("Axits", PoolType.EfAxitDead, "die"), ("Fire", PoolType.EfFireDead, "die fire"), ("TrapElectric", PoolType.EfGroundMap, "die thunder") })
        {
            Toucher(tag, x += 5);
            Put(player, x);
            if (effect != PoolType.EfGroundMap) Assert.NotNull(Active(effect));
            Assert.False(player.isControl);
            Assert.Equal(animation, player.skeletonAnimation.AnimationName);
            // Four seconds lets each respawn finish before the next trap, and three deaths use up
            // all three lives.
            Engine.Run(4);
        }
        Assert.Equal(0, player.numLife);
    }

    [Fact]
    public void DeadModeSavesItsLivesAndTheLastLifeDoesNotRespawn()
    {
        // The dead-mode keys are saved from the Start scene before the level loads, so the level
        // reads them on start.
        Engine.LoadScene("Start");
        ES2.Save(true, "KeyDeadMode");
        ES2.Save(1, "KeyDeadModeLive");
        Engine.LoadScene("Level 01");
        var player = Put(ControlPlayer.Instance, 18);
        Assert.Equal(1, ES2.Load<int>("KeyCurrentLevel"));
        // Dying in dead mode writes the lowered life count back to storage, here from 1 to 0.
        Assert.Equal(0, ES2.Load<int>("KeyDeadModeLive"));
        Engine.Run(5);
        Assert.False(player.isControl);
        // With no lives left the player stays where it died instead of respawning.
        Assert.Equal(18, player.transform.position.x, 0);
        Assert.True(Find("PanelViewADS").activeSelf);
    }

    [Fact]
    public void AdsStopOnceRemoveAdsIsBought()
    {
        ControlPlayer._adsNum = 0;
        var player = StartLevel();
        // Saving false to KeyAds stands for a bought ad removal.
        ES2.Save(false, "KeyAds");
        int before = Log.Length;
        player.CheckDie(TypeDie.DieTrap);
        Engine.Run(4);
        player.CheckDie(TypeDie.DieTrap);
        // Only log text written after this test began is searched, so earlier ad lines cannot
        // match.
        Assert.DoesNotContain("AdMob", Log.Substring(before));
        Assert.Equal(0, ControlPlayer._adsNum);
    }

    [Fact]
    public void CoinAndStarKeyCountAndLeaveAnEffectThatReturnsToItsPool()
    {
        var player = Put(StartLevel(), 4);
        // The coin at x 4 gives one gold, and the gold text shows the bare number while the star
        // text has an x prefix.
        Assert.Equal((1, "1"), (player.numGold, player.txtGold.text));
        Assert.Null(Find("Coin"));
        var fx = Active(PoolType.KeyFx);
        Put(player, 6);
        Assert.Equal((1, "x1"), (player.numStar, player.txtStar.text));
        Engine.Run(1);
        Assert.False(fx.activeSelf);
    }

    [Fact]
    public void DartBreaksTheBoxWhoseGiftPaysOneToFourGoldWithFadingText()
    {
        // From x 7 the dart reaches the box.
        var player = Put(StartLevel(), 7);
        Press("At3");
        Engine.Run(0.3f);
        Assert.Null(Find("Box"));
        var gift = Active(PoolType.BonuesGift);
        Engine.Run(1);
        // The gift falls and rests at about y 0.2.
        Assert.Equal(0.2f, gift.transform.position.y, 1);
        Put(player, gift.transform.position.x);
        Assert.False(gift.activeSelf);
        // The gift is the only gold source here, so the player's total equals its one-to-four
        // payout.
        Assert.InRange(player.numGold, 1, 4);
        var gold = Active(PoolType.BonuesGold);
        Assert.Equal(player.numGold.ToString(), gold.GetComponent<SetTextGO>().txtInfor.text);
        Engine.Run(1.6f);
        // The gold text starts fading before 1.6 s is up and its object is back in the pool by 2.8
        // s.
        Assert.True(gold.GetComponent<SpriteRenderer>().color.a < 0.9f);
        Engine.Run(1.2f);
        Assert.False(gold.activeSelf);
    }

    [Fact]
    public void BombGoesOffAfterItsFuseUnlessTheNinjaTakesItFirst()
    {
        var player = Put(StartLevel(), 7);
        // Forcing the box type makes it always drop a bomb.
        Find("Box").GetComponent<Box>()._type = TypeBonues.Bomb;
        Press("At3");
        Engine.Run(0.3f);
        var bomb = Active(PoolType.BonuesBomb);
        // The fuse runs out within 1.3 s, the bomb goes back to its pool and an explosion object
        // appears.
        Engine.Run(1.3f);
        Assert.False(bomb.activeSelf);
        var blast = Find("EfectBomb(Clone)");
        Assert.NotNull(blast);
        // The first blast is destroyed so the later null check only sees a second explosion.
        Object.Destroy(blast);
        // Respawning the bomb on the player reuses the same pooled object, which the player then
        // picks up.
        Assert.Same(bomb, PoolSpawn.Instance.Spawn(PoolType.BonuesBomb, player.transform.position));
        Engine.Run(2);
        // Unity's overloaded == makes a destroyed object compare equal to null. Taking the bomb
        // destroys it and no blast follows.
        Assert.True(bomb == null);
        Assert.Null(Find("EfectBomb(Clone)"));
    }

    [Fact]
    public void HomeWinsEarnsStarsCompletesTheLevelRunsOutAndShowsTheWinPanel()
    {
        // Level 02's profile is changed so that Level 01's results below have to come only from
        // this run.
        MadLevelProfile.SetLevelBoolean("Level 02", "star_1", true);
        var player = StartLevel();
        player.AddKeyStar();
        player.AddKeyStar();
        player.BonuesGold(7);
        // The home point is at x 26. Two collected stars give 2/3, and the flags for stars 2 and 3
        // show how many were earned.
        Put(player, 26);
        Assert.True(Find("WinFlag").activeSelf);
        Assert.Equal("2/3", Find("TxtStarEndGame").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(MadLevelProfile.GetLevelBoolean("Level 01", "star_2"));
        Assert.False(MadLevelProfile.GetLevelBoolean("Level 01", "star_3"));
        Assert.True(MadLevelProfile.IsCompleted("Level 01"));
        Engine.Run(1);
        Assert.True(player.transform.position.x > 28);
        Press("MoveLeft");
        // During the win run-out input is ignored and the player keeps moving right.
        Assert.Equal(TypeMove.MoveRight, player.StatusMove);
        Assert.False(Find("PanelComplete")?.activeSelf ?? false);
        Engine.Run(1);
        Assert.True(Find("PanelComplete").activeSelf);
        // The seven gold gathered in the level are added to the saved coin funds.
        Assert.Equal(7, DBManager.GetFunds("coins"));
        Assert.Contains("Analytics: event Win Map:Level 01 Star:2", Log);
    }

    [Fact]
    public void TheLastDeathOffersARevivedByAFinishedAdAndTheNextDeathIsGameOver()
    {
        var player = StartLevel();
        // With one life left the next death is the last one, so the ad panel appears instead of a
        // respawn.
        player.numLife = 1;
        Put(player, 18);
        Assert.True(Find("PanelViewADS").activeSelf);
        Object.FindObjectOfType<UIControl>().ShowRewardedAd();
        Assert.Equal(1, player.numLife);
        // A finished rewarded ad gives back one life and the panel object is destroyed, not only
        // hidden.
        Assert.Null(Find("PanelViewADS"));
        Engine.Run(4);
        Assert.True(player.isControl);
        Put(player, 17);
        // Leaving and re-entering the trap kills again, and with no ad offered this time the
        // game-over panel shows.
        Put(player, 18);
        Assert.True(Find("PanelGameOver").activeSelf);
    }

    [Fact]
    public void ReviveWithCoinsNeedsMoreThan300()
    {
        var player = StartLevel();
        player.numLife = 1;
        Put(player, 18);
        var ui = Object.FindObjectOfType<UIControl>();
        player.BonuesGold(300);
        // 300 coins are not enough. At 301 the revive goes through and leaves 1, so it costs 300.
        ui.buyLiveWithMoney();
        Assert.Equal(0, player.numLife);
        player.BonuesGold(1);
        ui.buyLiveWithMoney();
        Assert.Equal((1, 1), (player.numLife, DBManager.GetFunds("coins")));
        Assert.Null(Find("PanelViewADS"));
        Engine.Run(4);
        Put(player, 26);
        Engine.Run(2);
        Assert.True(Find("PanelComplete").activeSelf);
        // Winning afterwards leaves the saved funds at 1.
        Assert.Equal(1, DBManager.GetFunds("coins"));
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        var player = Put(StartLevel(), 5);
        var ui = Object.FindObjectOfType<UIControl>();
        ui.PauseGame();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PanelPauseGame").activeSelf);
        ui.ResumeGame();
        // Resuming sets the time scale back to 1.6, the level's running speed, not to 1.
        Assert.Equal(1.6f, Time.timeScale);
        ui.RestartGame();
        // Restart reloads the scene, so one step is needed before the new player and UI exist. The
        // UI is then looked up again.
        Engine.Step();
        Assert.Equal(0, ControlPlayer.Instance.transform.position.x);
        Assert.Equal("Level 01", Application.loadedLevelName);
        ui = Object.FindObjectOfType<UIControl>();
        ui.PauseGame();
        ui.MainMenu();
        Engine.Step();
        // Going to the main menu also resets the time scale to 1 after the pause set it to 0.
        Assert.Equal(("SelectMap", 1f), (Application.loadedLevelName, Time.timeScale));
    }
}
