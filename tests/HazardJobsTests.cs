/*
 * Puts each hazard script into a level and checks the state its cycle should reach at fixed points
 * on the clock. The checks cover collider scales and active flags, particle emission and play
 * state, trap positions, the ninja's lives, control and animation, and the camera. Scenes are
 * built inside Engine.Build, the ninja is placed with Put, and time moves with Step or Run, so
 * every assertion ties to a known moment after setup.
 */
using UnityEngine;
using Xunit;

public class HazardJobsTests : GameTest
{
    [Fact]
    public void CameraFollowsTheNinjasXUntilTheMissionIsComplete()
    {
        var player = Put(StartLevel(), 10);
        Engine.Run(2);
        var camera = Find("Main Camera").transform.position;
        Assert.InRange(camera.x, 9.5f, 10.5f);
        Assert.Equal((0f, -1f), (camera.y, camera.z));
        // From x 26 on, the camera is expected to hold still. The ninja keeps running past 28
        // within a second, while the camera x stays equal to the value read here.
        Put(player, 26);
        var stopped = Find("Main Camera").transform.position.x;
        Engine.Run(1);
        Assert.True(player.transform.position.x > 28);
        Assert.Equal(stopped, Find("Main Camera").transform.position.x);
    }

    [Fact]
    public void MapKeepsOnlyChildrenNearTheNinjaAtStartEveryCheckAndOnDeath()
    {
        var player = StartLevel();
        var map = Make<CheckMap>("Map");
        map.RankCheck = 20;
        map.timeCheck = 1;
        var near = Child("Near", map.gameObject, 5);
        var far = Child("Far", map.gameObject, 50);
        Engine.Step();
        Assert.Equal((true, false), (near.activeSelf, far.activeSelf));
        Put(player, 45);
        // Moving the ninja alone changes nothing before the next check.
        Assert.Equal((true, false), (near.activeSelf, far.activeSelf));
        Engine.Run(1);
        // After the 1 s timeCheck, the ninja at 45 is 5 from Far at 50, inside RankCheck 20, and
        // 40 from Near at 5, outside it.
        Assert.Equal((false, true), (near.activeSelf, far.activeSelf));
        player.transform.position = new Vector3(0, 0, 0);
        // Dying at x 0 runs the check at once, with no wait for the timer.
        player.CheckDie(TypeDie.DieTrap);
        Assert.Equal((true, false), (near.activeSelf, far.activeSelf));
    }

    [Fact]
    public void LightningStretchesOutAndBackScalingItsColliderWithAWarningBeforeAStrike()
    {
        StartLevel();
        ThunderTrap thunder = null;
        ElectricityTrap electric = null;
        Engine.Build(() =>
        {
            thunder = Scenes.Make("Thunder", 40).AddComponent<ThunderTrap>();
            // Thunder's start and end sit at y 5 and its end point at y 1, so its bolt runs
            // downward and its y scale is checked. Electric's end point lies 4 to the right of its
            // start, so its x scale is checked.
            thunder.LightningStart = Child("Start", thunder.gameObject, 40, 5).transform;
            thunder.LightningEnd = Child("End", thunder.gameObject, 40, 5).transform;
            thunder.EndPoint = Child("EndPoint", thunder.gameObject, 40, 1).transform;
            thunder.ColliderTrap = Child("Bolt", thunder.gameObject);
            thunder.EfectWarning = Hidden("Warning");
            (thunder.tempLighting, thunder.tempDelay, thunder.timeEfect, thunder.timeWarning) = (1, 3, 0.2f, 1);
            electric = Scenes.Make("Electric", 50).AddComponent<ElectricityTrap>();
            electric.LightningStart = Child("Start", electric.gameObject, 50, 1).transform;
            electric.LightningEnd = Child("End", electric.gameObject, 50, 1).transform;
            electric.EndPoint = Child("EndPoint", electric.gameObject, 54, 1).transform;
            electric.ColliderTrap = Child("Bolt", electric.gameObject);
            (electric.tempLighting, electric.tempDelay, electric.timeEfect) = (1, 1.5f, 0.2f);
        });
        // Expected timeline: both bolts are at full scale at 0.5 s and back to 0 by 2 s. Electric,
        // with the shorter 1.5 delay, is out again by 3 s. Thunder's warning shows at 3.5 s and is
        // gone by 4.6 s, when its bolt is out.
        Engine.Run(0.5f);
        Assert.Equal((1f, 1f), (thunder.ColliderTrap.transform.localScale.y, electric.ColliderTrap.transform.localScale.x));
        Engine.Run(1.5f);
        Assert.Equal((0f, 0f), (thunder.ColliderTrap.transform.localScale.y, electric.ColliderTrap.transform.localScale.x));
        Assert.False(thunder.EfectWarning.activeSelf);
        Engine.Run(1);
        Assert.Equal(1f, electric.ColliderTrap.transform.localScale.x);
        Engine.Run(0.5f);
        Assert.True(thunder.EfectWarning.activeSelf);
        Engine.Run(1.1f);
        Assert.False(thunder.EfectWarning.activeSelf);
        Assert.Equal(1f, thunder.ColliderTrap.transform.localScale.y);
    }

