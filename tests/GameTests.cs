using System.Linq;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameTests : SceneTest
{
    private static Transform Tank { get { return Find("PlayerTank").transform; } }
    private static Transform Marker { get { return Tank.Find("spriteMarker"); } }
    private static Transform Muzzle { get { return Tank.Find("muzzle"); } }

    /// <summary>Turns the tank into another player's copy.</summary>
    private static void MakeTankRemote()
    {
        foreach (NetworkBehaviour script in Find("PlayerTank").GetComponents<NetworkBehaviour>())
            script.isLocalPlayer = false;
    }

    [Test]
    public void HudShowsLifeScoreAmmoAndTheResultUntilCleaned()
    {
        Do("scene gamescene");
        PlayerCanvas hud = PlayerCanvas.Instance;
        hud.SetLife(3);
        hud.SetScore(4);
        hud.SetAmmo(5);
        Assert.That(new[] { "txt_life", "txt_score", "txt_ammo" }.Select(n => Find<Text>(n).text), Is.EqualTo(new[] { "生命: 3", "得分: 4", "炮弹: 5" }));

        // True activates txt_result with the win text, false swaps in the loss text, and
        // CleanResult hides it again.
        hud.SetResult(true);
        Assert.That(Find("txt_result").activeSelf && Find<Text>("txt_result").text == "敌人全部消灭", Is.True);
        hud.SetResult(false);
        Assert.That(Find<Text>("txt_result").text, Is.EqualTo("你输了"));
        hud.CleanResult();
        Assert.That(Find("txt_result").activeSelf, Is.False);
    }

    [Test]
    public void TimedNoticesHideAfterTwoSecondsWhileAddBotAndGiftDropStay()
    {
        Do("scene gamescene");
        PlayerCanvas hud = PlayerCanvas.Instance;
        hud.ShowAddBotNotify(true);
        hud.ShowGiftDroppingNotify(true);
        hud.ShowAddHealthNotify(true);
        hud.ShowAddAmmoNotify(true);
        hud.ShowFireSpeedNotify(true);
        hud.ShowMoveSpeedNotify(true);
        string[] timed = { "txt_addlife_notify", "txt_addammo_notify", "txt_addfirespeed_notify", "txt_addmovespeed_notify" };

        // The four timed notices are still up at 1.9 seconds and gone by 2.1, which pins their
        // timer at two seconds; the add-bot and gift-drop notices stay up.
        Do("wait 1.9");
        Assert.That(Active(timed), Is.All.True);
        Do("wait 0.2");
        Assert.That(Active(timed), Is.All.False);
        Assert.That(Active("txt_addbot_notify", "txt_giftdrop_notify"), Is.All.True);
    }

    [Test]
    public void ASecondCanvasDestroysItself()
    {
        Do("scene gamescene");
        PlayerCanvas first = PlayerCanvas.Instance;
        // The copy carries its own PlayerCanvas while Instance already holds the first, so after a
        // frame the copy is destroyed and compares equal to null.
        var copy = (GameObject)Object.Instantiate(first.gameObject, new Vector3(), Quaternion.identity);
        Do("wait 0.01");
        Assert.That(PlayerCanvas.Instance, Is.SameAs(first));
        Assert.That(copy == null, Is.True);
    }

    [Test]
    public void AddBotSpawnsABotThatGoesAfterThePlayer()
    {
        Do("scene gamescene", "click btn_addbot", "wait 0.01");
        // The scene already holds one bot, so the click makes two, and the second in object order
        // is the new one.
        GameObject[] bots = PlayerLoop.objects.Where(o => o.name == "BotTank" && o.activeInHierarchy).ToArray();
        Assert.That(bots, Has.Length.EqualTo(2));
        var agent = bots[1].GetComponent<NavMeshAgent>();
        Assert.That(agent.hasPath && agent.destination.Equals(Tank.position), Is.True);
    }

    [Test]
    public void HudLayoutScalesToTheScreen()
    {
        // The screen size is set before the scene loads so that the layout code sees 2200 by 900.
        Screen.width = 2200;
        Screen.height = 900;
        Do("scene gamescene");
        Assert.That(Find<RectTransform>("txt_life").position, Is.EqualTo(new Vector3(300, 75, 0)));
        Assert.That(Find<RectTransform>("txt_life").sizeDelta, Is.EqualTo(new Vector2(500, 120)));
        Assert.That(Find<Text>("txt_life").fontSize, Is.EqualTo(100));
        Assert.That(Find<Text>("txt_result").fontSize, Is.EqualTo(200));
    }

    [Test]
    public void FireButtonLayoutScalesToTheScreen()
    {
        Screen.width = 2200;
        Screen.height = 900;
        Do("scene gamescene");
        Assert.That(Find<RectTransform>("btn_fire").position, Is.EqualTo(new Vector3(1920, 405, 0)));
        Assert.That(Find<RectTransform>("btn_fire").sizeDelta, Is.EqualTo(new Vector2(340, 75)));
        Assert.That(Find("btn_fire").GetComponentInChildren<Text>().fontSize, Is.EqualTo(60));
    }

    [Test]
    public void HudShowsTheLocalPlayersScoreAtStartAndOnChange()
    {
        Do("scene gamescene");
        Assert.That(Find<Text>("txt_score").text, Is.EqualTo("得分: 0"));
        // The score field is set directly, so only the SyncVar hook called after the next frame
        // can bring the HUD text to 7.
        Find<Score>("PlayerTank").m_currentScore = 7;
        Do("wait 0.01");
        Assert.That(Find<Text>("txt_score").text, Is.EqualTo("得分: 7"));
    }

    [Test]
    public void AnotherPlayersCopyHidesItsFireButtonAndLeavesTheHudScore()
    {
        // Loading without the host command lets the tank be made remote before the first wait runs
        // its scripts.
        SceneManager.LoadScene("gamescene");
        MakeTankRemote();
        Do("wait 0.01");
        Assert.That(Find("btn_fire").activeSelf, Is.False);
        Find<Score>("PlayerTank").m_currentScore = 7;
        Do("wait 0.01");
        Assert.That(Find<Text>("txt_score").text, Is.Empty);
    }

    [Test]
    public void RadarGrowsAUnitAFrameWrapsAtAHundredAndTakesTheServersColour()
    {
        Do("scene gamescene");
        // After loading, the radar is 1 by 1; 99 frames bring it to 100, and one more wraps it to
        // 1.
        Assert.That(Find<RectTransform>("radar").sizeDelta, Is.EqualTo(new Vector2(1, 1)));
        for (int i = 0; i < 99; i++)
            PlayerLoop.Frame(1 / 60f);
        Assert.That(Find<RectTransform>("radar").sizeDelta, Is.EqualTo(new Vector2(100, 100)));
        Do("wait 0.01");
        Assert.That(Find<RectTransform>("radar").sizeDelta, Is.EqualTo(new Vector2(1, 1)));

        // The radar image takes the colour only when the hook runs after the next frame.
        Find<RadarEffect>("PlayerTank").SetColor(new Color(1, 0, 0));
        Do("wait 0.01");
        Assert.That(Find<Image>("radar").color, Is.EqualTo(new Color(1, 0, 0)));

        // A colour set before spawn comes with the spawn state, which calls no hook.
        SceneManager.LoadScene("gamescene");
        Find<RadarEffect>("PlayerTank").SetColor(new Color(0, 0, 1));
        Do("wait 0.01");
        Assert.That(Find<Image>("radar").color, Is.EqualTo(new Color(0, 0, 1)));
    }

    [Test]
    public void ArrowKeysAimAndAnotherPlayersCopyMirrorsTheSyncedAim()
    {
        // One second of Up Arrow brings the marker to 3 and half a second of Down Arrow to 2.5, so
        // it moves one unit a second from 2. Muzzle and barrel pitch to an x angle of 350, ten
        // degrees up.
        Do("scene gamescene", "key UpArrow 1");
        Assert.That(Marker.position.y, Is.EqualTo(3).Within(0.02));
        Assert.That(Muzzle.position.y, Is.EqualTo(2).Within(0.02));
        Assert.That(Muzzle.eulerAngles.x, Is.EqualTo(350).Within(0.2));
        Assert.That(Tank.Find("barrel").eulerAngles.x, Is.EqualTo(350).Within(0.2));
        Do("key DownArrow 0.5");
        Assert.That(Marker.position.y, Is.EqualTo(2.5).Within(0.02));

        // Once remote, the muzzle ignores local moves: pushed away, it is back at the synced
        // position one frame later.
        MakeTankRemote();
        Vector3 synced = Muzzle.position;
        Muzzle.position = new Vector3(0, 9, 9);
        Do("wait 0.01");
        Assert.That(Muzzle.position, Is.EqualTo(synced));
    }

    [Test]
    public void ArrowKeysKeepTheMarkerBetweenPointSixAndThreePointSixAboveTheTank()
    {
        // At one unit a second, three seconds up would reach 5, but the marker stops near 3.6;
        // five seconds down would pass zero, but it stops near 0.6.
        Do("scene gamescene", "key UpArrow 3");
        Assert.That(Marker.position.y, Is.InRange(3.59, 3.62));
        Do("key DownArrow 5");
        Assert.That(Marker.position.y, Is.InRange(0.58, 0.61));
    }

    [Test]
    public void SticksDriveTurnAndAim()
    {
        // Full forward for one second covers 5 units along z, and the engine pitch rises to 1.2
        // while driving.
        Do("scene gamescene", "stick left 0 1", "wait 1");
        Assert.That(Tank.position.z, Is.EqualTo(5).Within(0.05));
        Assert.That(Find<AudioSource>("PlayerTank").pitch, Is.EqualTo(1.2f));

        // The tank turns 50 degrees in one second while the sub camera rolls to 310, that is minus
        // 50.
        Do("stick left 1 1", "wait 1");
        Assert.That(Tank.eulerAngles.y, Is.EqualTo(50).Within(0.5));
        Assert.That(Find("SubCamera").transform.eulerAngles.z, Is.EqualTo(310).Within(0.5));

        Do("stick left 0 0", "stick right 0 1", "wait 1");
        Assert.That(Marker.position.y, Is.EqualTo(3).Within(0.02));
        Assert.That(Find<AudioSource>("PlayerTank").pitch, Is.EqualTo(1f));
    }

    [Test]
    public void TurningFlipsInReverseAndTheRightStickKeepsTheMarkerInBounds()
    {
        // Steering right in reverse ends at 310, the mirror of the 50 degrees reached going
        // forward.
        Do("scene gamescene", "stick left 1 -1", "wait 1");
        Assert.That(Tank.eulerAngles.y, Is.EqualTo(310).Within(0.5));

        Do("stick left 0 0", "stick right 0 1", "wait 3");
        Assert.That(Marker.position.y, Is.InRange(3.59, 3.62));
        Do("stick right 0 -1", "wait 5");
        Assert.That(Marker.position.y, Is.InRange(0.58, 0.61));
    }

    [Test]
    public void TouchControlsAreOffInTheWindowsEditor()
    {
        // Set before loading so the scene's scripts see the editor; a held left stick then moves
        // nothing.
        Application.platform = RuntimePlatform.WindowsEditor;
        Do("scene gamescene");
        Assert.That(Active("JoystickCanvas", "btn_addbot", "btn_fire"), Is.All.False);
        Find<SimpleTouchController>("LeftSimpleTouchJoystick").Touch(new Vector2(0, 1));
        Do("wait 1");
        Assert.That(Tank.position, Is.EqualTo(new Vector3()));
    }

    [Test]
    public void BotTurnsAtThirtyDegreesASecondChasesAndFiresEveryFiveSeconds()
    {
        Do("scene gamescene", "wait 1");
        Transform bot = Find("BotTank").transform;
        Assert.That(bot.eulerAngles.y, Is.InRange(29, 31));
        Assert.That(bot.GetComponent<NavMeshAgent>().destination, Is.EqualTo(Tank.position));
        Assert.That(bot.position.z, Is.LessThan(17));

        // At 5.2 seconds one bullet exists, its Text reading BotTank; at 9.9 there is still one,
        // before a shot five seconds after the first would be due.
        Do("wait 4.2");
        GameObject[] bullets = PlayerLoop.objects.Where(o => o.name == "Bullet(Clone)").ToArray();
        Assert.That(bullets.Select(b => b.GetComponent<Text>().text), Is.EqualTo(new[] { "BotTank" }));
        Do("wait 4.7");
        Assert.That(PlayerLoop.objects.Count(o => o.name == "Bullet(Clone)"), Is.EqualTo(1));
    }

    [Test]
    public void BotStopsWithinTenUnitsAndKeepsStillWithNoPlayerLeft()
    {
        Do("scene gamescene", "wait 4");
        Transform bot = Find("BotTank").transform;
        Vector3 stopped = bot.position;
        Assert.That(Vector3.Distance(stopped, Tank.position), Is.LessThan(10));
        Do("wait 1");
        Assert.That(bot.position, Is.EqualTo(stopped));

        Do("scene gamescene", "wait 1");
        bot = Find("BotTank").transform;
        Object.Destroy(Find("PlayerTank"));
        Do("wait 0.01");
        Vector3 left = bot.position;
        Do("wait 1");
        Assert.That(bot.position, Is.EqualTo(left));
    }

    [Test]
    public void BotRetargetsToTheNearestPlayerEveryThreeSeconds()
    {
        Do("scene gamescene");
        // With speed 0 the bot stays put. The new tank at z 35 is the nearest player at 3 seconds;
        // once it is at 80, the tank at the origin wins at 6, and the destination reaches the
        // origin by 7.1.
        Find<NavMeshAgent>("BotTank").speed = 0;
        Transform other = new GameObject("OtherTank") { tag = "Player" }.transform;
        other.position = new Vector3(0, 0, 35);
        // Retargets at 3 and 6 seconds; the path follows the target at 5 and 7.
        Do("wait 3.1");
        other.position = new Vector3(0, 0, 80);
        Do("wait 2");
        Assert.That(Find<NavMeshAgent>("BotTank").destination, Is.EqualTo(other.position));
        Do("wait 1.8");
        Assert.That(Find<NavMeshAgent>("BotTank").destination, Is.EqualTo(other.position));
        Do("wait 0.2");
        Assert.That(Find<NavMeshAgent>("BotTank").destination, Is.EqualTo(new Vector3()));
    }
}
