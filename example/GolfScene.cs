/*
 * Builds the golf scene by hand and drives it from text commands. The constructor makes every
 * object through Obj, which records it, fills each settings class by reflection through Serialized
 * and Serialize, and lists MenuInstaller before QuickGolfInstaller on a SceneContext. Command
 * finds objects by name nearest the ball, invokes MenuEvent methods for clicks, and raises static
 * delegates by reflection for fire. Print resolves MenuHandler, GameController and PunchCursor
 * from the context's container and reports menu state, shown panels and texts, saved counters,
 * ball, camera, cursor and theme states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuickGolf;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// The golf scene as the editor would hold it: the ball, two levels, cursor, camera, themes and
/// the menu, with a SceneContext running MenuInstaller, then QuickGolfInstaller, their settings
/// filled as Unity's serializer would. Beside the host's commands it takes `touch NAME` and
/// `leave NAME` (the ball meets or leaves the nearest object of that name), `click METHOD
/// [THEME]` (a shown button calling that MenuEvent method) and `fire CLASS.EVENT [ARG]` (a
/// debug panel raising a GameTestEvent, MenuTestEvent or GameEvent event).
/// </summary>
public class GolfScene : Scene
{
    /// <summary>
    /// Every object made through Obj or Add; Find searches it by name and Print scans it for
    /// visible texts.
    /// </summary>
    private readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Menu panels, kept apart so Print can list only the ones active in the hierarchy.
    /// </summary>
    private readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// The ball is the reference point for Find, menuEvent receives every click, and themesContent
    /// is where Print looks up each theme's entry.
    /// </summary>
    private readonly GameObject ball, cursor, menuEvent, themesContent;
    private readonly Transform camera, lastDot;
    /// <summary>
    /// One scenery per theme, all inactive at start; Print reports the first active one.
    /// </summary>
    private readonly List<GameObject> sceneries = new List<GameObject>();
    /// <summary>
    /// Print resolves the game's objects from this context's Container.
    /// </summary>
    private readonly SceneContext context;

    public GolfScene(bool isLevelTest)
    {
        // Game objects
        ball = Obj("Ball");
        ball.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        ball.AddComponent<BallHooks>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Collider2D>();
        ball.AddComponent<AudioSource>();
        var trail = Obj("Trail").AddComponent<TrailMaker>();
        // Hurt and ExtraCoins start inactive; they later carry the dead state's Animator and
        // SpriteRenderer and the extra-coins TextMesh.
        var hurt = Obj("Hurt", active: false);
        var extraCoins = Obj("ExtraCoins", active: false).AddComponent<TextMesh>();

        cursor = Obj("Cursor");
        // The last dot is a child of the cursor, so it follows and hides with it.
        lastDot = Obj("LastCursorDot", parent: cursor).transform;
        camera = Obj("Camera").transform;
        // The camera sits at z -10; CameraCtrl.MoveToCurrentLevel keeps this z when it moves.
        camera.position = new Vector3(0, 0, -10);

        // Level 1 starts at x 0 and pays 20 coins for a chip-in, level 2 at x 40 with 30. Coin
        // tuples are name, x offset from the level, y and value: Coin1 lands at (-2, 0) worth 5.
        var levels = new List<LevelsManager.Level>
        {
            Level(1, 0, 20, ("Coin1", -2, 0, 5), ("Coin2", 1, 1, 10)),
            Level(2, 40, 30, ("Coin3", 0, 0, 5))
        };

        var themes = new List<ThemesController.Theme>();
        var menuThemes = new List<GameObject>();
        // Each theme gets an inactive scenery, a Theme record pointing at it, and a menu entry of
        // the same name, which Print later matches by name.
        foreach (var name in new[] { "Green", "Desert", "Night" })
        {
            sceneries.Add(Obj(name + "Scenery", active: false));
            themes.Add(Serialized<ThemesController.Theme>("name", name, "scenery", sceneries.Last()));
            menuThemes.Add(Obj(name));
        }

        // Menu
        var menuAudio = Obj("MenuAudio").AddComponent<AudioSource>();
        // Only the title panel starts active; Panel makes the others inactive by default.
        var panelTitle = Panel("PanelTitle", true);
        Label("TxtTitle", panelTitle, "QuickGolf: press any key");
        var panelInGame = Panel("PanelInGame");
        var btnClose = Obj("BtnClose", parent: panelInGame, active: false);
        var txtLevelNumb = Label("TxtLevelNumb", panelInGame);
        // Made with a RectTransform and registered through Add, since Obj creates a GameObject
        // with a plain Transform.
        var clock = new GameObject("Clock", typeof(RectTransform));
        Add(clock, panelInGame, false);
        var indicator = Obj("Indicator", parent: clock).AddComponent<Image>();
        var backGroundFade = Panel("BackGroundFade");
        // Has no parent and is hidden afterwards, because Label always creates an active object.
        var txtGameState = Label("TxtGameState", null);
        txtGameState.gameObject.SetActive(false);
        var panelTutorial = Panel("PanelTutorial");
        Label("TxtTutorial", panelTutorial, "Press to stop the aim, hold for power, release to shoot");

        var panelGameOver = Panel("PanelGameOver");
        // Each button is named after the MenuEvent method it calls, which is how Click finds both.
        Buttons(panelGameOver, "BtnRestart", "BtnThemeshow", "BtnLike", "BtnSoundOn");
        var btnGift = Obj("BtnGift", parent: panelGameOver);
        var btnCoins4Video = Obj("BtnCoins4RewVideo", parent: panelGameOver);
        var panelRateUs = Panel("PanelRateUs");
        Buttons(panelRateUs, "BtnRateUsYes", "BtnRateUsNo");
        var panelGift = Panel("PanelGift");
        Buttons(panelGift, "GiftOpen");
        var panelCoinsEarned = Panel("PanelCoinsEarned");
        Buttons(panelCoinsEarned, "BtnGetCoins");
        var panelThemes = Panel("PanelThemes");
        Buttons(panelThemes, "BtnThemeBack");
        themesContent = Obj("ThemesContent", parent: panelThemes);
        // Each entry moves under ThemesContent, shows its name as Text, and gets one child per
        // MenuTheme.States name; Print names the first active child as the entry's state.
        foreach (var item in menuThemes)
        {
            item.transform.parent = themesContent.transform;
            item.AddComponent<Text>().text = item.name;
            foreach (var state in Enum.GetNames(typeof(MenuTheme.States)))
            {
                Obj(state, parent: item);
            }
        }
        var panelRevive = Panel("PanelRevive");
        Buttons(panelRevive, "BtnRewVideoOK", "BtnRewVideoClose");
        menuEvent = Obj("MenuEvent");
        menuEvent.AddComponent<MenuEvent>();

        // Installers and their settings
        var sceneContext = Obj("SceneContext");
        // Both installers sit on the SceneContext object and are later listed menu first, then
        // golf.
        var menuInstaller = sceneContext.AddComponent<MenuInstaller>();
        var golfInstaller = sceneContext.AddComponent<QuickGolfInstaller>();
        // Field names must match the private fields exactly: Serialize looks them up by
        // reflection, and a wrong name makes GetField return null so SetValue throws.
        Serialize(menuInstaller, "settings", Serialized<MenuInstaller.MenuSettings>(
            "MenuEvent", menuEvent,
            "menu", Serialized<MenuHandler.MenuSettings>("menuAudioSrc", menuAudio, "click", Clip("click"),
                "volumeClick", 1f, "panelInGame", panelInGame, "panelTitle", panelTitle,
                "backGroundFade", backGroundFade, "btnClose", btnClose, "txtGameState", txtGameState,
                "clock", clock.transform, "indicator", indicator, "txtLevelNumb", txtLevelNumb,
                "themesContent", themesContent.transform),
            "stateStart", new MenuStateStart.Settings(),
            "stateTimeShow", Serialized<MenuStateTimerShow.Settings>("timeForHole", 10f),
            "stateGameOver", Serialized<MenuStateGameOver.Settings>("panelGameOver", panelGameOver,
                "txtScore", Label("TxtScore", panelGameOver), "txtBestScore", Label("TxtBestScore", panelGameOver),
                "txtCoins", Label("TxtCoins", panelGameOver), "btnGift", btnGift,
                "btnCoins4Video", btnCoins4Video, "giftEvery", 3),
            "stateRateUs", Serialized<MenuStateRateUs.Settings>("panelRateUs", panelRateUs),
            "stateGift", Serialized<MenuStateGift.Settings>("panelGift", panelGift, "minCoins", 20, "maxCoins", 50),
            "stateEarnCoins", Serialized<MenuStateEarnCoins.Settings>("txtEarnedCoins", Label("TxtEarnedCoins", panelCoinsEarned),
                "panelCoinsEarned", panelCoinsEarned, "getCoins", Clip("get-coins"), "volumeGetCoins", 1f),
            "stateThemes", Serialized<MenuStateTheme.Settings>("panelThemes", panelThemes, "themePrice", 50),
            "stateRevive4Video", Serialized<MenuStateReviveForVideo.Settings>("panelRevive", panelRevive),
            "stateTutorial", Serialized<MenuStateTutorial.Settings>("panelTutorial", panelTutorial)));

        // The ball prefab is the ball already in the scene, so the installer is handed a live
        // object.
        Serialize(golfInstaller, "settings", Serialized<QuickGolfInstaller.Settings>(
            "gameController", Serialized<GameController.Settings>("clipGameOver", Clip("game-over"), "volumeGameOver", 0.7f,
                "bonusesInMenuGameover", true, "interAdWhenBtnClose", true),
            "ball", Serialized<QuickGolfInstaller.Settings.BallSettings>(
                "Prefab", ball,
                "ballSettings", Serialized<Ball.Settings>("trail", trail),
                "StatePunched", Serialized<BallStatePunched.Settings>("punchForce", 12f,
                    "punchSound", Clip("punch"), "punchVolume", 1f, "fallSound", Clip("fall"), "fallVolume", 0.5f,
                    "lessYVel", -2f, "biggerXVel", 3f, "soundFrequency", 0.3f, "flagSound", Clip("flag"), "flagVolume", 0.8f,
                    "chipInSound", Clip("chip-in"), "chipInVolume", 1f, "holeInOne", Clip("hole-in-one"), "volumeHoleInOne", 1f,
                    "coinSound", Clip("coin"), "coinVolume", 0.6f, "extraCoins", extraCoins.transform,
                    "txtCoinsExtraAdd", extraCoins, "matCoinsExtra", new Material(), "ballMatInHole", new PhysicsMaterial2D()),
                "StateDead", Serialized<BallStateDead.Settings>("hurt", hurt.AddComponent<Animator>(),
                    "hurtSpriteRen", hurt.AddComponent<SpriteRenderer>(), "lastPic", new Sprite())),
            "punchCursor", Serialized<QuickGolfInstaller.Settings.PunchSettings>(
                "punchCursorSettings", Serialized<PunchCursor.Settings>("cursor", cursor.transform, "lastCursorDot", lastDot, "dotDistance", 1.5f),
                "StatePower", Serialized<PunchStatePower.Settings>("speed", 1f),
                "StateRotate", Serialized<PunchStateRotate.Settings>("minAngle", 10f, "maxAngle", 80f, "speed", 60f)),
            "themeData", Serialized<ThemesController.Settings>("themes", themes),
            "levels", Serialized<LevelsManager.Settings>("levels", levels, "isLevelTest", isLevelTest),
            "camera", Serialized<CameraCtrl.Settings>("cameraTrans", camera, "moveTime", 1f)));

        // The context is added only after both installers' settings are filled.
        context = sceneContext.AddComponent<SceneContext>();
        context.Installers.Add(menuInstaller);
        context.Installers.Add(golfInstaller);
    }

    /// <summary>
    /// A level laid out from x: tee, ground, flag, the hole's trigger, the right bound and coins
    /// (name, offset, value).
    /// </summary>
    private LevelsManager.Level Level(int number, float x, int coinsChipIn, params (string name, float dx, float dy, int value)[] coins)
    {
        var root = Obj("Level" + number, x);
        // The tee is 6 left of the level origin and 2 down: level 1's tee is at (-6, -2), where
        // RestartLevel places the ball.
        var tee = Obj("Tee", x - 6, -2, root);
        Collider("Ground", x, -3, false, root);
        var flag = Collider("Flag", x + 5, -1.5f, false, root);
        // The hole trigger sits 1 below the flag at x + 5; the flag itself is a solid collider.
        Collider("LevelCompleteCollider", x + 5, -2.5f, true, root);
        Collider("BoundRight", x + 10, 0, true, root);
        // Coins are triggers placed relative to the level x; level 2's Coin3 ends up at (40, 0).
        var coinList = coins.Select(c => Serialized<LevelsManager.Coin>(
            "coinTrans", Collider(c.name, x + c.dx, c.dy, true, root).transform, "value", c.value)).ToList();
        return Serialized<LevelsManager.Level>("levelTrans", root.transform, "ballPos", tee.transform,
            "flag", flag, "coins", coinList, "coinsChipIn", coinsChipIn);
    }

    /// <summary>
    /// Creates a named object at (x, y, 0) and hands it to Add for parenting and registration.
    /// </summary>
    private GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return Add(go, parent, active);
    }

    /// <summary>
    /// Every object Find and Print can see passes through here.
    /// </summary>
    private GameObject Add(GameObject go, GameObject parent, bool active)
    {
        if (parent != null)
        {
            // Assigning transform.parent keeps the world position already set in Obj.
            go.transform.parent = parent.transform;
        }
        go.SetActive(active);
        objects.Add(go);
        return go;
    }

    private Collider2D Collider(string name, float x, float y, bool isTrigger, GameObject parent)
    {
        var collider = Obj(name, x, y, parent).AddComponent<Collider2D>();
        collider.isTrigger = isTrigger;
        return collider;
    }

    /// <summary>
    /// Panels default to inactive and are also tracked in panels for Print.
    /// </summary>
    private GameObject Panel(string name, bool active = false)
    {
        var panel = Obj(name, active: active);
        panels.Add(panel);
        return panel;
    }

    private Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent: parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Buttons are named after the MenuEvent method they call.
    /// </summary>
    private void Buttons(GameObject panel, params string[] names)
    {
        foreach (var name in names)
        {
            Obj(name, parent: panel);
        }
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Takes alternating field names and values: Serialized&lt;T&gt;("a", 1, "b", 2) sets a to 1,
    /// then b to 2, on a new T made by its parameterless constructor. An odd count makes fields[i +
    /// 1] run past the end.
    /// </summary>
    private static T Serialized<T>(params object[] fields)
    {
        var obj = (T)Activator.CreateInstance(typeof(T));
        for (int i = 0; i < fields.Length; i += 2)
        {
            Serialize(obj, (string)fields[i], fields[i + 1]);
        }
        return obj;
    }

    /// <summary>
    /// Sets a public or private instance field by name, as the serializer fills [SerializeField]
    /// members; only fields declared on the runtime type are searched.
    /// </summary>
    private static void Serialize(object obj, string field, object value)
    {
        obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .SetValue(obj, value);
    }

    /// <summary>
    /// Names repeat across levels, such as Flag, so the match nearest the ball wins; none at all
    /// throws.
    /// </summary>
    private GameObject Find(string name)
    {
        var found = objects.Where(o => o.name == name)
            .OrderBy(o => (o.transform.position - ball.transform.position).magnitude).FirstOrDefault();
        return found ?? throw new ArgumentException("no object " + name);
    }

    public override void Command(string[] words)
    {
        switch (words[0])
        {
            case "touch":
                // A false result is reported as no contact rather than treated as an error.
                if (!Host.Touch(ball, Find(words[1])))
                {
                    Console.WriteLine("(no contact with " + words[1] + ")");
                }
                break;
            case "leave":
                Host.Leave(ball, Find(words[1]));
                break;
            case "click":
                // The optional third word is a theme name, used for theme buttons.
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "fire":
                Fire(words[1], words.Length > 2 ? words[2] : null);
                break;
            default:
                base.Command(words);
                break;
        }
    }

    private void Click(string method, string theme)
    {
        // With a theme, the theme's menu entry is the button checked; otherwise the object named
        // after the method.
        var button = Find(theme ?? method);
        // A button under an inactive panel is off screen, so clicks only work on what the menu
        // currently shows.
        if (!button.activeInHierarchy)
        {
            Console.WriteLine("(" + button.name + " is not on screen)");
            return;
        }
        // A method name missing from MenuEvent throws before anything is invoked.
        var call = typeof(MenuEvent).GetMethod(method) ?? throw new ArgumentException("no button " + method);
        // Theme clicks pass the entry's Text as the only argument; other methods are called with
        // none.
        call.Invoke(menuEvent.GetComponent<MenuEvent>(), theme == null ? null : new object[] { button.GetComponent<Text>() });
    }

    /// <summary>
    /// Splits CLASS.EVENT, looks the class up in the QuickGolf namespace of GameEvent's assembly
    /// and reads its static delegate field; an unknown class or field throws.
    /// </summary>
    private static void Fire(string name, string arg)
    {
        var parts = name.Split('.');
        var type = typeof(GameEvent).Assembly.GetType("QuickGolf." + parts[0]);
        var handler = (Delegate)type?.GetField(parts[1])?.GetValue(null) ?? throw new ArgumentException("no event " + name);
        var parameters = handler.Method.GetParameters();
        // Only the first parameter is converted: `fire GameTestEvent.LevelComplete true` turns
        // "true" into a bool, while parameterless events get no arguments.
        handler.DynamicInvoke(parameters.Length == 0 ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType) });
    }

    protected override void Print()
    {
        // Resolved each time Print runs, so these are the instances the installers bound.
        var menu = context.Container.Resolve<MenuHandler>();
        var game = context.Container.Resolve<GameController>();
        var punch = context.Container.Resolve<PunchCursor>();
        Console.WriteLine($"menu {menu.State} | panels: {string.Join(", ", panels.Where(p => p.activeInHierarchy))}");
        // For each active object, takes its Text, or else a TextMesh with nonzero alpha, and lists
        // it as name: text; an empty Text is still listed.
        var texts = objects.Where(o => o.activeInHierarchy).Select(o =>
            (o.GetComponent<Text>()?.text ?? (o.GetComponent<TextMesh>() is TextMesh mesh && mesh.color.a > 0 ? mesh.text : null))
            is string text ? o.name + ": " + text : null)
            .Where(t => t != null);
        Console.WriteLine("texts: " + string.Join(" | ", texts));
        Console.WriteLine($"coins {PrefsCenter.CoinsCount} | score {game.LevelScore} | best {PrefsCenter.LvlBestScore}"
            + $" | sound {(PrefsCenter.IsSoundOn ? "on" : "off")}, menu volume {menu.AudioSource.volume}");
        Console.WriteLine($"ball {(ball.activeSelf ? ball.transform.position.ToString() : "hidden")} | camera {camera.position}"
            + $" | cursor {(cursor.activeSelf ? $"shown, last dot {lastDot.position}, power {punch.PowerCoefficient:0.00}" : "not shown")}");
        // For each menu theme, finds the entry of that name under ThemesContent and names its
        // first active state child; First throws if no entry has the name.
        var themeStates = menu.MenuThemes.Select(t => t.Name + " " + themesContent.transform.Cast<Transform>()
            .First(i => i.name == t.Name).Cast<Transform>().FirstOrDefault(s => s.gameObject.activeSelf)?.name);
        Console.WriteLine($"themes: {string.Join(", ", themeStates)} | scenery {sceneries.FirstOrDefault(s => s.activeSelf)}");
    }
}
