/*
 * Builds small one-off scenes through Game.Scene and checks one game component in each by stepping
 * the engine a frame at a time. Objects are made inside the build callback and kept in captured
 * locals, so the test body can reach them after Engine.Boot has run the callback. Assertions then
 * read transforms, materials, flags or the error log after a set number of Engine.Frame calls.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Fifty frames count as one second here, which is the step the orbit test's expected angle
    /// assumes.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    static float Distance(Transform t, Vector3 p) => (t.position - p).magnitude;

    [Fact]
    public void WaypointRunnerVisitsEachPointInTurnStopsAtTheEndAndStaysUpright()
    {
        GameObject runner = null;
        Vector3 corner = new Vector3(20, 0, 20), end = new Vector3(20, 0, 40);
        Game.Scene(() =>
        {
            var path = new GameObject("path");
            foreach (Vector3 p in new[] { new Vector3(0, 0, 20), corner, end })
                Scenes.Make("waypoint", p, path.transform);
            runner = Scenes.Make("runner", Vector3.zero);
            // The tilt checks that the first frame levels the runner around x and z.
            runner.transform.rotation = Quaternion.Euler(10, 0, 5);
            runner.AddComponent<CharacterController>();
            var walk = runner.AddComponent<waypoint>();
            walk.waypoint_parent = path;
            walk.speed = 10;
        });
        Frames(1);
        Assert.Equal(0, runner.transform.eulerAngles.x, 3);
        Assert.Equal(0, runner.transform.eulerAngles.z, 3);
        // One frame levels the runner but leaves it in place: it moves only after the start
        // message.
        Assert.Equal(Vector3.zero, runner.transform.position);
        runner.SendMessage("start");
        float nearest = float.MaxValue;
        // The nearest distance is tracked because the runner may pass near the corner rather than
        // through it, hence the 5-unit tolerance.
        for (int i = 0; i < 500; i++)
        {
            Engine.Frame();
            nearest = Math.Min(nearest, Distance(runner.transform, corner));
        }
        Assert.True(nearest < 5);
        Vector3 stopped = runner.transform.position;
        Assert.True(Distance(runner.transform, end) < 5);
        // Fifty more frames without motion show that it halts at the last point instead of turning
        // back.
        Frames(50);
        Assert.Equal(stopped, runner.transform.position);
    }

    [Fact]
    public void GroundHitParentsTheRunnerToAMovingBridgeBelowAndLetsGoOverOtherGround()
    {
        GameObject runner = null, bridge = null;
        Game.Scene(() =>
        {
            // The bridge box spans y -1 to 0, so the runner at 0.15 stands just above its top, and
            // the ground box beside it spans x 5 to 15.
            bridge = Scenes.Make("bridge", new Vector3(0, -0.5f, 0));
            bridge.tag = "Moving_Bridge";
            bridge.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
            Scenes.Make("ground", new Vector3(10, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
            runner = Scenes.Make("runner", new Vector3(0, 0.15f, 0));
            runner.AddComponent<GroundHit>();
        });
        var ground = (GroundHit)runner.GetComponent("GroundHit");
        Frames(1);
        Assert.Same(bridge.transform, runner.transform.parent);
        Assert.True(ground.ground_hit);
        // Over the plain ground the parent is dropped and world x stays 10, since the parent
        // setter keeps world position.
        runner.transform.position = new Vector3(10, 0.15f, 0);
        Frames(1);
        Assert.Null(runner.transform.parent);
        Assert.Equal(10, runner.transform.position.x, 3);
        runner.transform.position = new Vector3(10, 3, 0);
        Frames(1);
        Assert.False(ground.ground_hit);
        // At x 30 the runner is beyond both boxes; at y 3 it is above one, and both give no ground
        // hit.
        runner.transform.position = new Vector3(30, 3, 0);
        Frames(1);
        Assert.False(ground.ground_hit);
    }

    [Fact]
    public void RenderSortingSetsItsOwnQueueOrEachChildsOrPrintsItsHint()
    {
        // Standard error is captured because the missing-renderer hint is expected there.
        var log = new StringWriter();
        Console.SetError(log);
        Material own = new Material(), first = new Material(), second = new Material();
        Game.Scene(() =>
        {
            var solo = Scenes.Make("solo", Vector3.zero);
            solo.AddComponent<Renderer>().sharedMaterial = own;
            solo.AddComponent<ObjectRenderSorting>().queue = 2000;
            var group = Scenes.Make("group", Vector3.zero);
            group.AddComponent<ObjectRenderSorting>().applyToChildren = true;
            foreach (Material m in new[] { first, second })
                Scenes.Make("child", Vector3.zero, group.transform).AddComponent<Renderer>().sharedMaterial = m;
            Scenes.Make("bare", Vector3.zero).AddComponent<ObjectRenderSorting>();
        });
        // No frame is run: the queues are already set once Game.Scene returns.
        Assert.Equal(2000, own.renderQueue);
        // The group sets no queue, so its two child materials both get 3000.
        Assert.Equal(3000, first.renderQueue);
        Assert.Equal(3000, second.renderQueue);
        Assert.Contains("No renderer found on this GameObject", log.ToString());
    }

    [Fact]
    public void PlaneResizeFitsTheCameraSizeAndTheScreen()
    {
        GameObject plane = null;
        Game.Scene(() =>
        {
            var camera = Scenes.Make("camera", Vector3.zero);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>().orthographicSize = 10;
            plane = Scenes.Make("plane", Vector3.zero);
            plane.AddComponent<Plane_ReSize>();
        });
        Frames(1);
        // The camera size 10 gives a z scale of 2, and x is 1.6 times that, which is where the
        // screen's proportions enter.
        Assert.Equal(3.2f, plane.transform.localScale.x, 3);
        Assert.Equal(0.1f, plane.transform.localScale.y, 3);
        Assert.Equal(2f, plane.transform.localScale.z, 3);
    }

    [Fact]
    public void RotateAroundOrbitsItsTargetAboutWorldUpAt10DegreesASecond()
    {
        GameObject orbiter = null;
        Game.Scene(() =>
        {
            var target = Scenes.Make("target", new Vector3(5, 0, 5));
            orbiter = Scenes.Make("orbiter", new Vector3(15, 2, 5));
            orbiter.AddComponent<RotateAround>().target = target.transform;
        });
        Frames(50);
        // After 50 frames at 10 degrees a second the orbiter has turned 10 degrees (PI/18) about
        // world up around the target 10 units away, and a positive turn about up carries +x toward
        // -z, so z falls below 5 while y stays 2.
        Assert.True(Distance(orbiter.transform, new Vector3(5 + 10 * MathF.Cos(MathF.PI / 18), 2, 5 - 10 * MathF.Sin(MathF.PI / 18))) < 0.01f);
    }
}
