/*
 * Plays whole runs through Game: picks two runners, starts the run, swipes and waits, then checks
 * runner positions, animator states, hurdles, coins, the printed labels, sounds and ad lines.
 * Runners are found by tag through Game.Runner. Lookpoint is the transform of the first
 * waypoint_hurdle component found, the object that moves along its own path and drops hurdles and
 * coin trails, and Coins lists every coins component found, whether or not its object is active.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests
{
    static Transform Lookpoint => ((Component)Object.FindObjectsOfType(typeof(waypoint_hurdle))[0]).transform;

    static Transform[] Coins() => Object.FindObjectsOfType(typeof(coins)).Select(c => ((Component)c).transform).ToArray();

    [Fact]
    public void EachPickRunsItsLaneAfterHelpAndTheScoreGrows()
    {
        var game = new Game();
        game.Pick("Justin", "Mia");
        // Only the picked runners exist in play; the other two tags find nothing.
        Assert.Null(GameObject.FindWithTag("Alexis"));
        Assert.Null(GameObject.FindWithTag("Vincent"));
        // Each pass waits for help, with the score label at 50,60 reading 00000, then dismisses
        // it, pauses with escape and restarts at 640,476.
        for (int play = 0; play < 3; play++)
        {
            string help = game.Run("wait 1", "show");
            Assert.Contains("texture help_bg", help);
            Assert.Contains("label \"00000\" 50 60", help);
            Assert.Contains("scene play", game.Run("click 640 400", "escape", "click 640 476", "wait 0.02"));
        }
        Assert.DoesNotContain("help_bg", game.Screen());
        float x = Game.Runner("Justin").position.x;
        game.Run("wait 1");
        // Without a tap the runner stays put for a whole second.
        Assert.Equal(x, Game.Runner("Justin").position.x);
        game.Run("click 640 400", "wait 3");
        Assert.True(Game.In("Justin", "Run") && Game.In("Mia", "Run"));
        Assert.True(Game.Runner("Justin").position.x > x + 20);
        // The inner pick runs the lane at z -674 to -671 and the outer one -723 to -720; the
        // second game swaps the picks and so swaps the lanes.
        Assert.InRange(Game.Runner("Justin").position.z, -674, -671);
        Assert.InRange(Game.Runner("Mia").position.z, -723, -720);
        string hud = game.Screen();
        // After about three seconds of running the score reads 3 to 5, the high score at 50,170 is
        // still 00000 and the coin count at 1120,70 is 0.
        Assert.Matches("label \"0000[3-5]\" 50 60", hud);
        Assert.Contains("label \"00000\" 50 170", hud);
        Assert.Contains("label \"0\" 1120 70", hud);

        game = new Game();
        game.Pick("Mia", "Justin");
        game.Start();
        game.Run("wait 3");
        Assert.InRange(Game.Runner("Mia").position.z, -674, -671);
        Assert.InRange(Game.Runner("Justin").position.z, -723, -720);
    }

    [Fact]
    public void SwipesOnEachHalfJumpOrSlideThatRunnerAndClearTheRightHurdle()
    {
        var game = new Game();
        game.Pick("Justin", "Mia");
        game.Start();
        var inner = (CharacterController)GameObject.FindWithTag("Justin").GetComponent("CharacterController");
        var outer = (CharacterController)GameObject.FindWithTag("Mia").GetComponent("CharacterController");
        // A swipe on the right half works the outer runner, here a jump with the female jump
        // sound, and one on the left half slides the inner runner.
        Assert.Contains("sound jump_female", game.Run("wait 0.5", "swipe 900 500 900 300"));
        Assert.True(Game.In("Mia", "Jump") && Game.In("Justin", "Run"));
        Assert.Contains("sound slide", game.Run("swipe 300 300 300 500", "wait 0.02"));
        Assert.True(Game.In("Justin", "Slide"));
        // The jumping outer runner's controller shrinks to height 0.35 with center y 1.175, and
        // the sliding inner one to 0.7; back in Run the outer height is 1.6.
        Assert.Equal(0.35f, outer.height);
        Assert.Equal(1.175f, outer.center.y, 3);
        Assert.Equal(0.7f, inner.height);
        // A sideways swipe and a plain tap print nothing during the run.
        Assert.Equal("", game.Run("wait 1", "swipe 100 400 400 400", "click 900 400", "wait 0.02"));
        Assert.True(Game.In("Justin", "Run") && Game.In("Mia", "Run"));
        Assert.Equal(1.6f, outer.height);

        Transform hurdle = game.ClearNextHurdle("Justin");
        // Within 2 seconds of the swipe Justin must be a unit past the hurdle, with no death
        // printed at any point.
        Assert.True(game.Until(() => Game.Runner("Justin").position.x > hurdle.position.x + 1, 2));
        Assert.DoesNotContain("dead", game.All);
    }

    [Fact]
    public void TheLookpointDropsHurdlesAndCoinTrailsOutsideTheNoHurdleZoneUntilItsPathEnds()
    {
        var game = new Game();
        game.Pick("Justin", "Mia");
        game.Run("wait 5");
        Assert.True(Lookpoint.position.x > 75);
        // After five seconds the lookpoint is past x 75 but has dropped no hurdle; by 8.9 seconds
        // there is exactly one, beyond x 80 at z -697.1, with a coin within 6 units after it.
        Assert.Empty(Game.Hurdles());
        game.Run("wait 3.9");
        Transform first = Assert.Single(Game.Hurdles());
        Assert.True(first.position.x > 80);
        Assert.Equal(-697.1f, first.position.z, 2);
        Assert.Contains(Coins(), c => c.position.x >= first.position.x && c.position.x < first.position.x + 6);
        Transform path = ((waypoint_hurdle)Lookpoint.GetComponent("waypoint_hurdle")).waypoint_parent.transform;
        Transform end = path.GetChild(path.GetChildCount() - 1);
        // The lookpoint gets up to 90 seconds to come within 6 units of its path's last child.
        Assert.True(game.Until(() => end.position.x - Lookpoint.position.x < 6, 90));
        Lookpoint.SendMessage("churdle");
        game.Run("wait 1");
        int count = Game.Hurdles().Length, coins = Coins().Length;
        float x = Lookpoint.position.x;
        game.Run("wait 10");
        Assert.True(count > 10);
        Assert.Equal(count, Game.Hurdles().Length);
        Assert.Equal(coins, Coins().Length);
        // After churdle and the path's end, ten seconds add no hurdle or coin and the lookpoint
        // does not move.
        Assert.Equal(x, Lookpoint.position.x);
    }

    [Fact]
    public void ACoinAddsOneAndFiveToTheScoreSpinsAndComesBackAfter10s()
    {
        var game = new Game();
        game.Pick("Justin", "Mia");
        game.Start();
        // Score parses the five-digit label at 50,60.
        int Score() => int.Parse(Regex.Match(game.Screen(), "label \"(\\d+)\" 50 60").Groups[1].Value);
        Transform hurdle = game.ClearNextHurdle("Justin");
        GameObject coin = Coins().Where(c => c.position.x >= hurdle.position.x).OrderBy(c => c.position.x).First().gameObject;
        float spin = coin.transform.eulerAngles.y;
        int before = Score();
        Assert.True(game.Until(() =>
        {
            // before is refreshed on every frame while the coin is still active, so the difference
            // is taken across the frame of the pickup: 5 for the coin plus at most 1 from running.
            if (coin.activeSelf) before = Score();
            return !coin.activeSelf;
        }, 2));
        Assert.InRange(Score() - before, 5, 6);
        Assert.NotEqual(spin, coin.transform.eulerAngles.y);
        string screen = game.Screen();
        Assert.Contains("label \"1\" 1120 70", screen);
        Assert.Contains("object parti(Clone)", screen);
        Assert.Contains("sound coin_audio", game.All);
        game.Run("wait 9.9");
        // The coin is still gone at 9.9 seconds and back by 10.1.
        Assert.False(coin.activeSelf);
        game.Run("wait 0.2");
        Assert.True(coin.activeSelf);
    }

    [Fact]
    public void TouchingAHurdleEndsTheRunWithHighScoreAdsAndGameOver()
    {
        var game = new Game();
        game.Pick("Justin", "Mia");
        game.Start();
        // Without swipes Justin runs into a hurdle within 20 seconds, which plays the male death
        // sound.
        Assert.True(game.Until(() => game.All.Contains("sound dead_male"), 20));
        float justin = Game.Runner("Justin").position.x, look = Lookpoint.position.x, mia = Game.Runner("Mia").position.x;
        game.Run("wait 0.5");
        Assert.Equal(justin, Game.Runner("Justin").position.x);
        Assert.Equal(look, Lookpoint.position.x);
        Assert.True(Game.Runner("Mia").position.x > mia);
        mia = Game.Runner("Mia").position.x;
        string ads = game.Run("wait 1.5");
        // Justin and the lookpoint stop at once, while Mia moves on for half a second and then
        // less than 4 units over the next 1.5 seconds, during which the ads are shown.
        Assert.True(Game.Runner("Mia").position.x < mia + 4);
        Assert.Contains("ad interstitial\nad banner shown", ads);
        int high = PlayerPrefs.GetInt("hscore");
        Assert.True(high > 3);
        string screen = game.Screen();
        Assert.Contains("texture gameover", screen);
        Assert.Contains("button restart", screen);
        // Escape on the game over screen prints nothing.
        Assert.Equal("", game.Run("escape"));

        Assert.Contains("ad banner hidden\nscene play", game.Run("click 770 476"));
        // Restarting at 770,476 hides the banner and reloads play, where the stored high score
        // appears at 50,170 in five digits; after a second death, 510,476 leads to the menu.
        Assert.Contains($"label \"{high:00000}\" 50 170", game.Run("wait 0.02", "show"));
        game.Start();
        Assert.True(game.Until(() => Regex.Matches(game.All, "dead_male").Count == 2, 20));
        Assert.Contains("scene menu", game.Run("wait 2", "click 510 476"));
    }

    [Fact]
    public void PauseByEscapeOrButtonStopsTimeUntilResume()
    {
        var game = new Game();
        game.Pick("Justin", "Mia");
        // Escape before the run starts prints nothing.
        Assert.Equal("", game.Run("escape"));
        Assert.DoesNotContain("help_bg", game.Screen());
        // A tap starts the run, and escape a second later pauses it and shows the ads.
        string paused = game.Run("click 640 400", "wait 1", "escape");
        Assert.Contains("ad interstitial\nad banner shown", paused);
        Assert.Contains("texture gamepaused", game.Run("wait 0.02", "show"));
        float x = Game.Runner("Justin").position.x;
        game.Run("wait 1");
        Assert.Equal(x, Game.Runner("Justin").position.x);
        Assert.DoesNotContain("hidden", game.Run("escape"));
        // Escape resumes without hiding the banner; it is hidden within 1.1 seconds and the runner
        // moves again.
        Assert.Contains("ad banner hidden", game.Run("wait 1.1"));
        Assert.True(Game.Runner("Justin").position.x > x);

        // The pause button at 1220,175 shows the banner, resume at 840,476 hides it and time runs
        // at scale 1 again; after escape, 440,476 goes to the menu.
        Assert.Contains("ad banner shown", game.Run("click 1220 175"));
        Assert.Contains("ad banner hidden", game.Run("click 840 476"));
        Assert.True(Time.timeScale == 1);
        Assert.Contains("scene menu", game.Run("escape", "click 440 476"));
    }

    [Fact]
    public void ARunnersOwnSoundIsHeardOnlyInRunWithMusicOn()
    {
        var game = new Game();
        game.Pick("Justin", "Mia");
        // The runner's own sound is muted before the run, heard once it runs and muted again
        // during the jump.
        Assert.True(Game.Runner("Justin").audio.mute);
        game.Start();
        game.Run("wait 0.1");
        Assert.False(Game.Runner("Justin").audio.mute);
        game.Run("swipe 300 500 300 300", "wait 0.02");
        Assert.True(Game.Runner("Justin").audio.mute);

        game = new Game();
        // With the music turned off in the menu, the sound stays muted even in Run.
        game.Run("click 1190 120");
        game.Pick("Justin", "Mia");
        game.Start();
        game.Run("wait 0.1");
        Assert.True(Game.Runner("Justin").audio.mute);
    }
}
