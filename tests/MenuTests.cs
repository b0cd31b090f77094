/*
 * Drives the main menu through Game's typed clicks, escapes and waits, then reads the printed
 * screen and sound lines and the stored PlayerPrefs. Each test starts a new Game. Menu reaches the
 * main_menu component on the main camera, and Showcase joins the names of the objects whose
 * ai_character components are found, so two calls can be compared to see whether the showcase pair
 * changed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static main_menu Menu => (main_menu)Camera.main.GetComponent("main_menu");

    static string Showcase() => string.Join(",", Object.FindObjectsOfType(typeof(ai_character)).Select(c => ((Component)c).gameObject.name));

    [Fact]
    public void MusicAndSoundButtonsToggleTheirSettings()
    {
        var game = new Game();
        string screen = game.Screen();
        foreach (string part in new[] { "texture title", "button play", "button m_on", "button s_on" })
            Assert.Contains(part, screen);
        // The music button sits at 1190,120: the first click stops the music and stores 1, the
        // second starts bg_music again and stores 0.
        Assert.Contains("music stopped", game.Run("click 1190 120"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        // A wait of one frame comes before show so the redrawn m_off button is printed.
        Assert.Contains("button m_off", game.Run("wait 0.02", "show"));
        Assert.Contains("music bg_music", game.Run("click 1190 120"));
        Assert.Equal(0, PlayerPrefs.GetInt("music"));

        game.Run("click 1190 290");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        // With the sound setting at 1, clicking play gives no click sound; escape then returns to
        // the menu for the next toggle.
        Assert.DoesNotContain("sound click_sound", game.Run("click 640 580", "escape"));
        game.Run("click 1190 290");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Contains("sound click_sound", game.Run("click 640 580"));
    }

    [Fact]
    public void EscapeOpensTheQuitPromptWhereNoGoesBackAndYesQuits()
    {
        var game = new Game();
        Assert.Contains("texture quit_bg", game.Run("escape", "show"));
        // No sits at 804,487 and returns to the menu; two escapes open and close the prompt again.
        Assert.Contains("button play", game.Run("click 804 487", "wait 0.02", "show"));
        Assert.Contains("button play", game.Run("escape", "escape", "wait 0.02", "show"));
        game.Run("escape");
        // Yes sits at 500,487.
        Assert.Contains("quit", game.Run("click 500 487"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PicksAreAQueueOfTwoAndNextTakesThemToPlay()
    {
        var game = new Game();
        string screen = game.Run("click 640 580", "wait 0.02", "show");
        Assert.Contains("texture sel", screen);
        Assert.Contains("object Justin", screen);
        string showcase = Showcase();
        // Eleven seconds on the selection screen leave the pair alone, while going back at 100,700
        // or by escape swaps it.
        game.Run("wait 11");
        Assert.Equal(showcase, Showcase());
        Assert.Contains("button play", game.Run("click 100 700", "wait 0.02", "show"));
        Assert.NotEqual(showcase, Showcase());
        showcase = Showcase();
        game.Run("click 640 580", "wait 0.02", "escape", "wait 0.02");
        Assert.NotEqual(showcase, Showcase());

        game.Run("click 640 580", "wait 0.02");
        game.Click("Justin");
        Assert.True(Menu.justin.GetCurrentAnimatorStateInfo(0).IsName("Step"));
        // One pick alone shows no next button.
        Assert.DoesNotContain("button next", game.Screen());
        game.Click("Mia");
        // A third pick drops the oldest, Justin, so Mia becomes inner and Alexis outer, as stored
        // below.
        game.Click("Alexis");
        game.Run("wait 0.02");
        Assert.DoesNotContain("sound", game.Run("click 571 400"));
        Assert.Contains("scene play", game.Run("click 1150 700"));
        Assert.Equal("Mia", PlayerPrefs.GetString("inner"));
        Assert.Equal("Alexis", PlayerPrefs.GetString("outer"));
    }

    [Fact]
    public void ShowcasePairsStartApartJumpAndSlideAtTheirObstaclesAndSwap()
    {
        static void StartPoints()
        {
            foreach (Component c in Object.FindObjectsOfType(typeof(ai_character)))
                Assert.Equal(c.gameObject.name == "Alexis" || c.gameObject.name == "Vincent" ? -415 : -343, c.transform.position.x, 2);
        }
        var game = new Game();
        Assert.Equal("Alexis,Justin", Showcase());
        StartPoints();
        var alexis = (Animator)Object.FindObjectsOfType(typeof(ai_character)).Cast<Component>().First(c => c.gameObject.name == "Alexis").GetComponent("Animator");
        // Alexis must reach Jump within 5 seconds and then Slide within 5 more; four seconds later
        // the pair has swapped to Vincent and Mia, Alexis has no z velocity left and every
        // showcase runner is back at its start x.
        Assert.True(game.Until(() => alexis.GetCurrentAnimatorStateInfo(0).IsName("Jump"), 5));
        Assert.True(alexis.transform.position.z > -1280);
        Assert.True(game.Until(() => alexis.GetCurrentAnimatorStateInfo(0).IsName("Slide"), 5));
        game.Run("wait 4");
        Assert.Equal("Vincent,Mia", Showcase());
        Assert.Equal(0, alexis.rigidbody.velocity.z);
        StartPoints();
    }
}
