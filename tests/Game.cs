using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start with typed lines, as a player would, and reads what it printed.</summary>
public class Game
{
    readonly StringWriter output = new StringWriter();

    public Game()
    {
        Console.SetError(TextWriter.Null);
        Engine.output = output;
        Host.Start();
        Run("wait 0.02");
    }

    /// <summary>A scene of a few objects, for a lone component.</summary>
    public static void Scene(Action build)
    {
        Engine.output = TextWriter.Null;
        Engine.scenes["test"] = build;
        Engine.Boot("test");
    }

    /// <summary>Runs the lines and returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines)
            Host.Command(line);
        return output.ToString().Substring(from);
    }

    /// <summary>All that was printed since the start.</summary>
    public string All => output.ToString();

    public string Screen() => Run("show");

    public void Click(string name)
    {
        string[] at = Screen().Split('\n').First(l => l.StartsWith("object " + name + " ")).Split(' ');
        Run($"click {at[2]} {at[3]}");
    }

    /// <summary>Play, the two picks (inner first), then Next.</summary>
    public string Pick(string inner, string outer)
    {
        Run("click 640 580", "wait 0.1");
        Click(inner);
        Click(outer);
        return Run("click 1150 700", "wait 0.02");
    }

    /// <summary>Dismisses help, then taps to start the run.</summary>
    public void Start() => Run("click 640 400", "wait 0.1", "click 640 400");

    /// <summary>Runs frames until done holds, for at most the given seconds of game time.</summary>
    public bool Until(Func<bool> done, float seconds)
    {
        for (int frame = 0; frame < seconds * 50 && !done(); frame++)
            Run("wait 0.02");
        return done();
    }

    public static Transform Runner(string tag) => GameObject.FindWithTag(tag).transform;

    public static bool In(string tag, string state) =>
        ((Animator)GameObject.FindWithTag(tag).GetComponent("Animator")).GetCurrentAnimatorStateInfo(0).IsName(state);

    /// <summary>The hurdles dropped so far and still active.</summary>
    public static Transform[] Hurdles() => UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider))
        .Select(c => ((Component)c).transform).Where(t => t.gameObject.tag == "hurdle").ToArray();

    /// <summary>The nearest hurdle ahead of a runner, or null.</summary>
    public static Transform HurdleAhead(Transform runner) =>
        Hurdles().Where(t => t.position.x > runner.position.x).OrderBy(t => t.position.x).FirstOrDefault();

    /// <summary>Waits until the inner runner is 3 units from the next hurdle, then swipes on the left
    /// half: up over a low one, down under a high one. Returns the hurdle.</summary>
    public Transform ClearNextHurdle(string inner)
    {
        Transform hurdle = null;
        Until(() => (hurdle = HurdleAhead(Runner(inner))) != null && hurdle.position.x - Runner(inner).position.x < 3, 30);
        Run(hurdle.name.StartsWith("low") ? "swipe 300 500 300 300" : "swipe 300 300 300 500");
        return hurdle;
    }
}
