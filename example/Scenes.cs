// The host's scene list, built in code as a scene designer would lay it out in the editor: scene 0 "Board", scene 1 "Island".
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PathCreation.Examples;
using PhysicsBasedCharacterController;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// A tile's or gem's Element number is its index here, and these names also label the tiles and
    /// gems.
    /// </summary>
    static readonly string[] Elements = { "Fire", "Water", "Nature", "Electric", "Shadow", "Earth", "Wind" };

    /// <summary>
    /// The position is set after parenting, so x, y and z are world coordinates, not offsets from
    /// the parent; a null parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// Made inactive, so the Awake of its scripts, and of its children's scripts, waits until it is
    /// activated.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject made = Make(name, parent);
        made.SetActive(false);
        return made;
    }

    /// <summary>
    /// Only a named object with one child per mark; no toggle component is added.
    /// </summary>
    static GameObject Toggle(string name, GameObject parent, params string[] marks)
    {
        GameObject toggle = Make(name, parent);
        foreach (string mark in marks)
        {
            Make(mark, toggle);
        }
        return toggle;
    }

    /// <summary>
    /// The clip has only a name, taken from the owner, and a length in seconds.
    /// </summary>
    static AudioSource Sound(GameObject owner, float length)
    {
        AudioSource source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = owner.name, length = length };
        return source;
    }

    // A private [SerializeField] field, as the inspector shows it.
    static object Field(object owner, string name) => owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

    /// <summary>
    /// Builds the tile board scene: camera, game manager, the 13 board areas, 14 tiles, both hands,
    /// the UI, settings, tutorial and gems.
    /// </summary>
    public static void Board()
    {
        GameObject camera = Make("Main Camera", null, 1, 14, -8);
        camera.AddComponent<Camera>();
        FocusLevelCamera focus = camera.AddComponent<FocusLevelCamera>();
        focus.offset = new Vector3(1, 14, -8);
        camera.AddComponent<SimpleCameraShake>();
        focus.PlayerPoint = Make("PlayerPoint", null, 0, 1, -3.5f);

        GameObject manager = Make("GameManager", null);
        TileGameManager game = manager.AddComponent<TileGameManager>();
        AudioSource dealSound = Sound(manager, 0.1f);

        // 13 areas on a hex of rows 4-5-4; the touching ones are 2 apart.
        GameObject board = Make("Board", null);
        for (int row = 0; row < 3; row++)
        {
            for (int column = 0; column < (row == 1 ? 5 : 4); column++)
            {
                // Rows of four start at x = -3 and the row of five at -4, so x runs -3 to 3 or -4
                // to 4 in steps of 2; z is 1.75, 0 and -1.75.
                GameObject area = Make("Area", board, column * 2 - (row == 1 ? 4 : 3), 0, (1 - row) * 1.75f);
                area.AddComponent<TileLogic>().manager = game;
                Sound(area, 0.2f);
                area.AddComponent<BoxCollider>().size = new Vector3(1.8f, 0.1f, 1.8f);
                // AvalableTiles lists the top row first: indices 0-3 at z 1.75, 4-8 in the middle,
                // 9-12 at the bottom.
                game.AvalableTiles.Add(area);
            }
        }
        foreach (GameObject area in game.AvalableTiles)
        {
            // Areas are 2 apart within a row and about 2.02 apart between rows, both under 2.1,
            // while the next nearest are about 3.5 apart; so an inner middle-row area gets six
            // neighbours and a row end three.
            area.GetComponent<TileLogic>().SurroundingTileAreas = game.AvalableTiles.Where(other => other != area && Vector3.Distance(other.transform.position, area.transform.position) < 2.1f).ToList();
        }

        // One hidden guide object is shared by all 14 tiles.
        GameObject guide = Hidden("GuideTile", null);
        var store = (List<GameObject>)Field(game, "StoreTiles");
        for (int copy = 1; copy <= 2; copy++)
        {
            for (int element = 0; element < 7; element++)
            {
                // Each tile goes at x = 9, 0.1 higher than the one before it, so the 14 form a
                // stack from y 0 to 1.3; names like Fire 1 contain a space and need quotes in host
                // commands.
                GameObject tileObject = Make(Elements[element] + " " + copy, null, 9, store.Count * 0.1f, 0);
                Tile tile = tileObject.AddComponent<Tile>();
                tile.Element = element;
                tile.StartPos = tileObject.transform.position;
                tile.smoothTime = 10;
                // Masks of layer 0 only and of layer 2 only.
                tile.CurrentmaskLayer = 1 << 0;
                tile.IgnoremaskLayer = 1 << 2;
                tile.GuideTile = guide;
                Sound(tileObject, 0.2f);
                tileObject.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.4f, 1.6f);
                tileObject.AddComponent<Light>().intensity = 0;
                store.Add(tileObject);
            }
        }
        game.P1Hand = Make("P1Hand", null, 0, 0, -6);
        game.P2Hand = Make("P2Hand", null, 0, 0, 6);
        // Seven children named Slot per hand, at x -6 to 6 and at their hand's z; since they share
        // a name, paths pick them by index, as in P1Hand/0.
        for (int slot = 0; slot < 7; slot++)
        {
            Make("Slot", game.P1Hand, slot * 2 - 6, 0, -6);
            Make("Slot", game.P2Hand, slot * 2 - 6, 0, 6);
        }
        game.P1TurnVisual = Make("P1TurnVisual", null);
        game.P2TurnVisual = Make("P2TurnVisual", null);

        // Of the UI panels only MainMenu starts active; the score texts sit under the hidden
        // Overlay.
        GameObject canvas = Make("Canvas", null);
        game.MainMenuUI = Make("MainMenu", canvas);
        game.DrawPhaseUI = Hidden("DrawPhase", canvas);
        game.P1TurnUI = Hidden("P1Turn", canvas);
        game.P2TurnUI = Hidden("P2Turn", canvas);
        game.OverlayUI = Hidden("Overlay", canvas);
        game.P1Text = Make("P1Score", game.OverlayUI).AddComponent<TMP_Text>();
        game.P2Text = Make("P2Score", game.OverlayUI).AddComponent<TMP_Text>();
        game.WinUI = Hidden("Win", canvas);
        game.LooseUI = Hidden("Lose", canvas);
        game.DrawUI = Hidden("Draw", canvas);
        game.ElementsUI = Hidden("Elements", canvas);

        PonoSettings settings = Make("Settings", canvas).AddComponent<PonoSettings>();
        settings.LowGraphicsToggle = Toggle("Low", settings.gameObject, "Check");
        settings.MediumGraphicsToggle = Toggle("Medium", settings.gameObject, "Check");
        settings.HighGraphicsToggle = Toggle("High", settings.gameObject, "Check");
        settings.SoundFXMuteToggle = Toggle("SoundFXMute", settings.gameObject, "Sound", "Muted");
        settings.MusicMuteToggle = Toggle("MusicMute", settings.gameObject, "Sound", "Muted");
        settings.SoundFXSlider = Make("SoundFX", settings.gameObject).AddComponent<Slider>();
        settings.MusicSlider = Make("Music", settings.gameObject).AddComponent<Slider>();
        settings.TesterFX = Sound(Make("Tester", settings.gameObject), 0.3f);
        // The music source is a root object of its own, while the in-game effect added here is the
        // deal sound on GameManager.
        settings.musicInGame.Add(Sound(Make("Music", null), 60));
        settings.AudioFXInGame.Add(dealSound);

        TutorialManager tutorial = Make("Tutorial", null).AddComponent<TutorialManager>();
        // Seven hidden steps; TutorialManager.ChangeState shows one of them by index.
        for (int step = 0; step < 7; step++)
        {
            tutorial.Steps.Add(Hidden("Step " + step, tutorial.gameObject));
        }
        game.TM = tutorial;

        game.ElementalGems = Make("Gems", null, 0, 0, -9);
        game.ElementalGems.AddComponent<GemManager>();
        // Seven gems at x -6 to 6, z -9, each named for its element, with a collider the pointer's
        // cast can hit and a hidden Selected child.
        for (int element = 0; element < 7; element++)
        {
            GameObject gem = Make(Elements[element], game.ElementalGems, element * 2 - 6, 0, -9);
            GemOnClicked clicked = gem.AddComponent<GemOnClicked>();
            clicked.Element = element;
            gem.AddComponent<Animator>();
            clicked.Audio = Sound(gem, 0.1f);
            gem.AddComponent<BoxCollider>();
            Make("Model", gem);
            Hidden("Selected", gem);
        }
    }

    /// <summary>
    /// Builds the second scene: an overhead camera, one monster with its data and effects, a wave
    /// spawner with a hidden wave template, and a square of path waypoints.
    /// </summary>
    public static void Island()
    {
        Make("Main Camera", null, 0, 30, 0).AddComponent<Camera>();

        GameObject monster = Make("Monster", null);
        monster.AddComponent<Rigidbody>();
        CharacterManager body = monster.AddComponent<CharacterManager>();
        body.gravityMultiplier = 8;
        body.dampSpeedUp = 0.2f;
        body.dampSpeedDown = 0.18f;
        MonsterManager manager = monster.AddComponent<MonsterManager>();
        // MonsterPrefabs is a child named Model that carries the monster's data and animator.
        manager.MonsterPrefabs = Make("Model", monster);
        MonsterData data = manager.MonsterPrefabs.AddComponent<MonsterData>();
        data.Monster_Name = "Pono";
        data.Hit_Points = 40;
        data.Physical_Attack = 12;
        data.Special_Attack = 9;
        data.Physical_Defence = 10;
        data.Special_Defence = 8;
        data.Movement_Speed = 6;
        data.Stamina = 25;
        data.FootstepAudio = new AudioClip { name = "Footstep", length = 0.3f };
        data.NormalCry = new AudioClip { name = "Cry", length = 1 };
        data.HitCry = new AudioClip { name = "Hit", length = 0.5f };
        data.DeathCry = new AudioClip { name = "Death", length = 1.5f };
        manager.MonsterPrefabs.AddComponent<Animator>();
        manager.lookObj = Make("Look", monster, 0, 1, 1);
        GameObject effects = Make("FX", monster);
        // Six effect children, each with particles and a sound; only swimming and digging get a
        // trail, and only digging's sound is hooked to the monster's private OnDig event.
        foreach (string effect in new[] { "SwimmingFX", "SleepingFX", "SwapFX", "DeathFX", "WalkFX", "DiggingFX" })
        {
            GameObject part = Make(effect, effects);
            part.AddComponent<ParticleSystem>();
            AudioSource sound = Sound(part, 0.3f);
            if (effect == "SwimmingFX" || effect == "DiggingFX")
            {
                Make("Trail", part).AddComponent<TrailRenderer>();
            }
            if (effect == "DiggingFX")
            {
                ((UnityEvent)Field(manager, "OnDig")).AddListener(sound.Play);
            }
        }

        WaveCreator creator = Make("Waves", null).AddComponent<WaveCreator>();
        creator.StartArea = Make("Wave Start", creator.gameObject, -20, 0, 20).transform;
        creator.FinishArea = Make("Wave Finish", creator.gameObject, 20, 0, 20).transform;
        creator.ActiveWaves = Make("Active Waves", creator.gameObject);
        creator.WaveSetTimer = 1;
        creator.WaveSetAmount = 3;
        // The wave template sits under an inactive Prefabs object, so it starts inactive in the
        // hierarchy and its scripts don't run; WavePrefab points to the Wave object itself.
        Wave wave = Make("Wave", Hidden("Prefabs", creator.gameObject)).AddComponent<Wave>();
        wave.WaveSpeed = 0.2f;
        wave.WaveHeight = 2;
        wave.PercentageToStartWave = 30;
        wave.BarrelTime = 1;
        wave.WaveGrowth = 100;
        wave.WaveShrink = 100;
        wave.BarrelOBJ = Make("Barrel", wave.gameObject);
        Make("Tube", wave.BarrelOBJ);
        Make("Drops", Make("Foam", wave.BarrelOBJ)).AddComponent<ParticleSystem>();
        wave.ParticleOBJ = Make("Spray", wave.gameObject);
        Make("Mist", wave.ParticleOBJ).AddComponent<ParticleSystem>();
        creator.WavePrefab = wave.gameObject;

        GeneratePathExample path = Make("Path", null).AddComponent<GeneratePathExample>();
        // Four waypoints on a 10-unit square at x 30-40, z 0-10, all named Waypoint.
        path.waypoints = new[] { (30, 0), (40, 0), (40, 10), (30, 10) }.Select(point => Make("Waypoint", path.gameObject, point.Item1, 0, point.Item2).transform).ToArray();
    }
}