    [Fact]
    public void FireAndWaterSwitchEmissionAndColliderOnTheirCycles()
    {
        fireTraps fire = null;
        TrapWaterH water = null;
        Engine.Build(() =>
        {
            fire = Scenes.Make("Fire").AddComponent<fireTraps>();
            fire.MainFire = Child("Main", fire.gameObject).AddComponent<ParticleSystem>();
            fire.smokeFire = Child("Smoke", fire.gameObject).AddComponent<ParticleSystem>();
            fire.lightFire = Child("Light", fire.gameObject).AddComponent<ParticleSystem>();
            fire.Collider = Child("Collider", fire.gameObject);
            water = Scenes.Make("Water").AddComponent<TrapWaterH>();
            water.MainWater = Child("Main", water.gameObject).AddComponent<ParticleSystem>();
            water.ColliderS = Child("Collider", water.gameObject);
            water.offFire = true;
        });
        // Expected cycle: at 1 s the fire's collider is on, while the water, flagged offFire, is
        // off with emission 0. At 2.5 s they have swapped, with the fire's three systems at
        // emission 0. At 5.5 s the fire burns again at rates 30 and 20 and its sound is logged,
        // and at 6.5 s the water is off again.
        Engine.Run(1);
        Assert.Equal((true, false, 0f), (fire.Collider.activeSelf, water.ColliderS.activeSelf, water.MainWater.emissionRate));
        Engine.Run(1.5f);
        Assert.Equal((0f, false), (fire.MainFire.emissionRate + fire.smokeFire.emissionRate + fire.lightFire.emissionRate, fire.Collider.activeSelf));
        Assert.Equal((30f, true), (water.MainWater.emissionRate, water.ColliderS.activeSelf));
        Engine.Run(3);
        Assert.Equal((30f, 20f, true), (fire.MainFire.emissionRate, fire.lightFire.emissionRate, fire.Collider.activeSelf));
        Assert.Contains("Sound: FireSfx", Log);
        Engine.Run(1);
        Assert.Equal((0f, false), (water.MainWater.emissionRate, water.ColliderS.activeSelf));
    }

    [Fact]
    public void MatrixAxisPlaysAfterItsDelayAndThenEveryRepeat()
    {
        var axis = Make<MatrixAxis>("Axis");
        var particles = axis.gameObject.AddComponent<ParticleSystem>();
        particles.Stop();
        (axis.timeDelay, axis.timeRepeat) = (1, 2);
        // With timeDelay 1 and timeRepeat 2, the system should start at 1 s and again at 3 s. It
        // is stopped by hand between the two so that the second start can be seen.
        Engine.Run(0.9f);
        Assert.False(particles.isPlaying);
        Engine.Run(0.2f);
        Assert.True(particles.isPlaying);
        particles.Stop();
        Engine.Run(1.8f);
        Assert.False(particles.isPlaying);
        Engine.Run(0.3f);
        Assert.True(particles.isPlaying);
    }

    [Fact]
    public void AxisArmsItsColliderOnlyWithNoGroundWithinTwoBelow()
    {
        StartLevel();
        var axis = Make<AxisControl>("Axis", 40, 1.5f);
        // groundLayer is a bit mask, so layer n is turned into bit n by the shift.
        axis.groundLayer = 1 << Scenes.GroundLayer;
        axis.ColliderTrap = Scenes.Make("AxisCollider");
        Engine.Step();
        Assert.False(axis.ColliderTrap.activeSelf);
        // At y 1.5 the axis keeps its collider off and at y 3 turns it on; only the height changed
        // between the two steps.
        axis.transform.position = new Vector3(40, 3, 0);
        Engine.Step();
        Assert.True(axis.ColliderTrap.activeSelf);
    }

    [Fact]
    public void ParticleEnteringTheTriggerKillsTheNinja()
    {
        var player = StartLevel();
        var particles = Make<ParticleSystem>("Acid");
        Engine.Build(() => particles.gameObject.AddComponent<ParticleAxis>());
        Engine.Step();
        // The first call is expected to leave all 3 lives, and the second to take one, leaving 2.
        Engine.TriggerParticles(particles, 0, 2);
        Assert.Equal(3, player.numLife);
        Engine.TriggerParticles(particles, 1, 0);
        Assert.Equal(2, player.numLife);
    }

    /// <summary>
    /// Builds a bear trap at x with a 1×1 trigger box, two jaws, alphaRotate 20 and a 2 s timeTrap,
    /// all inside Engine.Build like the other scenes.
    /// </summary>
    BearTrap Bear(float x)
    {
        BearTrap bear = null;
        Engine.Build(() =>
        {
            bear = Scenes.Make("Bear", x).AddComponent<BearTrap>();
            Scenes.Box(bear.gameObject, 1, 1, true);
            bear.TrapLeft = Child("Left", bear.gameObject);
            bear.TrapRight = Child("Right", bear.gameObject);
            (bear.alphaRotate, bear.timeTrap) = (20, 2);
        });
        return bear;
    }

