/*
 * Drives the start menu by clicks and Escape and checks that its layout scales to the screen, that
 * start loads the lobby after its sound, and how the help, about and quit panels show and hide one
 * another. Help pages switch between mobile and desktop pictures by platform.
 */
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMenuTests : SceneTest
{
    [Test]
    public void LayoutScalesTheDesignToTheScreen()
    {
        // The screen size is set before the scene loads so that the layout is computed for 2200 by
        // 900.
        Screen.width = 2200;
        Screen.height = 900;
        Do("scene startscene");

        // The start button sits at x 1100, half the screen width, and the background fills the
        // whole screen; all help pages and their buttons start hidden.
        Assert.That(Find<RectTransform>("btn_start").position, Is.EqualTo(new Vector3(1100, 525, 0)));
        Assert.That(Find<RectTransform>("btn_start").sizeDelta, Is.EqualTo(new Vector2(400, 60)));
        Assert.That(Find("btn_start").GetComponentInChildren<Text>().fontSize, Is.EqualTo(40));
        Assert.That(Find<RectTransform>("background").sizeDelta, Is.EqualTo(new Vector2(2200, 900)));
        Assert.That(Find<RectTransform>("btn_quit_yes").position, Is.EqualTo(new Vector3(880, 382.5f, 0)));
        Assert.That(Find<Text>("txt_about").fontSize, Is.EqualTo(100));
        Assert.That(Active("help_one", "help_one_mobile", "help_two", "help_two_mobile", "btn_backhelp", "btn_nexthelp", "btn_quithelp"), Is.All.False);
    }

    [Test]
    public void StartPlaysTheSoundAndLoadsTheLobbyASecondLater()
    {
        // The click plays the canvas sound at once. The scene is still startscene at 0.9 seconds
        // and lobbyscene by 1.1, so the load comes one second after the click.
        Do("scene startscene", "click btn_start");
        Assert.That(Find<AudioSource>("StartCanvas").isPlaying, Is.True);

        Do("wait 0.9");
        Assert.That(SceneManager.GetActiveScene().name, Is.EqualTo("startscene"));
        Do("wait 0.2");
        Assert.That(SceneManager.GetActiveScene().name, Is.EqualTo("lobbyscene"));
    }

    [Test]
    public void HelpGoesToPageTwoBackAndOutToTheMenu()
    {
        // With the platform left as the reset engine sets it, help shows the mobile picture and
        // hides the menu buttons and background.
        Do("scene startscene", "click btn_help");
        Assert.That(Active("help_one_mobile", "btn_nexthelp"), Is.All.True);
        Assert.That(Active("btn_start", "btn_help", "btn_quitgame", "btn_about", "background", "help_one", "btn_backhelp"), Is.All.False);

        Do("click btn_nexthelp");
        Assert.That(Active("help_two_mobile", "btn_backhelp", "btn_quithelp"), Is.All.True);
        Assert.That(Active("help_one_mobile", "btn_nexthelp"), Is.All.False);

        Do("click btn_backhelp");
        Assert.That(Active("help_one_mobile", "btn_nexthelp"), Is.All.True);
        Assert.That(Active("help_two_mobile", "btn_backhelp", "btn_quithelp"), Is.All.False);

        Do("click btn_nexthelp", "click btn_quithelp");
        Assert.That(Active("btn_start", "btn_help", "btn_quitgame", "btn_about", "background"), Is.All.True);
        Assert.That(Active("help_one_mobile", "help_two_mobile", "btn_backhelp", "btn_quithelp", "btn_nexthelp"), Is.All.False);
    }

    [Test]
    public void HelpShowsTheDesktopPicturesOnlyOnTheWindowsPlayer()
    {
        // On the Windows player, help_one and help_two take the place of the mobile pictures on
        // each page, and quitting help hides them again.
        Application.platform = RuntimePlatform.WindowsPlayer;
        Do("scene startscene", "click btn_help");
        Assert.That(Active("help_one", "help_one_mobile"), Is.EqualTo(new[] { true, false }));
        Do("click btn_nexthelp");
        Assert.That(Active("help_one", "help_two", "help_two_mobile"), Is.EqualTo(new[] { false, true, false }));
        Do("click btn_backhelp");
        Assert.That(Active("help_one", "help_two"), Is.EqualTo(new[] { true, false }));
        Do("click btn_nexthelp", "click btn_quithelp");
        Assert.That(Active("help_two"), Is.All.False);
    }

    [Test]
    public void AboutPanelOpensAndCloses()
    {
        Do("scene startscene", "click btn_about");
        Assert.That(Find("AboutPanel").activeSelf, Is.True);
        Do("click btn_about_back");
        Assert.That(Find("AboutPanel").activeSelf, Is.False);
    }

    [Test]
    public void QuitPanelOpensOnEscapeOrItsButtonAndQuitsOnYes()
    {
        Do("scene startscene", "click btn_quitgame");
        Assert.That(Find("QuitGamePanel").activeSelf, Is.True);
        Do("click btn_quit_cancel");
        Assert.That(Find("QuitGamePanel").activeSelf, Is.False);

        // Escape opens the same quit panel as its button, and yes sets PlayerLoop.quit.
        Do("key Escape");
        Assert.That(Find("QuitGamePanel").activeSelf, Is.True);
        Do("click btn_quit_yes");
        Assert.That(PlayerLoop.quit, Is.True);
    }
}
