/*
 * Checks the small per-object scripts one at a time. Each test builds a minimal scene, then moves
 * the clock with Engine.Step or Engine.Run, or draws gizmos once. It then compares the object's
 * position, text, active flags, sorting order or gizmo line with the value its script should
 * produce.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EngineJobsTests : GameTest
{
    [Fact]
    public void BackgroundFollowsTheCameraAtItsProportion()
    {
        Engine.Build(() =>
        {
            Scenes.Make("Main Camera", 10, 0, tag: "MainCamera");
            Scenes.Make("Background", 0, 3).AddComponent<BackGroundControl>().Proportion = 0.2f;
        });
        Engine.Step();
        // The camera is at x 10 and the proportion is 0.2, so x 8 is 10 × (1 − 0.2); y stays at
        // the background's own 3.
        Assert.Equal(new Vector3(8, 3, 0), Find("Background").transform.position);
    }

    [Fact]
    public void CheckFpsShowsTheSmoothedFrameRate()
    {
        var fps = Make<checkFps>("Fps");
        fps.FpsTxt = fps.gameObject.AddComponent<Text>();
        // Every step lasts 0.02 s, which is 1 / 0.02 = 50 frames a second. The 200 steps give the
        // smoothing time to settle, and precision 1 compares the shown text to one decimal place.
        for (int i = 0; i < 200; i++) Engine.Step(0.02f);
        Assert.Equal(50, float.Parse(fps.FpsTxt.text), 1);
    }

    [Fact]
    public void TutorialShowsItsStepOnceAndHidesItAfterTimeDisable()
    {
        var canvas = new GameObject[2];
        checkTutorial tutorial = null;
        Engine.Build(() =>
        {
            tutorial = Scenes.Make("Tutorial", 5).AddComponent<checkTutorial>();
            Scenes.Box(tutorial.gameObject, 1, 1, true);
            for (int i = 0; i < 2; i++) (canvas[i] = Scenes.Make("Canvas" + i)).SetActive(false);
            tutorial.TutorialCanvas = canvas;
            tutorial.CurrentStep = 1;
            Scenes.Box(Scenes.Make("Ninja", 0, 0, tag: "Ninja"), 1, 1, false);
        });
        var ninja = Find("Ninja").transform;
        // Moving the ninja onto the tutorial's trigger box at x 5 makes the overlap that shows
        // step 1's canvas.
        ninja.position = new Vector3(5, 0, 0);
        Engine.Step();
        Assert.True(canvas[1].activeSelf);
        Assert.False(canvas[0].activeSelf);
        Engine.Run(3.1f);
        Assert.False(canvas[1].activeSelf);
        // Leaving and then entering again must not show the step a second time.
        ninja.position = new Vector3(0, 0, 0);
        Engine.Step();
        ninja.position = new Vector3(5, 0, 0);
        Engine.Step();
        Assert.False(canvas[1].activeSelf);
    }

    [Fact]
    public void TrapFlashesTheParticleForHalfASecond()
    {
        var off = Make<offparticle>("Off");
        Engine.Build(() =>
        {
            Scenes.Box(off.gameObject, 1, 1, true);
            off.Partt = Scenes.Make("Partt");
            off.Partt.SetActive(false);
            Scenes.Box(Scenes.Make("Saw", 3, 0, tag: "Trap"), 1, 1, false);
        });
        Engine.Step();
        Assert.False(off.Partt.activeSelf);
        // Moving the Trap-tagged saw from x 3 onto the trigger at 0 starts the flash; 0.55 s
        // later, just past half a second, the flash has ended.
        Find("Saw").transform.position = new Vector3(0, 0, 0);
        Engine.Step();
        Assert.True(off.Partt.activeSelf);
        Engine.Run(0.55f);
        Assert.False(off.Partt.activeSelf);
    }

    [Fact]
    public void TrailGetsItsSortingOrder()
    {
        SetLayerTrailRender layer = null;
        Engine.Build(() =>
        {
            var trail = Scenes.Make("Trail");
            trail.AddComponent<TrailRenderer>();
            layer = trail.AddComponent<SetLayerTrailRender>();
            layer.idLayer = 7;
        });
        Engine.Step();
        Assert.Equal(7, layer.GetComponent<TrailRenderer>().sortingOrder);
    }

    [Fact]
    public void GizmoLineRunsFromPointAToPointB()
    {
        var gizmo = Make<demoGixmo>("Gizmo");
        gizmo.PointA = Scenes.Make("A", 1, 2).transform;
        gizmo.PointB = Scenes.Make("B", 4, 6).transform;
        Engine.DrawGizmos();
        var line = Assert.Single(Gizmos.lines);
        Assert.Equal((new Vector3(1, 2, 0), new Vector3(4, 6, 0), Color.gray), (line.from, line.to, line.color));
    }
}
