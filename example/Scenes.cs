// The scenes' objects, built in code as the Unity player loads them. Sprites and clips are blank placeholders with names.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code and records the buttons and sliders that "click" and "slide"
/// can reach.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Maps a control name to the object that must be active and the handler to run; it holds only
    /// the current scene's controls.
    /// </summary>
    public static readonly Dictionary<string, (GameObject obj, Action act)> controls = new();

    /// <summary>
    /// The order of these calls sets the build indices: Main Menu is 0, Hawk Sample 1 and
    /// SampleScene 2, and loading by index or by name depends on that.
    /// </summary>
    public static void Register()
    {
        Engine.scenes.Add(("Main Menu", MainMenu));
        Engine.scenes.Add(("Hawk Sample", HawkSample));
        Engine.scenes.Add(("SampleScene", SampleScene));
    }

    static void MainMenu()
    {
        // Common comes first, so the previous scene's controls are cleared before this scene
        // registers its own.
        Common();
        // Show returns the renderer, so the script is added to the same Background object, which
        // has both its sprite and its material named "menuBackground".
        Show(Make("Background", 0, 0, 10), "menuBackground", "menuBackground").gameObject.AddComponent<MainMenuBGScript>();
        var hawk = Make("Hawk");
        Show(hawk, "hawk1");
        hawk.AddComponent<MainMenuHawkScript>().animateSprites = Sprites("hawk", 3);
        Make("TreeSpawner").AddComponent<MainMenuTreeSpawnerScript>().treePrefab = TreePrefab();
        var start = Make("Start").AddComponent<StartButtonScript>();
        Control("Start", start, start.OnButtonClick);
        var quit = Make("Quit").AddComponent<MenuExitButtonScript>();
        Control("Quit", quit, quit.OnButtonClick);
        // Each Sound call builds a button object and a separate slider object, registered under
        // two names: one toggles the sound and the other applies the slider.
        var music = Sound("music", "Music", "MusicVolume");
        Control("Music", music, music.OnButtonClickMusic);
        Control("MusicVolume", music.volumeSlider, music.SetMusicVolumeFromSlider);
        var sound = Sound("sound", "Sound", "SoundVolume");
        Control("Sound", sound, sound.OnButtonClickSound);
        Control("SoundVolume", sound.volumeSlider, sound.SetSoundVolumeFromSlider);
        var main = Sound("main", "Main", "MainVolume");
        Control("Main", main, main.OnButtonClickMain);
        Control("MainVolume", main.volumeSlider, main.SetMainVolumeFromSlider);
    }

    static void HawkSample()
    {
        Common();
        var hawk = Make("Hawk", 0, -3, 5);
        Show(hawk, "hawk1");
        hawk.AddComponent<EnemyMovement>().animateSprites = Sprites("hawk", 3);
        // The coin and cloud prefabs get renderers with no sprite; their scripts get the frame
        // lists instead.
        var coin = Engine.Prefab("Coin");
        Show(coin, null);
        coin.AddComponent<CoinScript>().spriteAnimation = Sprites("coin", 4);
        var cloud = Engine.Prefab("Cloud");
        Show(cloud, null);
        cloud.AddComponent<CloudScript>().cloudSprites = Sprites("cloud", 3).ToArray();
        var segment = Engine.Prefab("TrailSegment");
        Show(segment, "trail");
        var trail = Make("Trail").AddComponent<TrailManager>();
        trail.trailPrefab = segment;
        // The trail follows the hawk's transform and builds its segments from the "trail" prefab.
        trail.trailHead = hawk.transform;
        var game = Show(Make("Background", 0, 0, 10), "sky", "sky").gameObject.AddComponent<HawkGameController>();
        game.enemy = hawk;
        // The goal is placed at (2, 1) and watches the hawk.
        game.Goal = Goal(hawk, 2, 1);
        game.coinPrefab = coin;
        game.cloudPrefab = cloud;
        (game.scoreText, game.PauseMenu) = Hud();
    }

    static void SampleScene()
    {
        Common();
        var character = Make("Character", -3, -2, 5);
        Show(character, "jump1");
        var mc = character.AddComponent<MCMovement>();
        mc.spriteAnimationJump = Sprites("jump", 4);
        mc.spriteAnimationFlight = Sprites("flight", 4);
        mc.spriteAnimationDial = Sprites("dial", 4);
        mc.spriteAnimationCongrats = Sprites("congrats", 4);
        var enemy = Make("Enemy", -6, 2, 5);
        Show(enemy, "hawk1");
        var enemyScript = enemy.AddComponent<EnemyMovement>();
        enemyScript.animateSprites = Sprites("hawk", 3);
        // The enemy is given the character's transform, so it can track the character's position.
        enemyScript.mainCharacter = character.transform;
        var background = Show(Make("Background", 0, 0, 10), "forest", "forest").gameObject;
        background.AddComponent<ScrollingBackground>();
        // The scrolling and game-control scripts share the Background object with its "forest"
        // renderer.
        var game = background.AddComponent<GameControllerScript>();
        game.treePrefab = TreePrefab();
        game.mainCharacter = character;
        game.enemy = enemy;
        game.Goal = Goal(enemy, -2, 3);
        (game.scoreText, game.PauseMenu) = Hud();
    }

    /// <summary>
    /// Every scene rebuilds the camera and the audio manager. Both audio sources sit on one object
    /// and are told apart only by the fields they are stored in.
    /// </summary>
    static void Common()
    {
        controls.Clear();
        Make("Main Camera").AddComponent<Camera>();
        var obj = Make("AudioManager");
        var audio = obj.AddComponent<AudioManagerScript>();
        audio.musicSource = obj.AddComponent<AudioSource>();
        audio.soundSource = obj.AddComponent<AudioSource>();
        audio.mainMenuMusic = new AudioClip { name = "mainMenuMusic" };
        audio.gameplayMusic = new AudioClip { name = "gameplayMusic" };
        audio.coinSound = new AudioClip { name = "coinSound" };
    }

    /// <summary>
    /// Resume, Restart and Exit all live on the single PauseMenu object, so these three controls
    /// can be pressed only while the game controller keeps that object active.
    /// </summary>
    static (Text, GameObject) Hud()
    {
        var score = Make("Score").AddComponent<Text>();
        var pause = Make("Pause").AddComponent<PauseButtonScript>();
        Control("Pause", pause, pause.OnButtonClick);
        var menu = Make("PauseMenu");
        var resume = menu.AddComponent<ResumeButtonScript>();
        Control("Resume", resume, resume.OnButtonClick);
        var restart = menu.AddComponent<RestartButtonScript>();
        Control("Restart", restart, restart.OnButtonClick);
        var exit = menu.AddComponent<ExitButtonScript>();
        Control("Exit", exit, exit.OnButtonClick);
        return (score, menu);
    }

    /// <summary>
    /// The goal has a "goal" sprite and no material; its script receives the "met" and "notMet"
    /// materials to choose between.
    /// </summary>
    static GameObject Goal(GameObject enemy, float x, float y)
    {
        var goal = Make("Goal", x, y, 5);
        Show(goal, "goal");
        var script = goal.AddComponent<GoalScript>();
        script.enemy = enemy;
        script.met = new Material { name = "met" };
        script.notMet = new Material { name = "notMet" };
        return goal;
    }

    /// <summary>
    /// The name argument goes into the script's Name, and the other two arguments name the button
    /// and slider objects; the button's Image starts with no sprite.
    /// </summary>
    static SoundButton Sound(string name, string button, string slider)
    {
        var obj = Make(button);
        var sound = obj.AddComponent<SoundButton>();
        sound.Name = name;
        sound.soundButtonImage = obj.AddComponent<Image>();
        sound.soundOnSprite = new Sprite { name = "soundOn" };
        sound.soundOffSprite = new Sprite { name = "soundOff" };
        sound.volumeSlider = Make(slider).AddComponent<Slider>();
        return sound;
    }

    /// <summary>
    /// Each call makes a new tree prefab, so every scene that needs one gets its own.
    /// </summary>
    static GameObject TreePrefab()
    {
        var tree = Engine.Prefab("Tree");
        Show(tree, "tree");
        tree.AddComponent<TreeScript>();
        return tree;
    }

    /// <summary>
    /// The GameObject constructor adds each object to Engine.objects, so everything made here
    /// appears in the text view.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    /// <summary>
    /// A null sprite or material name leaves that field null; the view then prints an empty
    /// "sprite=" and omits the material.
    /// </summary>
    static SpriteRenderer Show(GameObject obj, string sprite, string material = null)
    {
        var renderer = obj.AddComponent<SpriteRenderer>();
        renderer.sprite = sprite == null ? null : new Sprite { name = sprite };
        renderer.material = material == null ? null : new Material { name = material };
        return renderer;
    }

    /// <summary>
    /// Numbering starts at 1: Sprites("hawk", 3) gives hawk1, hawk2 and hawk3.
    /// </summary>
    static List<Sprite> Sprites(string name, int count) =>
        Enumerable.Range(1, count).Select(i => new Sprite { name = name + i }).ToList();

    /// <summary>
    /// Registering an existing name overwrites it, and the owner's GameObject is kept rather than
    /// the component.
    /// </summary>
    static void Control(string name, Component owner, Action act) => controls[name] = (owner.gameObject, act);
}
