/*
 * Builds small scenes from scratch around single trap and tween components, runs them in simulated
 * time and checks angles, positions, active flags and logged sounds. Traps are set off by Toucher
 * objects that MoveTo moves into or out of their trigger boxes. Engine.Build holds scene setup,
 * and values made inside it reach the test through captured locals. Effects and EffectPool let
 * tests count effects spawned from a pool.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class TweenJobsTests : GameTest
{
    /// <summary>
    /// Takes one Z angle sample after each engine step, stepping 1/60 of a second of requested time
    /// at a time, so six seconds gives roughly 360 samples.
    /// </summary>
    static List<float> Angles(Transform t, float seconds)
    {
        var angles = new List<float>();
        for (float s = 0; s < seconds; s += 1f / 60)
        {
            Engine.Step();
            angles.Add(AngleZ(t));
        }
        return angles;
    }

    [Fact]
    public void SkeletonTrapSwingsBetweenMinusAndPlus85()
    {
        var trap = Make<SekeletonTrap>("Skeleton");
        trap.time = 1;
        var angles = Angles(trap.transform, 6);
        // Over six seconds the swing reaches within a degree of -85 and 85 but never goes more
        // than 0.1 past either one.
        Assert.InRange(angles.Min(), -85.1f, -84);
        Assert.InRange(angles.Max(), 84, 85.1f);
    }

    [Fact]
    public void AxeShakesSwingsToMinusAngleAndBackWithAnglesClamped()
    {
        var wide = Make<AXTrap>("Wide");
        // An amplitude of 120 is clamped to 90, and the negative -30 swings as 30, so both use the
        // size of the angle, capped at 90.
        wide.AlphaRotate = 120;
        wide.speedRotate = 1;
        var negative = Make<AXTrap>("Negative");
        negative.AlphaRotate = -30;
        negative.speedRotate = 1;
        var shaking = Angles(wide.transform, 0.9f);
        // At least one sample more than a degree away from 90 shows the shake before the first
        // swing.
        Assert.Contains(shaking, a => Mathf.Abs(a - 90) > 1);
        Engine.Run(1.05f);
        // By about 1.95 s both axes sit at the negative of their angle, and about three seconds
        // later at the positive.
        Assert.Equal(-90, AngleZ(wide.transform), 0);
        Assert.Equal(-30, AngleZ(negative.transform), 0);
        Engine.Run(3);
        Assert.Equal(90, AngleZ(wide.transform), 0);
        Assert.Equal(30, AngleZ(negative.transform), 0);
    }

    [Fact]
    public void SpearGroupsDropAndRiseInTurn()
    {
        SpearsOf(out var even, out var odd);
        Engine.Run(0.5f);
        // Half a second in, the even group is down by distanceMoveY and the odd group is up. The
        // two then swap every 1.6 s.
        Assert.Equal((-1f, 0f), (even.position.y, odd.position.y));
        Engine.Run(1.6f);
        Assert.Equal((0f, -1f), (even.position.y, odd.position.y));
        Engine.Run(1.6f);
        Assert.Equal((-1f, 0f), (even.position.y, odd.position.y));
    }

    static void SpearsOf(out Transform even, out Transform odd)
    {
        // Out parameters cannot be captured by a lambda in C#, so the setup writes to locals that
        // are copied out afterwards.
        Transform a = null, b = null;
        Engine.Build(() =>
        {
            var spear = Scenes.Make("Spears").AddComponent<TrapSpear>();
            spear.IdEvenTransform = a = Scenes.Make("Even").transform;
            spear.IdOddTransform = b = Scenes.Make("Odd", 2).transform;
            spear.distanceMoveY = 1;
            spear.timeDelay = 0.5f;
        });
        even = a;
        odd = b;
    }

    [Fact]
    public void SpikeWallStartsOnceTurnsTheHandleAndDropsItsWallsASecondLater()
    {
        // Set inside Build so the test body can check them.
        GameObject icon = null, handle = null;
        var walls = new List<GameObject>();
        Engine.Build(() =>
        {
            var trap = Scenes.Make("SpikeWall").AddComponent<SpikeWallTrap>();
            // Two walls at x 10 and 11, both at y 5, which DeltaY 2 should lower to 3.
            for (int i = 0; i < 2; i++) walls.Add(Scenes.Make("Wall" + i, 10 + i, 5));
            trap.ListWall = walls;
            trap.DeltaY = 2;
            trap.timeEfect = 0.5f;
            trap.timeShakeStart = 0.3f;
            var start = Scenes.Make("Start", 0, 0, trap.transform).AddComponent<ColliderStartTrapWallSpike>();
            Scenes.Box(start.gameObject, 1, 1, true);
            start.Icon = icon = Scenes.Make("Icon");
            start.Handle = handle = Scenes.Make("Handle");
        });
        // The ninja starts outside the 1x1 start trigger at the origin, so nothing happens until
        // it moves to 0.
        var ninja = Toucher("Ninja", 5);
        Engine.Step();
        Assert.False(icon.activeSelf);
        MoveTo(ninja, 0);
        Engine.Run(0.8f);
        Assert.True(icon.activeSelf);
        Assert.Equal(-30, AngleZ(handle.transform), 1);
        // The handle turns to -30 while the walls are still up after 0.8 s.
        Assert.Equal(5, walls[0].transform.position.y, 0);
        // Leaving and re-entering must not restart the trap.
        MoveTo(ninja, 5);
        MoveTo(ninja, 0);
        Engine.Run(1.1f);
        Assert.Equal(3, walls[0].transform.position.y, 2);
        // The first wall is already at 3 while the second is still near 5, so the walls drop one
        // after the other.
        Assert.Equal(5, walls[1].transform.position.y, 0.3);
        Engine.Run(2);
        Assert.All(walls, w => Assert.Equal(3, w.transform.position.y, 2));
    }

    /// <summary>A pool with the EfGroundMap effect, its prefab kept under an inactive parent as in the level.</summary>
    static void EffectPool() => Scenes.Pooled(Scenes.Make("Pool").AddComponent<PoolSpawn>(), PoolType.EfGroundMap, Hidden("Prefabs"));

    /// <summary>
    /// Positions of every live effect clone, used to count effects and check where they appeared.
    /// </summary>
    static Vector3[] Effects() => Object.FindObjectsOfType<Transform>().Where(t => t.name == "EfGroundMap(Clone)").Select(t => t.position).ToArray();

    [Fact]
    public void BamboosRiseOneAfterAnotherOnTheFirstEntryOnlyWithAnEffectEach()
    {
        var bamboos = new List<GameObject>();
        Engine.Build(() =>
        {
            EffectPool();
            var trap = Scenes.Make("Bamboo").AddComponent<BambooTrapControl>();
            Scenes.Box(trap.gameObject, 1, 1, true);
            // Bamboos at x 3 and 4, at y 0, each with the pooled effect it spawns when it rises.
            for (int i = 0; i < 2; i++) bamboos.Add(Scenes.Make("Bamboo" + i, 3 + i));
            foreach (var bamboo in bamboos) bamboo.AddComponent<BamboTrap>().typeEfect = PoolType.EfGroundMap;
            trap.ListBamboo = bamboos;
            trap.ListTimeDelay = new List<float> { 0.2f, 0.2f };
            trap.deltaY = 2;
            trap.SpeedTrap = 0.5f;
        });
        var ninja = Toucher("Ninja", 0);
        Engine.Run(0.75f);
        // At 0.75 s the first bamboo has risen by deltaY 2 and the second has not started. The one
        // effect is at the first bamboo's x.
        Assert.Equal((2f, 0f), (bamboos[0].transform.position.y, bamboos[1].transform.position.y));
        Assert.Equal(3, Assert.Single(Effects()).x);
        Engine.Run(0.8f);
        MoveTo(ninja, 5, 5);
        // A second entry after the first has finished must change nothing, so the end state has
        // only two effects, not four.
        MoveTo(ninja, 0);
        Engine.Run(2);
        Assert.All(bamboos, b => Assert.Equal(2, b.transform.position.y));
        Assert.Equal(2, Effects().Length);
    }

    [Fact]
    public void MatrixBambooTurnsTowardItsEndPointMovesThereAndShowsAnEffect()
    {
        GameObject bamboo = null;
        Engine.Build(() =>
        {
            // The trigger sits at x 5, away from the bamboo at the origin and its end point at (1,
            // 1).
            var matrix = Scenes.Make("Matrix", 5).AddComponent<MatrixBambooControl>();
            Scenes.Box(matrix.gameObject, 1, 1, true);
            EffectPool();
            bamboo = Scenes.Make("Bamboo");
            bamboo.AddComponent<BamBooMatrix>()._type = PoolType.EfGroundMap;
            matrix.ListBamboo = new List<GameObject> { bamboo };
            matrix.ListEndPos = new List<GameObject> { Scenes.Make("End", 1, 1) };
            matrix.ListTimeDelay = new List<float> { 0.5f };
            matrix._timeMove = 0.5f;
        });
        Toucher("Ninja", 5);
        Engine.Step();
        // Right after the touch the bamboo is turned to -45 degrees and has not yet moved or
        // spawned an effect.
        Assert.Equal(-45, AngleZ(bamboo.transform), 0);
        Assert.Empty(Effects());
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(1, 1, 0), bamboo.transform.position);
        // The effect appears at the end point once the bamboo gets there.
        Assert.Equal(new Vector3(1, 1, 0), Assert.Single(Effects()));
    }

    [Fact]
    public void FallingPlatformShakesDropsHoldsComesBackAndOnlyThenTakesTheNinjaAgain()
    {
        ElevatorOneCollider platform = null;
        // The platform is placed at world y 20 under a parent at y 10, with a 2x1 trigger box.
        Engine.Build(() => Scenes.Box((platform = Scenes.Make("Platform", 0, 20, Scenes.Make("Group", 0, 10).transform)
            .AddComponent<ElevatorOneCollider>()).gameObject, 2, 1, true));
        var ninja = Toucher("Ninja", 0, 30);
        Engine.Step();
        // The ninja first stands above, then drops onto the platform at y 20.
        MoveTo(ninja, 0, 20);
        Engine.Run(1);
        // For the first second it only shakes and stays at y 20.
        Assert.Equal(20, platform.transform.position.y, 0);
        Engine.Run(1.5f);
        // It falls 15 units to y 5 and holds there with its collider off.
        Assert.Equal(5, platform.transform.position.y, 2);
        Engine.Run(2.5f);
        Assert.Equal(5, platform.transform.position.y, 2);
        Assert.False(platform.isCollider);
        Engine.Run(1.6f);
        Assert.Equal(20, platform.transform.position.y, 2);
        // About 5.6 s after the touch it is back at y 20 and takes touches again, which the final
        // drop shows.
        Assert.True(platform.isCollider);
        MoveTo(ninja, 0, 30);
        MoveTo(ninja, 0, 20);
        Engine.Run(2.5f);
        Assert.Equal(5, platform.transform.position.y, 2);
    }

    [Fact]
    public void DoorOpensIgnoresTouchesUntilClosedThenOpensAgain()
    {
        GameObject door = null;
        Engine.Build(() =>
        {
            var control = Scenes.Make("DoorTrigger").AddComponent<ActiveAndCloseDoor>();
            Scenes.Box(control.gameObject, 1, 1, true);
            door = Scenes.Make("Door", 0, 0, control.transform);
            control._Door = door.AddComponent<DOTweenAnimation>();
            control._Door.animationType = DOTweenAnimationType.LocalMove;
            control._Door.endValueV3 = new Vector3(0, 2, 0);
            control._Door.duration = 0.5f;
            control._Door.autoPlay = false;
        });
        // A dart and the ninja both count as touches here, and both start outside the trigger.
        var dart = Toucher("DartNinja", 5);
        var ninja = Toucher("Ninja", -5);
        Engine.Run(0.5f);
        Assert.Equal(0, door.transform.localPosition.y);
        MoveTo(dart, 0);
        Engine.Run(0.6f);
        Assert.Equal(2, door.transform.localPosition.y, 3);
        MoveTo(ninja, 0);
        // Touching while the door is open does not open it again, so the sound has played only
        // once.
        Assert.Equal(1, Count("Sound: DoorOpen"));
        Engine.Run(3.5f);
        // The door closes on its own within about four seconds of opening.
        Assert.Equal(0, door.transform.localPosition.y, 3);
        MoveTo(ninja, -5);
        MoveTo(ninja, 0);
        Engine.Run(0.6f);
        Assert.Equal(2, door.transform.localPosition.y, 3);
        Assert.Equal(2, Count("Sound: DoorOpen"));
    }

    [Fact]
    public void ActiveTrapSoundsOnceAndPlaysItsAnimationsOnEveryTouch()
    {
        var anims = new DOTweenAnimation[2];
        Engine.Build(() =>
        {
            var trap = Scenes.Make("Trap").AddComponent<ActiveTrap>();
            Scenes.Box(trap.gameObject, 1, 1, true);
            for (int i = 0; i < 2; i++)
            {
                anims[i] = Scenes.Make("Part" + i, 3, 0).AddComponent<DOTweenAnimation>();
                anims[i].endValueV3 = new Vector3(1, 0, 0);
                anims[i].isRelative = true;
                // Loops of -1 repeat forever and the move is relative, so the parts keep sliding
                // away from x 3.
                anims[i].loops = -1;
                anims[i].autoPlay = false;
            }
            trap.DoAnim = anims;
        });
        var ninja = Toucher("Ninja", -5);
        Engine.Step();
        MoveTo(ninja, 0);
        Engine.Run(0.5f);
        Assert.All(anims, a => Assert.NotEqual(3, a.transform.position.x));
        // One part is paused so the next touch can be seen to set it moving again.
        anims[0].DOPause();
        var paused = anims[0].transform.position.x;
        MoveTo(ninja, -5);
        MoveTo(ninja, 0);
        Engine.Run(0.2f);
        Assert.NotEqual(paused, anims[0].transform.position.x);
        // Both touches played the animations, but the sound played only on the first.
        Assert.Equal(1, Count("Sound: DoorOpen"));
    }

    [Fact]
    public void PathLapsItsClosedPathFacingAlongIt()
    {
        var paths = Make<Paths>("Paths");
        paths.target = Scenes.Make("Target").transform;
        Engine.Run(2);
        var halfway = paths.target.position;
        // The path loops every four seconds: away from the origin at 2 s, back near it at 4 s and
        // at the 2 s point again at 6 s.
        Assert.True(halfway.magnitude > 1);
        Assert.NotEqual(Quaternion.identity.eulerAngles, paths.target.eulerAngles);
        Engine.Run(2);
        Assert.True(paths.target.position.magnitude < 0.2f);
        Engine.Run(2);
        Assert.True((paths.target.position - halfway).magnitude < 0.2f);
    }

    [Fact]
    public void SequenceMovesTurnsAndColoursTheCube()
    {
        var sequences = Make<Sequences>("Sequences");
        // A sprite renderer gives the cube a renderer whose material colour the sequence changes.
        Engine.Build(() => sequences.cube = Scenes.Make("Cube").AddComponent<SpriteRenderer>().transform);
        var material = sequences.cube.GetComponent<Renderer>().material;
        Engine.Run(1);
        // For the first second the cube does not move.
        Assert.Equal(0, sequences.cube.position.x);
        Engine.Run(2);
        Assert.Equal(3, sequences.cube.position.x, 1);
        Assert.Equal(45, sequences.cube.eulerAngles.y, 1.5);
        Engine.Run(2);
        Assert.Equal(6, sequences.cube.position.x, 1);
        Assert.Equal(0, Mathf.DeltaAngle(0, sequences.cube.eulerAngles.y), 0);
        // Only the blue channel is compared because it is what tells Unity's yellow, about 0.02
        // blue, from white at 1.
        Assert.Equal(Color.yellow.b, material.color.b, 1);
        Engine.Run(4);
        // At 9 s the sequence has come back to x 0 and white.
        Assert.Equal(0, sequences.cube.position.x, 1);
        Assert.Equal(Color.white.b, material.color.b, 1);
    }
}
