// Builds each scene's objects in code, with the fields that the scripts expect, as the engine's
// scene files would. Art is a blank placeholder: a Sprite with a name.
using System.Linq;
using Game;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // The middle of rooms 1 to 4 of each level, as LevelController lays them out.
    static readonly float[,] Rooms = { { 0, 18, 0, 37, 0, 56, 0, 76.5f }, { 24, 0, 24, 22, -7, 22, -7, 48.5f }, { 0, -21, 25.5f, -21, 25.5f, -49.5f, 50.5f, -49.5f }, { -22.5f, 0, -22.5f, 35.5f, 0, 0, 0, 0 } };
    /// <summary>
    /// The order fixes the indexes that Level uses: 0 melee, 1 berserker, 2 ranged. The boss
    /// spawner takes index 1.
    /// </summary>
    static readonly string[] Kinds = { "Melee", "Berserker", "Ranged" };

    public static void Register()
    {
        // Index 0 is the menu, which Program loads first. Build turns the last character of a
        // level name into its number, so these names must end in a single digit.
        SceneManager.BuildOrder = new[] { "Menu", "Level1", "Level2", "Level3", "Level4" };
        // Engine.Load calls the loader while components cannot wake, so every field set here is in
        // place before any Awake runs.
        SceneManager.Loader = Build;
    }

    /// <summary>
    /// The parent is set before the position, so X and Y are world coordinates. With no parent, the
    /// object is a root that the next scene load removes.
    /// </summary>
    static GameObject Make(string Name, GameObject Parent = null, string Tag = "Untagged", float X = 0, float Y = 0)
    {
        GameObject Made = new GameObject(Name) { tag = Tag };
        Made.transform.parent = Parent?.transform;
        Made.transform.position = new Vector3(X, Y);
        return Made;
    }
    /// <summary>
    /// A sprite carries nothing but its name, which is all that Engine.Show prints for it.
    /// </summary>
    static Sprite Art(string Name) => new Sprite { name = Name };

    static void Build(string Scene)
    {
        GameObject Music = Make("Music");
        MusicController Controller = Music.AddComponent<MusicController>();
        Controller.Music = Make("Music", Music).AddComponent<AudioSource>();
        // Every scene, menu or level, gets its own music object with nine sound sources beneath
        // it, Sound0 to Sound8.
        Controller.sounds = Enumerable.Range(0, 9).Select(i => Make("Sound" + i, Music).AddComponent<AudioSource>()).ToArray();
        Make("Main Camera", null, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        if (Scene == "Menu")
            Menu();
        else
            Level(Scene[^1] - '0');
    }

    static void Menu()
    {
        // The intro starts inactive with its animator off. The panel lives under it, so the panel
        // cannot be found or clicked until the intro is activated.
        GameObject Intro = Make("Intro");
        Animator IntroAnimator = Intro.AddComponent<Animator>();
        IntroAnimator.enabled = false;
        Intro.SetActive(false);
        Make("MenuNavigation").AddComponent<MenuNavigation>().an = IntroAnimator;
        GameObject Logo = Make("Logo");
        Logo.AddComponent<LoadLevel>().an = IntroAnimator;
        Logo.AddComponent<BoxCollider2D>();
        GameObject Panel = Make("Panel", Intro);
        Panel.AddComponent<LoadLevel>().IsPanel = true;
        Panel.AddComponent<BoxCollider2D>();
    }

    static void Level(int Number)
    {
        GameObject App = Make("GameApplication");
        // GameApplication is added first, so its Awake sets Instance before the other parts of the
        // level are woken in the order they were added.
        GameApplication Game = App.AddComponent<GameApplication>();
        Game.ControllerLevelM = App.AddComponent<LevelController>();
        Game.FunctionsGameM = App.AddComponent<FunctionsGame>();
        Game.FunctionsGameM.WallSprite = Art("Wall");
        Game.OptionGUI = App.AddComponent<OptionGUI>();
        Game.MenuNavigationM = App.AddComponent<MenuNavigation>();
        // A disabled script gets no Update or FixedUpdate, so menu navigation stays idle in
        // levels.
        Game.MenuNavigationM.enabled = false;

        GameObject Player = Make("Player", App, "Player");
        PlayerMovement Movement = Player.AddComponent<PlayerMovement>();
        Movement.rb = Player.AddComponent<Rigidbody2D>();
        Player.AddComponent<BoxCollider2D>();
        Movement.Transform1 = Make("Transform1", Player).transform;
        Movement.Transform3 = Make("Transform3", Player).transform;
        Movement.Animator2 = Player.AddComponent<Animator>();

        GameObject Respawn = Make("RespawnButton", App);
        Game.RespawnButtonSG = Respawn.AddComponent<Button>();
        Respawn.SetActive(false);
        Game.EndGameCanvasSG = Make("EndGameCanvas", App).AddComponent<Canvas>();
        Game.EndGameCanvasSG.enabled = false;

        // The settings show only the sliders, each with its text; the inspector wires them to VolumeController.
        GameObject Settings = Make("Settings", App);
        VolumeController Volume = Settings.AddComponent<VolumeController>();
        Volume.SoundSlider = Make("SoundSlider", Settings).AddComponent<Slider>();
        // The listener ignores the new value and calls UpdateVolume with no arguments; the music
        // slider does the same with UpdateMusicVolume.
        Volume.SoundSlider.onValueChanged = Value => Volume.UpdateVolume();
        Volume.SoundText = Make("SoundText", Volume.SoundSlider.gameObject).AddComponent<TextMeshProUGUI>();
        Volume.MusicSlider = Make("MusicSlider", Settings).AddComponent<Slider>();
        Volume.MusicSlider.onValueChanged = Value => Volume.UpdateMusicVolume();
        Volume.MusicText = Make("MusicText", Volume.MusicSlider.gameObject).AddComponent<TextMeshProUGUI>();
        Game.OptionGUI.Settings = Settings.AddComponent<SettingsController>();
        Game.OptionGUI.Settings.SettingsObjects = new[] { Volume.SoundSlider.gameObject, Volume.MusicSlider.gameObject };
        // The settings start in the state that OptionGUI restores when the pause ends, so the
        // first OpenSettings pauses and shows them.
        Game.OptionGUI.Settings.DisableSettingsButtons();

        GameObject Prefabs = Make("Prefabs");
        // Under an inactive parent, the templates' scripts stay asleep and searches skip them.
        // Only the copies made by Instantiate, which get no parent, come alive.
        Prefabs.SetActive(false);
        Movement.Bullet = Shot("Bullet", Prefabs);
        GameObject EnemyBullet = Shot("EnemyBullet", Prefabs);
        GameObject[] Enemies = Kinds.Select(Kind => Enemy(Kind, Prefabs, EnemyBullet)).ToArray();

        // Two spawners of different kinds a room; level 4 room 2 holds only the boss.
        for (int Room = 1; Room <= (Number == 4 ? 2 : 4); Room++)
            for (int Side = -1; Side <= (Number == 4 && Room == 2 ? -1 : 1); Side += 2)
            {
                // A spawner sits 3 up and 3 to its side of the room's middle, so level 1 room 2 at
                // (0, 37) gets spawners at (-3, 40) and (3, 40).
                Spawner Spawn = Make("Spawner", null, "EnemySpawner", Rooms[Number - 1, Room * 2 - 2] + Side * 3, Rooms[Number - 1, Room * 2 - 1] + 3).AddComponent<Spawner>();
                Spawn.LevelID = Number;
                Spawn.RoomID = Room;
                // (Side + 1) / 2 is 0 or 1, so a room's two spawners take consecutive kinds modulo
                // 3: room 1 melee and berserker, room 2 berserker and ranged, room 3 ranged and
                // melee, room 4 melee and berserker.
                Spawn.Enemy = Enemies[(Room + (Side + 1) / 2 + 2) % 3];
                if (Number == 4 && Room == 2)
                {
                    // The one boss spawner overrides that choice with the berserker and its own
                    // health and speed values.
                    Spawn.Enemy = Enemies[1];
                    Spawn.SpecialHealth = 17;
                    Spawn.SpecialVelocityAfterShot = 0.5f;
                }
            }

        Pixelated(Make("Picture", null, "Untagged", 5, 3));
    }

    // A bullet prefab, tagged by its name, gone 2 s after it is fired.
    static GameObject Shot(string Name, GameObject Prefabs)
    {
        // The tag equals the name, Bullet or EnemyBullet.
        GameObject Bullet = Make(Name, Prefabs, Name);
        Bullet.AddComponent<BoxCollider2D>();
        Bullet.AddComponent<SelfDestruct>().Countdown = 2;
        return Bullet;
    }

    // A shootable picture: its vector sprite, the pixelated one and a collider.
    static PixelateOnHit Pixelated(GameObject Body)
    {
        PixelateOnHit Pixelate = Body.AddComponent<PixelateOnHit>();
        Pixelate.SpriteRenderer = Body.AddComponent<SpriteRenderer>();
        // The renderer starts on the vector sprite named after the object; the pixelated sprite
        // adds the suffix Pixelated.
        Pixelate.SpriteRenderer.sprite = Pixelate.VectorPicture = Art(Body.name);
        Pixelate.PixelatedPicture = Art(Body.name + "Pixelated");
        Pixelate.ObjectCollider = Body.AddComponent<BoxCollider2D>();
        return Pixelate;
    }

    static GameObject Enemy(string Kind, GameObject Prefabs, GameObject EnemyBullet)
    {
        GameObject Body = Make(Kind, Prefabs, "Enemy");
        PixelateOnHit Pixelate = Pixelated(Body);
        Pixelate.an = Body.AddComponent<Animator>();
        Rigidbody2D Body2D = Body.AddComponent<Rigidbody2D>();
        // Each kind fills a different movement field of PixelateOnHit, and any kind other than
        // Ranged or Melee falls to the berserker branch.
        if (Kind == "Ranged")
        {
            Pixelate.Movement3 = Body.AddComponent<EnemyMovementRanged>();
            Pixelate.Movement3.rb = Body2D;
            Pixelate.Movement3.Bullet = EnemyBullet;
        }
        else if (Kind == "Melee")
        {
            Pixelate.Movement = Body.AddComponent<EnemyMovementMelee>();
            Pixelate.Movement.rb = Body2D;
        }
        else
        {
            // A berserker shows its damage pictures at health 3, 2 and 1 on a layer that starts hidden.
            Pixelate.Movement2 = Body.AddComponent<EnemyBerserkerMovement>();
            Pixelate.Movement2.rb = Body2D;
            // Only the berserker's health is set here; the other kinds keep PixelateOnHit's own
            // value.
            Pixelate.Health = 4;
            Pixelate.BossLayerPic = Make("DamageLayer", Body).AddComponent<SpriteRenderer>();
            Pixelate.BossLayerPic.enabled = false;
            Pixelate.BossPicture1 = Art("Damage1");
            Pixelate.BossPicture2 = Art("Damage2");
            Pixelate.BossPicture3 = Art("Damage3");
        }
        return Body;
    }
}