    [Fact]
    public void BearTrapClampsTheNinjaUntilItsTimeRunsOutOrBreaksUnderTheDash()
    {
        var player = StartLevel();
        var bear = Bear(40);
        Put(player, 40.5f);
        Assert.False(player.isControl);
        Assert.Equal("stune", player.skeletonAnimation.AnimationName);
        // The trap moves from 40 to 40.8, compared to two decimal places.
        Assert.Equal(40.8f, bear.transform.position.x, 2);
        Engine.Run(2);
        // The test uses == null rather than Assert.Null because a destroyed UnityEngine.Object
        // compares equal to null while the reference stays set.
        Assert.True(bear == null);
        Assert.True(player.isControl);
        var second = Bear(50);
        Put(player, 48);
        // Dashing from 48, the ninja reaches the trap at 50 within half a second and breaks it,
        // keeping control.
        player.SkillSpeed();
        Engine.Run(0.5f);
        Assert.True(second == null);
        Assert.True(player.isControl);
    }

    [Fact]
    public void FollowTrapChasesTheNinjaAndResetsWhenTheNinjaGoesBackPastIt()
    {
        var player = StartLevel();
        var follow = Make<FollowTrap>("Follow", 40);
        Engine.Build(() =>
        {
            Scenes.Box(follow.gameObject, 1, 1, true);
            follow.Trap = Child("Saw", follow.gameObject, 40);
            follow.timeTrap = 2;
        });
        Put(player, 40.5f);
        Engine.PointerDown(Find("MoveRight"));
        // Holding MoveRight for 1 s should carry the trap from 40 to between 43 and 45 with its
        // saw shown. Moving the ninja back to 30, behind the trap, returns it at once to 40 and
        // hides the saw.
        Engine.Run(1);
        Assert.InRange(follow.transform.position.x, 43, 45);
        Assert.True(follow.Trap.activeSelf);
        Put(player, 30);
        Assert.Equal(40, follow.transform.position.x);
        Assert.False(follow.Trap.activeSelf);
    }

    [Fact]
    public void TrapMakeSnapsUprightForTheNinjaButNotUnderTheDash()
    {
        var player = StartLevel();
        var make = new GameObject[2];
        Engine.Build(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                var trap = Scenes.Make("Make" + i, 40 + 10 * i).AddComponent<TrapMake2>();
                Scenes.Box(trap.gameObject, 1, 1, true);
                trap.Make = make[i] = Child("Spikes", trap.gameObject);
            }
        });
        // Dashing from 38 past the first trap at 40 leaves its spikes at −90 degrees. Standing on
        // the second trap at 50 turns its spikes upright to 0 within 0.2 s.
        Put(player, 38);
        player.SkillSpeed();
        Engine.Run(0.9f);
        Assert.Equal(-90, AngleZ(make[0].transform), 2);
        Put(player, 50);
        Engine.Run(0.2f);
        Assert.Equal(0, AngleZ(make[1].transform), 2);
    }

    [Fact]
    public void CanonWarnsThenFiresFourBulletsThatReturnOnTheMapTheNinjaOrAfterTwoSeconds()
    {
        var player = Put(StartLevel(), 44);
        TrapCanon canon = null;
        Engine.Build(() =>
        {
            canon = Scenes.Make("Canon", 42, 2).AddComponent<TrapCanon>();
            canon.gameObject.AddComponent<DG.Tweening.DOTweenAnimation>().animationType = DG.Tweening.DOTweenAnimationType.Rotate;
            canon.efWarning = Hidden("CanonWarning");
            canon.Pos1 = Scenes.Make("P1", 44, 0.5f).transform;
            canon.Pos2 = Scenes.Make("P2", 42, -1).transform;
            canon.Pos3 = Scenes.Make("P3", 38, 2).transform;
            canon.Pos4 = Scenes.Make("P4", 42, 6).transform;
            (canon.timeWarning, canon.timeShoot) = (0.5f, 10);
        });
        Engine.Step();
        Assert.True(canon.efWarning.activeSelf);
        Engine.Run(0.9f);
        Assert.False(canon.efWarning.activeSelf);
        // Only two of the four shots are left after 0.9 s. By then the ninja has lost one of its 3
        // lives and a ground-map effect has appeared; the other two shots are gone within the next
        // 2 s.
        var bullets = Object.FindObjectsOfType<BulletTrap>();
        Assert.Equal(2, bullets.Length);
        Assert.Equal(2, player.numLife);
        Assert.Contains(Object.FindObjectsOfType<AutoDestroyPool>(), fx => fx._pool == PoolType.EfGroundMap);
        Engine.Run(2);
        Assert.Empty(Object.FindObjectsOfType<BulletTrap>());
    }

    [Fact]
    public void HomingMissileTurnsTowardTheNinjaAndFliesToIt()
    {
        var player = StartLevel();
        var missile = Make<homingMissile>("Missile", 5, 5);
        // gravityScale 0 keeps the stub's gravity from pulling the missile down, so only its own
        // steering moves it; starting at (5, 5), it must end within 3 units of the ninja.
        missile.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        Engine.Run(2);
        Assert.True((player.transform.position - missile.transform.position).magnitude < 3);
    }
}
