/*
 * Checks the platforms, traps and enemies found in levels. Each fact builds components with
 * physics boxes, usually in a level started by StartLevel, and moves the ninja or tagged toucher
 * objects into them. It then advances time and asserts on positions, parents, active flags,
 * velocities and animation names. Stone builds a hinged stone with a fire child, and Enemy builds
 * the skeleton data the enemy components play from. RoundedPair lets an angle pair be compared
 * with a tolerance.
 */
using System.Linq;
using Spine;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class PlatformAndEnemyJobsTests : GameTest
{
    /// <summary>
    /// Builds a stone with a rigidbody, a hinge, a sprite and a trigger box, plus a Fire child
    /// placed at the same point.
    /// </summary>
    static StoneCollider Stone(float x, float y)
    {
        StoneCollider stone = null;
        Engine.Build(() =>
        {
            stone = Scenes.Make("Stone", x, y).AddComponent<StoneCollider>();
            stone.gameObject.AddComponent<Rigidbody2D>();
            stone.gameObject.AddComponent<HingeJoint2D>();
            stone.gameObject.AddComponent<SpriteRenderer>();
            Scenes.Box(stone.gameObject, 1, 1, true);
            stone.Fire = Child("Fire", stone.gameObject, x, y);
        });
        return stone;
    }

    [Fact]
    public void TwoDartsFreeTheStoneFromItsHingeAndPutItsFireOut()
    {
        StartLevel();
        var stone = Stone(40, 3);
        // The first dart leaves the hinge on. The second releases the stone and turns its fire
        // off.
        PoolSpawn.Instance.Spawn(PoolType.Dart, new Vector3(40, 3, 0));
        Engine.Step();
        Assert.True(stone.GetComponent<HingeJoint2D>().enabled);
        PoolSpawn.Instance.Spawn(PoolType.Dart, new Vector3(40, 3, 0));
        Engine.Step();
        Assert.False(stone.GetComponent<HingeJoint2D>().enabled);
        Assert.False(stone.Fire.activeSelf);
        // After 1.1 s the sprite's red channel is 0 and the stone has fallen below y = 2.
        Engine.Run(1.1f);
        Assert.Equal(0, stone.GetComponent<SpriteRenderer>().color.r, 3);
        Assert.True(stone.transform.position.y < 2);
    }

    [Fact]
    public void WaterPutsOutABurningStoneAndTheStonesRemoveOrTurnOffWhatTheyMeet()
    {
        var stone = Stone(50, 3);
        TrapWaterControl water = null;
        OffTraps off = null;
        Engine.Build(() =>
        {
            Scenes.Box(Child("Flame", stone.gameObject, 50, 3), 1, 1, true).tag = "StoneFire";
            water = Scenes.Make("Water", 50, 3).AddComponent<TrapWaterControl>();
            Scenes.Box(water.gameObject, 1, 1, true);
            water.ParticleWater = Child("Spray", water.gameObject);
            var pit = Scenes.Make("Pit", 60, 3).AddComponent<DestroyByTag>();
            pit.TagName = "StoneFire";
            Scenes.Box(pit.gameObject, 1, 1, true);
            off = Scenes.Make("Off", 70, 3).AddComponent<OffTraps>();
            Scenes.Box(off.gameObject, 1, 1, true);
            off.ColliderWater = Child("WaterCollider", off.gameObject);
        });
        Engine.Step();
        Assert.False(stone.Fire.activeSelf);
        Assert.False(water.ParticleWater.activeSelf);
        var burning = Toucher("StoneFire", 0);
        // A StoneFire toucher moved into the pit is destroyed. The null check uses Unity's
        // equality for destroyed objects.
        MoveTo(burning, 60, 3);
        Engine.Step();
        Assert.True(burning == null);
        // An OffStone entering Off switches off its water collider.
        MoveTo(Toucher("OffStone", 0), 70, 3);
        Assert.False(off.ColliderWater.activeSelf);
    }

    [Fact]
    public void StoneTrapShowsTheStoneAndPushesItToItsSide()
    {
        var player = StartLevel();
        var trap = Make<ColliderStoneTrap>("StoneTrap", 40);
        Engine.Build(() =>
        {
            Scenes.Box(trap.gameObject, 1, 1, true);
            trap.Stone = Child("Rock", trap.gameObject, 40, 3);
            // Zero gravity keeps the rock where it is, so only the trap's push sets its velocity.
            trap.Stone.AddComponent<Rigidbody2D>().gravityScale = 0;
            (trap.addForce, trap.isAddForceLeft) = (100, true);
        });
        Engine.Step();
        Assert.False(trap.Stone.activeSelf);
        // The rock stays hidden until the ninja enters the trap. A force of 100 to the left then
        // gives an x velocity of -2.
        Put(player, 40);
        Assert.True(trap.Stone.activeSelf);
        Assert.Equal(-2, trap.Stone.GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void ElevatorCarriesTheNinjaToItsOtherEndAndGoesBackWhenTheNinjaLeaves()
    {
        var player = StartLevel();
        var lift = Make<ElevatorDown>("Lift", 40, 3);
        Engine.Build(() =>
        {
            // A solid deck plus a trigger box raised 0.5 above it, which the ninja stands in.
            Scenes.Box(lift.gameObject, 2, 0.5f, false);
            Scenes.Box(lift.gameObject, 2, 1, true, 0.5f);
            lift.StartPos = Scenes.Make("Top", 40, 5).transform;
            lift.EndPos = Scenes.Make("Bottom", 40, 1).transform;
            (lift.speedUp, lift.speedDown) = (2, 2);
        });
        // The 4-unit trip between y = 5 and y = 1 takes 2 s at speed 2, so 2.5 s covers one full
        // trip either way.
        Engine.Run(2.5f);
        Assert.Equal(1, lift.transform.position.y);
        // Standing on the lift parents the ninja to it, which carries it up to between 5 and 5.5.
        // Leaving clears the parent and sends the lift back down.
        Put(player, 40, 1.3f);
        Assert.Same(lift.transform, player.transform.parent);
        Engine.Run(2.5f);
        Assert.Equal(5, lift.transform.position.y);
        Assert.InRange(player.transform.position.y, 5, 5.5f);
        Put(player, 30);
        Assert.Null(player.transform.parent);
        Engine.Run(2.5f);
        Assert.Equal(1, lift.transform.position.y);
    }

    [Fact]
    public void RidingCollidersParentTheNinjaStayUprightAndFollowTheirTarget()
    {
        var player = StartLevel();
        GameObject wheel = null;
        ElevatoCollider upright = null, turning = null;
        ElevatorRound round = null;
        Engine.Build(() =>
        {
            wheel = Scenes.Make("Wheel", 40);
            // Only the seat has a box, so the ninja touches the seat but is parented to the wheel,
            // the seat's parent.
            upright = Child("Seat", wheel, 40).AddComponent<ElevatoCollider>();
            Scenes.Box(upright.gameObject, 1, 1, true);
            turning = Child("Spoke", wheel, 60).AddComponent<ElevatoCollider>();
            turning.IsRotate = true;
            wheel.transform.eulerAngles = new Vector3(0, 0, 30);
            round = Scenes.Make("Round").AddComponent<ElevatorRound>();
            round.TargetPos = Scenes.Make("Orbit", 7, 8).transform;
        });
        Put(player, 40);
        Assert.Same(wheel.transform, player.transform.parent);
        // The wheel is tilted 30°. The seat resets itself to 0, while the IsRotate spoke keeps 30.
        Assert.Equal((0f, 30f), (AngleZ(upright.transform), AngleZ(turning.transform)), new RoundedPair());
        // ElevatorRound takes its target's position, (7, 8, 0).
        Assert.Equal(new Vector3(7, 8, 0), round.transform.position);
        Put(player, 30);
        Assert.Null(player.transform.parent);
    }

    /// <summary>
    /// Matches two angle pairs to within 0.01. Every pair hashes to 0, so Equals alone decides.
    /// </summary>
    class RoundedPair : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) => Mathf.Abs(a.Item1 - b.Item1) < 0.01f && Mathf.Abs(a.Item2 - b.Item2) < 0.01f;
        public int GetHashCode((float, float) pair) => 0;
    }

    [Fact]
    public void ConveyorPushesTheNinjaOnlyWhileInsideAndLoopsItsStrip()
    {
        var player = StartLevel();
        var belt = Make<Conveyor>("Belt", 40);
        Engine.Build(() =>
        {
            Scenes.Box(belt.gameObject, 4, 1, true);
            belt.IMMove = Scenes.Make("Strip");
            belt.StarPos = Scenes.Make("StripStart", 38).transform;
            belt.EndPos = Scenes.Make("StripEnd", 42).transform;
            (belt.speed, belt.IsMoveLeft) = (2, true);
        });
        // Inside the belt, the ninja is carried left to about 39.8 in 0.5 s, and the strip stays
        // between its start and end marks.
        Put(player, 41);
        Engine.Run(0.5f);
        Assert.Equal(39.8f, player.transform.position.x, 1);
        Assert.InRange(belt.IMMove.transform.position.x, 38, 42);
        // Outside the belt, the ninja stays at 30. The strip keeps looping inside 38 to 42 over
        // the next 2 s.
        Put(player, 30);
        Engine.Run(0.5f);
        Assert.Equal(30, player.transform.position.x, 3);
        Engine.Run(2);
        Assert.InRange(belt.IMMove.transform.position.x, 38, 42);
    }

    [Fact]
    public void SpringPushesTowardItsEndAndSetsTheJumpAnimations()
    {
        var player = StartLevel();
        var spring = Make<SpringsControl>("Spring", 40);
        Engine.Build(() =>
        {
            Scenes.Box(spring.gameObject, 1, 1, true);
            spring.gameObject.AddComponent<Animator>();
            spring.EndPos = Scenes.Make("SpringEnd", 40, 2).transform;
            spring.MaxForce = 400;
        });
        // The ninja is placed by position rather than Put, and one step lets the trigger fire.
        player.transform.position = new Vector3(40, 0, 0);
        Engine.Step();
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 10);
        Assert.Equal("jump", player.skeletonAnimation.AnimationName);
        // The spring sets an upward velocity above 10, the ninja's "jump" animation and the
        // Animator's Status of 1.
        Assert.Equal(1, spring.GetComponent<Animator>().GetInteger("Status"));
    }

    [Fact]
    public void GroundEffectComesOnEnterExitOrBoth()
    {
        StartLevel();
        var counts = new System.Collections.Generic.List<int>();
        foreach (var type in new[] { TypeCollider.ColTriggerEnter, TypeCollider.ColTriggerExit, TypeCollider.AllCollider })
        {
            // The 1.1 s run lets the previous round's effects expire, so each count covers only
            // its own box.
            Engine.Run(1.1f);
            var falling = Make<AddEfectGround>("Falling", 40, 5);
            falling.typeCol = type;
            Engine.Build(() => Scenes.Box(falling.gameObject, 1, 1, true));
            // Dropping into the ground and lifting back out produces one enter and one exit per
            // MapCollider.
            MoveTo(falling.gameObject, 40, 0);
            MoveTo(falling.gameObject, 40, 5);
            counts.Add(Object.FindObjectsOfType<AutoDestroyPool>().Count(fx => fx._pool == PoolType.EfGroundMap));
            Object.Destroy(falling.gameObject);
        }
        // The ground has a solid box and a trigger box, each a MapCollider.
        Assert.Equal(new[] { 2, 2, 4 }, counts);
    }

    /// <summary>
    /// Animation lengths in seconds: idle 1, shoot 1 with an attack event at 0.5, die 0.5, skill
    /// 0.4 and run 0.5.
    /// </summary>
    static SkeletonData Enemy() => new SkeletonData()
        .AddAnimation("idle", 1).AddAnimation("shoot", 1, (0.5f, "attack")).AddAnimation("die", 0.5f)
        .AddAnimation("skill", 0.4f).AddAnimation("run", 0.5f);

    [Fact]
    public void ShooterOpensShootsWhileTheNinjaIsInViewClosesAndDiesToADart()
    {
        var player = Put(StartLevel(), 34);
        Shooter shooter = null;
        Engine.Build(() =>
        {
            shooter = Scenes.Make("Shooter", 40).AddComponent<Shooter>();
            Scenes.Box(shooter.gameObject, 1, 1, true);
            shooter.Door = Scenes.Make("Door", 40);
            shooter.BGRBlack = Scenes.Make("Black", 40);
            shooter.BGRBlack.AddComponent<SpriteRenderer>();
            shooter.skeletonanimation = Scenes.Make("ShooterSkeleton", 40).AddComponent<SkeletonAnimation>();
            shooter.skeletonanimation.skeletonData = Enemy();
            (shooter.AnimIdle, shooter.AnimShoot, shooter.AnimDie, shooter.EventAttack) = ("idle", "shoot", "die", "attack");
            shooter.shooterLeft = true;
        });
        // With the ninja at x = 34, six units to the left, the door opens to 41.5 within 1 s.
        Engine.Run(1);
        Assert.Equal(41.5f, shooter.Door.transform.position.x);
        // Lifting the ninja out of line and putting it back makes the shooter start shooting.
        Put(player, 34, 3);
        Put(player, 34);
        Engine.Run(0.9f);
        Assert.Equal((41.5f, "shoot"), (shooter.Door.transform.position.x, shooter.OldAnim));
        Engine.Run(0.4f);
        // The fired dart moves left, away from x = 40, and is deactivated within 1 s.
        var dart = Find("DartEnemyShoot(Clone)").GetComponent<DartEnemyShooter>();
        Assert.True(dart.ismoveleft && dart.transform.position.x < 40);
        Engine.Run(1);
        Assert.False(dart.gameObject.activeSelf);
        // Once the ninja is invisible, the shooter returns to idle and its door closes to 40.
        player.SkillInvisible();
        Engine.Run(0.6f);
        Assert.Equal(("idle", 40f), (shooter.OldAnim, shooter.Door.transform.position.x));
        Engine.Run(3);
        // A ninja dart plays the die animation and disables the shooter's collider.
        MoveTo(Toucher("DartNinja", 0), 40);
        Assert.Equal("die", shooter.OldAnim);
        Assert.False(shooter.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void FastNinjaDashesAtANinjaInRangeAndLevelAndDiesToADart()
    {
        var player = Put(StartLevel(), 40);
        FastNinja enemy = null;
        Engine.Build(() =>
        {
            // The group parent at x = 10 does not change the enemy's world x of 45, which the
            // asserts read.
            enemy = Scenes.Make("FastNinja", 45, parent: Scenes.Make("EnemyGroup", 10).transform).AddComponent<FastNinja>();
            Scenes.Box(enemy.gameObject, 1, 1, true);
            enemy.ColliderTrap = Child("Blade", enemy.gameObject, 45);
            enemy.skeletonAnimation = Child("FastSkeleton", enemy.gameObject, 45).AddComponent<SkeletonAnimation>();
            enemy.skeletonAnimation.skeletonData = Enemy();
            (enemy.AnimIdle, enemy.AnimRun, enemy.AnimSkill1, enemy.AnimDie, enemy.rankAttack) = ("idle", "run", "skill", "die", 3);
        });
        Engine.Run(0.5f);
        Assert.Equal(45, enemy.transform.position.x);
        // At 2.5 units away, within rankAttack 3, the enemy still does not move while the ninja is
        // raised to y = 3.
        Put(player, 42.5f, 3);
        Engine.Run(0.2f);
        Assert.Equal(45, enemy.transform.position.x);
        // On the enemy's level, the blade is enabled and the enemy dashes to about 43 within 0.25
        // s.
        Put(player, 42.5f);
        Assert.True(enemy.ColliderTrap.activeSelf);
        Engine.Run(0.25f);
        Assert.Equal(43, enemy.transform.position.x, 2);
        // Once the ninja is out of range, the enemy returns to 45 within 0.5 s.
        Put(player, 30);
        Engine.Run(0.5f);
        Assert.Equal(45, enemy.transform.position.x);
        Put(player, 42.5f);
        Engine.Run(0.3f);
        MoveTo(Toucher("DartNinja", 0), enemy.transform.position.x);
        Engine.Run(0.6f);
        // The dart kills the enemy, and its object is destroyed after the 0.5 s die animation.
        Assert.True(enemy == null);
    }

    [Fact]
    public void BatBulletHomesOnTheNinjaOrTheCameraWhileTheDecoyIsOut()
    {
        var player = Put(StartLevel(), 40);
        var aimed = PoolSpawn.Instance.Spawn(PoolType.BatBullet, player.transform.position - new Vector3(3, 0, 0));
        // A bullet set with false is aimed at the spot where it was spawned, 3 units left of the
        // ninja. Lifting the ninja to y = 2 turns it upward.
        aimed.GetComponent<batBullet>().SetInforBullet(false);
        Engine.Step();
        Put(player, 40, 2);
        Engine.Run(0.3f);
        Assert.True(aimed.transform.right.y > 0);
        var bullet = PoolSpawn.Instance.Spawn(PoolType.BatBullet, new Vector3(44, 4, 0));
        // A bullet set with true homes on the ninja. From (44, 4) it points downward toward it.
        bullet.GetComponent<batBullet>().SetInforBullet(true);
        Engine.Run(0.5f);
        Assert.Same(player.gameObject, bullet.GetComponent<batBullet>().target);
        Assert.True(bullet.transform.right.y < 0);
        // When the ninja turns invisible, the bullet retargets the object tagged MainCamera. It is
        // deactivated within 3.5 s.
        player.SkillInvisible();
        Engine.Run(0.1f);
        Assert.Equal("MainCamera", bullet.GetComponent<batBullet>().target.tag);
        Engine.Run(3.5f);
        Assert.False(bullet.activeSelf);
    }

    [Fact]
    public void TestNinjaLoopsRunAndLogsEachFootstep()
    {
        var ninja = Make<Spine.Unity.Examples.TestNinja>("TestNinja");
        // The CharacterController is expected to have been added together with TestNinja.
        Assert.NotNull(ninja.GetComponent<CharacterController>());
        ninja.skeletonAnimation = ninja.gameObject.AddComponent<SkeletonAnimation>();
        ninja.skeletonAnimation.skeletonData = new SkeletonData().AddAnimation("Run", 0.5f, (0.25f, "Footstep"));
        // Footstep fires at 0.25 s in each 0.5 s loop, that is at 0.25 and 0.75 within 1.1 s, so
        // it is logged twice.
        Engine.Run(1.1f);
        Assert.Equal(2, Count("Hieu Ung Khoi"));
        Assert.Equal("Run", ninja.skeletonAnimation.AnimationName);
    }
}
