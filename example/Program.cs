// The start: a short host that does the engine's part. It builds each scene's objects as the scene
// file would hold them (no art), runs the player loop at 60 frames a second and passes typed input.
using System;
using System.Linq;
using System.Reflection;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The scenes' objects, built when SceneManager loads a scene's name.</summary>
public static class Scenes
{
    /// <summary>
    /// Runs through PlayerLoop.sceneBuilder after SceneManager.LoadScene has destroyed the old root
    /// objects. Only these three exact lowercase names build anything, so any other name leaves an
    /// empty scene.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "startscene")
            StartScene();
        else if (scene == "lobbyscene")
            LobbyScene();
        else if (scene == "gamescene")
            GameScene();
    }

    public static void StartScene()
    {
        // Every serialized reference is wired by hand, as a scene file would hold it, and each
        // MakeButton call registers the matching StartUIAdjustor handler, so a typed "click
        // btn_help" runs ClickHelp.
        var ui = Make("StartCanvas", null, typeof(StartUIAdjustor), typeof(AudioSource)).GetComponent<StartUIAdjustor>();
        Transform canvas = ui.transform;
        ui.m_audio = ui.GetComponent<AudioSource>();
        ui.m_backgroundImage = Make<Image>("background", canvas);
        ui.m_startButton = MakeButton("btn_start", canvas, ui.ClickStartGame);
        ui.m_helpButton = MakeButton("btn_help", canvas, ui.ClickHelp);
        ui.m_quitgameButton = MakeButton("btn_quitgame", canvas, ui.ClickQuitGame);
        ui.m_aboutButton = MakeButton("btn_about", canvas, ui.ClickAbout);
        ui.m_backhelpButton = MakeButton("btn_backhelp", canvas, ui.ClickBack);
        ui.m_quithelpButton = MakeButton("btn_quithelp", canvas, ui.ClickQuitHelp);
        ui.m_nexthelpButton = MakeButton("btn_nexthelp", canvas, ui.ClickNext);
        ui.m_helpBGIone = Make<Image>("help_one", canvas);
        ui.m_helpBGIone_mobile = Make<Image>("help_one_mobile", canvas);
        ui.m_helpBGItwo = Make<Image>("help_two", canvas);
        ui.m_helpBGItwo_mobile = Make<Image>("help_two_mobile", canvas);

        // Each panel is built with its children first and only then switched off. The children
        // stay active themselves but not in the hierarchy, so "click btn_quit_yes" finds nothing
        // until something shows the panel.
        ui.m_quitgamePanel = Make("QuitGamePanel", canvas, typeof(Image));
        ui.m_quitpanelText = Make<Text>("txt_quit", ui.m_quitgamePanel.transform);
        ui.m_quitpanelYES = MakeButton("btn_quit_yes", ui.m_quitgamePanel.transform, ui.ClickQuitYES);
        ui.m_quitpanelCancel = MakeButton("btn_quit_cancel", ui.m_quitgamePanel.transform, ui.ClickQuitCancel);
        ui.m_quitgamePanel.SetActive(false);

        ui.m_aboutPanel = Make("AboutPanel", canvas, typeof(Image));
        ui.m_aboutpanelText = Make<Text>("txt_about", ui.m_aboutPanel.transform);
        ui.m_aboutpanelQuit = MakeButton("btn_about_back", ui.m_aboutPanel.transform, ui.ClickAboutQuit);
        ui.m_aboutPanel.SetActive(false);
    }

    public static void LobbyScene()
    {
        var options = Make<LobbyOptions>("LobbyOptions", null);
        options.m_quitPanel = Make("LobbyQuitPanel", options.transform, typeof(Image));
        MakeButton("btn_lobby_quit", options.m_quitPanel.transform, options.QuitGame);
        MakeButton("btn_lobby_cancel", options.m_quitPanel.transform, options.Cancel);
        options.m_quitPanel.SetActive(false);

        Make<Text>("txt_top", Make("TopPanel", null, typeof(Image), typeof(LobbyTopPanel)).transform);

        // One row of the lobby's match list, populated as the list does with a listed match.
        var manager = Make<LobbyManager>("LobbyManager", null);
        // The row is a root object, and its join button gets no listener here; Populate receives
        // the snapshot and the manager instead.
        var row = Make("ServerEntry", null, typeof(Image), typeof(LobbyServerEntry)).GetComponent<LobbyServerEntry>();
        row.serverInfoText = Make<Text>("txt_server", row.transform);
        row.slotInfo = Make<Text>("txt_slots", row.transform);
        row.joinButton = MakeButton("btn_join", row.transform, null);
        // Populate runs before any frame, so LobbyManager's Start has not yet called
        // StartMatchMaker. The matchmaker exists only after the frame that the "scene" command
        // runs. The snapshot is one room with 1 of 4 places taken.
        row.Populate(new MatchInfoSnapshot { name = "room", currentSize = 1, maxSize = 4, networkId = (NetworkID)1 }, manager, Color.white);
    }

    public static void GameScene()
    {
        // Set before anything runs, so the [Server] check in GameManager.AddBot passes.
        NetworkServer.active = true;

        var hud = Make("PlayerCanvas", null, typeof(PlayerCanvas), typeof(UIAdjustor));
        var layout = hud.GetComponent<UIAdjustor>();
        layout.m_txt_life = Make<Text>("txt_life", hud.transform);
        layout.m_txt_score = Make<Text>("txt_score", hud.transform);
        layout.m_txt_ammo = Make<Text>("txt_ammo", hud.transform);
        layout.m_txt_result = Make<Text>("txt_result", hud.transform);
        layout.m_txt_addbot_notify = Make<Text>("txt_addbot_notify", hud.transform);
        layout.m_txt_giftdrop_notify = Make<Text>("txt_giftdrop_notify", hud.transform);
        layout.m_txt_addlife_notify = Make<Text>("txt_addlife_notify", hud.transform);
        layout.m_txt_addammo_notify = Make<Text>("txt_addammo_notify", hud.transform);
        // The object name differs from the field's name. The "show" command must use
        // txt_addfirespeed_notify, and likewise txt_addmovespeed_notify on the next line.
        layout.m_txt_firespeed_notify = Make<Text>("txt_addfirespeed_notify", hud.transform);
        layout.m_txt_movespeed_notify = Make<Text>("txt_addmovespeed_notify", hud.transform);
        layout.m_subCamera = Make<Camera>("SubCamera", null);

        // These names must match the ones the "stick" command looks up, or that command silently
        // does nothing.
        var joysticks = Make("JoystickCanvas", null);
        Make("LeftSimpleTouchJoystick", joysticks.transform, typeof(SimpleTouchController));
        Make("RightSimpleTouchJoystick", joysticks.transform, typeof(SimpleTouchController));
        MakeButton("btn_addbot", joysticks.transform, hud.GetComponent<PlayerCanvas>().AddBot);

        var topPanel = Make("TopPanel", null, typeof(Image), typeof(LobbyTopPanel));
        topPanel.GetComponent<LobbyTopPanel>().isInGame = true;
        Make<Text>("txt_top", topPanel.transform);

        // Prefab pulls the bullet out of PlayerLoop.objects, so it never runs and neither Find nor
        // "show" sees it. It remains only as the object that bots hold in m_bullet.
        GameObject bullet = PlayerLoop.Prefab(Make("Bullet", null, typeof(Text)));
        var manager = Make<GameManager>("GameManager", null);
        // AddBot clones this prefab as "BotTank(Clone)" at (20, 0, 20). Instantiate remaps the
        // clone's m_muzzle and m_engineAudio to its own parts, while m_bullet still refers to the
        // shared bullet outside the bot's tree.
        manager.m_botPrefab = PlayerLoop.Prefab(MakeBot("BotTank", bullet));
        manager.m_botSpawnPoint = Make("BotSpawnPoint", null).transform;
        manager.m_botSpawnPoint.position = new Vector3(20, 0, 20);

        var tank = Make("PlayerTank", null, typeof(AudioSource), typeof(MyPlayerController), typeof(InfoTouches),
            typeof(MuzzlePosSync), typeof(Score), typeof(MiniUIAdjustor), typeof(RadarEffect));
        tank.tag = "Player";
        // The tank sits at the origin while its children are placed, so these world positions
        // equal their local ones, and the children move with the tank afterwards.
        GameObject muzzle = Make("muzzle", tank.transform), barrel = Make("barrel", tank.transform), marker = Make("spriteMarker", tank.transform);
        muzzle.transform.position = new Vector3(0, 1, 1);
        marker.transform.position = new Vector3(0, 2, 5);
        GameObject fire = MakeButton("btn_fire", tank.transform, null).gameObject;
        var touches = tank.GetComponent<InfoTouches>();
        touches.m_muzzle = muzzle;
        touches.m_barrle = barrel;
        touches.m_spriteMarker = marker;
        touches.m_btn_fire = fire;
        touches.m_engineAudio = tank.GetComponent<AudioSource>();
        var aim = tank.GetComponent<MuzzlePosSync>();
        aim.m_muzzle = muzzle;
        aim.m_barrle = barrel;
        aim.m_spriteMarker = marker;
        tank.GetComponent<MiniUIAdjustor>().m_fireBtn = fire;
        tank.GetComponent<RadarEffect>().m_image = Make<Image>("radar", tank.transform);
        // Every NetworkBehaviour on the tank is marked as the local player's, so scripts that
        // branch on isLocalPlayer take that path from their first frame.
        foreach (NetworkBehaviour script in tank.GetComponents<NetworkBehaviour>())
            script.isLocalPlayer = true;

        // This second bot lives in the scene and runs from the first frame. Moving it after
        // MakeBot carries its muzzle from (0, 1, 2) to (0, 1, 22).
        MakeBot("Bot", bullet).transform.position = new Vector3(0, 0, 20);
    }

    /// <summary>A bot tank as the scene and its prefab hold it.</summary>
    private static GameObject MakeBot(string name, GameObject bullet)
    {
        var bot = Make(name, null, typeof(Bot), typeof(NavMeshAgent), typeof(AudioSource));
        var ai = bot.GetComponent<Bot>();
        ai.m_engineAudio = bot.GetComponent<AudioSource>();
        Serialize(ai, "m_bullet", bullet);
        Serialize(ai, "m_muzzle", Make("muzzle", bot.transform));
        // The muzzle is placed while the bot is still at the origin, so (0, 1, 2) becomes its
        // local offset from the bot.
        ai.transform.Find("muzzle").position = new Vector3(0, 1, 2);
        return bot;
    }

    private static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // The constructor puts a RectTransform first and registers the object in
        // PlayerLoop.objects. A null parent leaves a root object, which the next LoadScene
        // destroys unless it is kept.
        var go = new GameObject(name, components);
        go.transform.parent = parent;
        return go;
    }

    private static T Make<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    private static Button MakeButton(string name, Transform parent, UnityAction click)
    {
        // Each button gets a child named Text, so "show" can print the label through
        // GetComponentInChildren. A null click leaves the button without a listener.
        var button = Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        Make<Text>("Text", button.transform);
        if (click != null)
            button.onClick.AddListener(click);
        return button;
    }

    /// <summary>Sets a [SerializeField] private field, as the scene file does.</summary>
    private static void Serialize(Component target, string field, object value)
    {
        // Only private fields declared on the target's runtime type are found. A misspelt name
        // makes GetField return null, and SetValue then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}

public static class Program
{
    /// <summary>Runs one typed command; see the README for the list.</summary>
    public static void Do(string line)
    {
        // Runs of spaces collapse. An empty line or an unknown word matches no case and is
        // ignored, but a missing argument throws IndexOutOfRangeException.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "scene":
                SceneManager.LoadScene(w[1]);
                // One frame runs at once, so the new scene's Start methods have run before the
                // next command.
                PlayerLoop.Frame(1 / 60f);
                break;
            case "click":
                // Find sees only objects active in the hierarchy, so a name that is missing,
                // hidden or not a button does nothing.
                GameObject.Find(w[1])?.GetComponent<Button>()?.onClick.Invoke();
                break;
            case "key":
                // A name outside KeyCode throws. Hold marks the key down for the next frame, so
                // GetKeyDown is true only on the run's first frame. For example, "key UpArrow 0.5"
                // runs 30 frames, and with no time given it runs one frame.
                var key = Enum.Parse<KeyCode>(w[1]);
                PlayerLoop.Hold(key);
                PlayerLoop.Run(w.Length > 2 ? float.Parse(w[2]) : 1 / 60f);
                PlayerLoop.Release(key);
                break;
            case "stick":
                // Any word other than "left" selects the right stick.
                GameObject.Find(w[1] == "left" ? "LeftSimpleTouchJoystick" : "RightSimpleTouchJoystick")
                    ?.GetComponent<SimpleTouchController>().Touch(new Vector2(float.Parse(w[2]), float.Parse(w[3])));
                break;
            case "wait":
                // Frames of 1/60 s run, with a millisecond of slack, so "wait 1" runs 60 frames; a
                // quit stops it early.
                PlayerLoop.Run(float.Parse(w[1]));
                break;
            case "show":
                // Unlike click, this searches PlayerLoop.objects directly, so hidden objects are
                // reported with active False, but prefabs are not found.
                GameObject go = PlayerLoop.objects.FirstOrDefault(o => o.name == w[1]);
                Text text = go?.GetComponent<Text>() ?? go?.GetComponent<Button>()?.GetComponentInChildren<Text>();
                // Prints the world position to one decimal, the yaw in 0..360 and, for a Text or a
                // button's label, its text and font size.
                Console.WriteLine(go == null ? w[1] + " not found" : go.name + " active " + go.activeInHierarchy + " position " + go.transform.position
                    + " y " + go.transform.eulerAngles.y.ToString("0.#") + (text == null ? "" : " text \"" + text.text + "\" fontSize " + text.fontSize));
                break;
            case "quit":
                PlayerLoop.quit = true;
                break;
        }
    }

    public static void Main(string[] args)
    {
        // Exactly two arguments set the screen size before the first scene builds; otherwise it
        // stays 1100 by 600.
        if (args.Length == 2)
        {
            Screen.width = int.Parse(args[0]);
            Screen.height = int.Parse(args[1]);
        }
        // This must be set before the first LoadScene, or no scene's objects would be built.
        PlayerLoop.sceneBuilder = Scenes.Build;
        Do("scene startscene");
        string line;
        // The loop ends on quit, from the command or from Application.Quit, or at the end of
        // input.
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
            Do(line);
    }
}
