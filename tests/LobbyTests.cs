/*
 * Drives the lobby scene with key presses and clicks and checks its quit panel, the LobbyOptions
 * object that outlives scene loads, Escape on the in-game top panel, and a server-list row's join
 * button. The join test captures standard output to count StartClient calls.
 */
using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;
using UnityEngine.UI;

public class LobbyTests : SceneTest
{
    [Test]
    public void EscapeOpensTheLobbyQuitPanelWhichCancelsOrQuits()
    {
        // Escape opens the quit panel, cancel closes it, and quit sets PlayerLoop.quit.
        Do("scene lobbyscene", "key Escape");
        Assert.That(Find("LobbyQuitPanel").activeSelf, Is.True);
        Do("click btn_lobby_cancel");
        Assert.That(Find("LobbyQuitPanel").activeSelf, Is.False);

        Do("key Escape", "click btn_lobby_quit");
        Assert.That(PlayerLoop.quit, Is.True);
    }

    [Test]
    public void OneLobbyOptionsSurvivesSceneLoadsAndIgnoresEscapeOutsideTheLobby()
    {
        Do("scene lobbyscene");
        LobbyOptions first = LobbyOptions.Instance;

        // In the game scene, Escape leaves the quit panel shut. Reloading the lobby keeps the same
        // instance and leaves a single object named LobbyOptions.
        Do("scene gamescene", "key Escape");
        Assert.That(first.m_quitPanel.activeSelf, Is.False);

        Do("scene lobbyscene");
        Assert.That(LobbyOptions.Instance, Is.SameAs(first));
        Assert.That(PlayerLoop.objects.Count(o => o.name == "LobbyOptions"), Is.EqualTo(1));
    }

    [Test]
    public void EscapeTogglesTheTopPanelOnlyInGame()
    {
        // The first Escape hides txt_top and disables the TopPanel image, the second restores
        // both, and in the lobby Escape changes neither.
        Do("scene gamescene", "key Escape");
        Assert.That(Find("txt_top").activeSelf || Find<Image>("TopPanel").enabled, Is.False);
        Do("key Escape");
        Assert.That(Find("txt_top").activeSelf && Find<Image>("TopPanel").enabled, Is.True);

        Do("scene lobbyscene", "key Escape");
        Assert.That(Find("txt_top").activeSelf && Find<Image>("TopPanel").enabled, Is.True);
    }

    [Test]
    public void JoinButtonJoinsTheMatchTheRowWasLastPopulatedWithOnce()
    {
        Do("scene lobbyscene");
        var row = Find<LobbyServerEntry>("ServerEntry");
        var manager = Find<LobbyManager>("LobbyManager");
        var green = new Color(0, 1, 0);
        row.Populate(new MatchInfoSnapshot { name = "room", currentSize = 2, maxSize = 4, networkId = (NetworkID)7 }, manager, green);
        Assert.That(new[] { row.serverInfoText.text, row.slotInfo.text }, Is.EqualTo(new[] { "room", "2/4" }));
        Assert.That(Find<Image>("ServerEntry").color, Is.EqualTo(green));

        // The row is repopulated with network id 9. The join must use id 9 and log StartClient
        // once, so the listener from the first Populate must not also fire.
        row.Populate(new MatchInfoSnapshot { name = "room", currentSize = 2, maxSize = 4, networkId = (NetworkID)9 }, manager, green);
        TextWriter stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Do("click btn_join");
        Console.SetOut(stdout);
        Assert.That(manager.matchInfo.networkId, Is.EqualTo((NetworkID)9));
        Assert.That(log.ToString().Split('\n').Count(l => l.Contains("StartClient")), Is.EqualTo(1));
    }
}
