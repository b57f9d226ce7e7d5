using System.IO;
using Game;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter Speaker = new StringWriter();

    public GameTests()
    {
        Scenes.Register();
        // A new temporary file per test keeps volumes saved by one test out of the next.
        PlayerPrefs.Path = Path.GetTempFileName();
        // Played sounds are written to the console; capturing them here is what lets Heard count
        // them.
        System.Console.SetOut(Speaker);
    }

    /// <summary>
    /// A property, so it reads GameApplication.Instance again on every use and follows the level
    /// instance that exists after a reload.
    /// </summary>
    static ModelGlobalData Data => GameApplication.Instance.ModelGlobalDataC;
    static GameObject Find(string Name) => Engine.Find(Name);
    static T Get<T>(string Name) => Engine.Find(Name).GetComponent<T>();
    /// <summary>
    /// Returns the z angle exactly as it was stored, so a value such as -45 comes back as -45.
    /// </summary>
    static float Turn(string Name) => Find(Name).transform.localRotation.eulerAngles.z;
    static string Picture(string Name) => Get<SpriteRenderer>(Name).sprite.name;
    /// <summary>
    /// Splitting on the line and counting the pieces minus one gives the number of times it occurs,
    /// e.g. two occurrences split the text into three pieces and give 2.
    /// </summary>
    int Heard(string Line) => Speaker.ToString().Split(Line).Length - 1;
    static void Steps(int Count)
    {
        for (int i = 0; i < Count; i++)
            Engine.Step();
    }
    static void Load(string Scene)
    {
        // Time is static and a paused test leaves timeScale at 0, which would freeze every later
        // test, so each load resets it first.
        Time.timeScale = 1;
        SceneManager.LoadScene(Scene);
        // The requested scene only becomes active on the next frame, so one step is needed before
        // callers look at it.
        Steps(1);
    }
    static void Press(string Action, object Value = null)
    {
        InputAction.Perform(Action, Value);
        Steps(1);
    }
    static void Touch(string A, string B)
    {
        Engine.Touch(Find(A), Find(B));
        Steps(1);
    }
    // Waits out the shot cooldown, shoots with the gamepad and hits Name.
    static void Hit(string Name)
    {
        // 55 steps of the stub's 0.02-second deltaTime add up to 1.1 seconds of game time.
        Steps(55);
        Press("Gameplay/GamepadShoot");
        if (Name != null)
            Touch(Name, "Bullet(Clone)");
    }
    // Destroys the music that survives scene loads, so that the next scene's copy starts.
    static void NewMusic()
    {
        Load("Menu");
        Object.Destroy(MusicController.Instance.gameObject);
        Steps(1);
    }

    [Fact]
    public void MenuStartsIntroThenLevel1()
    {
        Load("Menu");
        Press("MenuNavigation/Select");
        Assert.NotNull(Find("Intro"));
        Press("MenuNavigation/Select");
        // The second Select only requests Level1, so one more step makes it the active scene; the
        // same holds after the clicks and the Pause below.
        Steps(1);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Load("Menu");
        Engine.Click(Find("Logo"));
        Engine.Click(Find("Panel"));
        Steps(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Load("Menu");
        Press("MenuNavigation/Pause");
        Steps(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void OneMusicSurvivesLoadsAtSavedVolumeElseNineTenths()
    {
        NewMusic();
        Load("Level1");
        MusicController Music = MusicController.Instance;
        // No volume is saved in this fresh preferences file, so both the source and the controller
        // fall back to 0.9.
        Assert.Equal(0.9f, Music.Music.volume);
        Assert.Equal(0.9f, Music.Volume);
        Load("Level2");
        Assert.Same(Music, MusicController.Instance);
        Assert.True(Music != null);
        // The saved value only shows once NewMusic lets a new controller start and read it.
        PlayerPrefs.SetFloat("MusicVolume", 0.4f);
        NewMusic();
        Load("Menu");
        Assert.Equal(0.4f, MusicController.Instance.Music.volume);
    }

    [Fact]
    public void LevelsBuildRoomsTunnelsAndPortal()
    {
        Load("Level1");
        // The first index is the level number minus one, so Level1's five rooms sit at 0, 0
        // through 0, 4.
        for (int Room = 0; Room < 5; Room++)
            Assert.NotNull(Data.LevelBox[0, Room]);
        Assert.NotNull(Find("Level1Room4/Door"));
        Assert.NotNull(Find("Tunnel/Wall"));
        Assert.NotNull(Find("Portal"));
        Assert.Equal(8, Data.AllEnemySpawnersOfLevel.Count);
        Load("Level4");
        // Level4 has room index 2 but no room 3, and it has no portal.
        Assert.NotNull(Data.LevelBox[3, 2]);
        Assert.Null(Data.LevelBox[3, 3]);
        Assert.Null(Find("Portal"));
    }

    [Fact]
    public void PlayerMovesAndTurns()
    {
        Load("Level1");
        Press("Gameplay/Move", new Vector2(1, 1));
        Steps(10);
        // 7.07 is 10 × 0.7071, the y part of (1, 1) normalized, so the player moves at speed 10
        // along the normalized input; the check uses two decimal places.
        Assert.Equal(7.07f, Get<Rigidbody2D>("Player").velocity.y, 2);
        Assert.True(Data.PlayerPosition.y > 1);
        Assert.Equal(-45, Turn("Transform1"), 3);
        Assert.Equal(45, Turn("Transform3"), 3);
        InputAction.Cancel("Gameplay/Move");
        Steps(1);
        Assert.True(Get<Rigidbody2D>("Player").velocity == Vector2.zero);
    }

    [Fact]
    public void MouseShotTurnsBulletToTargetOnceCooldownPassed()
    {
        Load("Level1");
        Press("Gameplay/MousePos", new Vector2(960, 1080));
        // The level has only just started, so the cooldown is still running and this shot makes no
        // bullet.
        Press("Gameplay/Shoot");
        Assert.Null(Find("Bullet(Clone)"));
        Steps(55);
        Press("Gameplay/Shoot");
        // The second of two back-to-back shots falls inside the new cooldown, which is why Sound3
        // is heard only once.
        Press("Gameplay/Shoot");
        Assert.Equal(0, Turn("Bullet(Clone)"));
        Assert.Equal(1, Heard("play Sound3"));
    }

    [Fact]
    public void GamepadShotFallsBackFromAimToMoveToLastShot()
    {
        Load("Level1");
        Press("Gameplay/Move", new Vector2(-1, 0));
        Press("Gameplay/AimX", 1f);
        Hit(null);
        // The right stick overrides the move direction here; after AimX is cancelled the shot
        // follows the move input, giving 90, and with no input at all it repeats the last
        // direction.
        Assert.Equal(-90, Turn("Bullet(Clone)"), 3);
        InputAction.Cancel("Gameplay/AimX");
        Steps(55);
        Hit(null);
        Assert.Equal(90, Turn("Bullet(Clone)"), 3);
        InputAction.Cancel("Gameplay/Move");
        Steps(55);
        Hit(null);
        Assert.Equal(90, Turn("Bullet(Clone)"), 3);
    }

    [Fact]
    public void ClearedRoomBreaksItsDoor()
    {
        Load("Level1");
        Touch("Player", "Level1Room1/Trigger");
        // The second index is the room number from the trigger name, so Room1's count of 2 is
        // stored at 0, 1.
        Assert.Equal(2, Data.NumberOfEnemys[0, 1]);
        Assert.InRange(Find("Melee(Clone)").transform.localScale.x, 0.8f, 1.2f);
        Assert.NotNull(Find("Level1Room1/Entry"));
        Hit("Melee(Clone)");
        // One hit on the Melee and four on the Berserker clear the room, and only then are the
        // door, trigger and entry removed.
        for (int i = 0; i < 4; i++)
            Hit("Berserker(Clone)");
        Assert.Null(Find("Level1Room1/Door"));
        Assert.Null(Find("Level1Room1/Trigger"));
        Assert.Null(Find("Level1Room1/Entry"));
        Assert.Equal(1, Heard("play Sound5"));
    }

    [Fact]
    public void SpawnerOfAnotherRoomSpawnsNothing()
    {
        Load("Level1");
        Touch("Player", "Level1Room2/Trigger");
        // Entering Room2 leaves Room1's count at 0 and spawns no Melee from Room1's spawner.
        Assert.Equal(0, Data.NumberOfEnemys[0, 1]);
        Assert.Null(Find("Melee(Clone)"));
    }

    [Fact]
    public void RoomAlreadyCheckedOnlyDropsItsTrigger()
    {
        Load("Level1");
        // Two touches land before a single step, so the room is entered twice in one frame; the
        // door must stay, because its enemies are still alive.
        Engine.Touch(Find("Player"), Find("Level1Room1/Trigger"));
        Touch("Player", "Level1Room1/Trigger");
        Assert.Null(Find("Level1Room1/Trigger"));
        Assert.NotNull(Find("Level1Room1/Door"));
    }

    [Fact]
    public void ShotEnemiesPixelateAndBerserkersSpeedUp()
    {
        Load("Level1");
        Touch("Player", "Level1Room1/Trigger");
        GameObject Melee = Find("Melee(Clone)");
        float Height = Melee.transform.localScale.y;
        Hit("Melee(Clone)");
        Assert.Equal("MeleePixelated", Melee.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Melee.GetComponent<EnemyMovementMelee>().enabled);
        Assert.False(Melee.GetComponent<Collider2D>().enabled);
        // One hit shrinks the height to 80%, disables movement and collision, and lowers the
        // room's count from 2 to 1.
        Assert.Equal(Height * 0.8f, Melee.transform.localScale.y, 4);
        Assert.Equal(1, Data.NumberOfEnemys[0, 1]);
        Assert.Equal(1, Heard("play Sound2"));
        foreach (string Damage in new[] { "Damage1", "Damage2", "Damage3" })
        {
            Hit("Berserker(Clone)");
            Assert.Equal(Damage, Picture("Berserker(Clone)/DamageLayer"));
        }
        // Three hits raise the Berserker's speed to 6, against the 3 seen in the chase test.
        Assert.Equal(6, Get<EnemyBerserkerMovement>("Berserker(Clone)").Speed);
    }

    [Fact]
    public void EnemiesChaseAndRangedStopsToShoot()
    {
        Load("Level1");
        Touch("Player", "Level1Room2/Trigger");
        Press("Gameplay/Move", new Vector2(0, 1));
        // 175 steps are 3.5 seconds of moving up before the player stops and the enemies get 10
        // more steps.
        Steps(175);
        InputAction.Cancel("Gameplay/Move");
        Steps(10);
        Assert.True(Get<Rigidbody2D>("Ranged(Clone)").velocity == Vector2.zero);
        Assert.NotNull(Find("EnemyBullet(Clone)"));
        Vector2 Chase = Data.PlayerPosition - Find("Berserker(Clone)").transform.position;
        // The chase velocity is the normalized direction to the player times 3, compared to three
        // decimal places.
        Assert.Equal(Chase.normalized.y * 3, Get<Rigidbody2D>("Berserker(Clone)").velocity.y, 3);
    }

    [Fact]
    public void PicturesPixelateAndComeBack()
    {
        Load("Level1");
        Hit("Picture");
        Assert.Equal("PicturePixelated", Picture("Picture"));
        Touch("Player", "Level1Room2/Trigger");
        // 110 steps, 2.2 seconds, give the Ranged enemy time to fire the EnemyBullet that restores
        // the picture.
        Steps(110);
        Touch("Picture", "EnemyBullet(Clone)");
        Assert.Equal("Picture", Picture("Picture"));
        Assert.Equal(1, Heard("play Sound1"));
    }

    [Fact]
    public void HitPlayerStopsUntilSelectRestarts()
    {
        Load("Level1");
        GameApplication Level = GameApplication.Instance;
        Press("Gameplay/Move", new Vector2(0, 1));
        Touch("Player", "Level1Room1/Trigger");
        Touch("Player", "Melee(Clone)");
        Assert.NotNull(Find("RespawnButton"));
        Assert.True(Get<Rigidbody2D>("Player").velocity == Vector2.zero);
        Assert.Equal(1, Heard("play Sound8"));
        Press("MenuNavigation/Pause");
        // Pause stops game time, and the pause menu shows SoundSlider.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("SoundSlider"));
        Press("MenuNavigation/Select");
        Steps(1);
        Assert.Same(Level, GameApplication.Instance);
        // The first Select keeps the same level instance; at the second Pause no MusicSlider
        // appears, and this Select reloads the level, giving a new GameApplication.
        Press("MenuNavigation/Pause");
        Assert.Null(Find("MusicSlider"));
        Press("MenuNavigation/Select");
        Steps(1);
        Assert.NotSame(Level, GameApplication.Instance);
    }

    [Fact]
    public void SlidersSetAndSaveVolumes()
    {
        Load("Level1");
        Press("Gameplay/Pause");
        Get<Slider>("SoundSlider").value = 0.5f;
        Get<Slider>("MusicSlider").value = 0.3f;
        // 0.5 is shown as "50%", and setting it also plays Sound0 at that volume.
        Assert.Equal("50%", Get<TextMeshProUGUI>("SoundText").text);
        Assert.Equal(0.3f, MusicController.Instance.Music.volume);
        Assert.Equal(1, Heard("play Sound0 at 0.5"));
        PlayerPrefs.Path = PlayerPrefs.Path;
        Load("Level1");
        Press("Gameplay/Pause");
        // After the reload, Volume reads back 0.5, the saved sound value, while MusicText shows
        // the saved 0.3 as "30%".
        Assert.Equal(0.5f, MusicController.Instance.Volume);
        Assert.Equal("30%", Get<TextMeshProUGUI>("MusicText").text);
    }

    [Fact]
    public void PortalLoadsNextLevel()
    {
        Load("Level2");
        Touch("Player", "Portal");
        // The portal only requests Level3, so one more step is needed before it becomes the active
        // scene.
        Steps(1);
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BossShowsDamageByBandsAndEndsTheGame()
    {
        Load("Level4");
        Touch("Player", "Level4Room2/Trigger");
        // Each loop hits until Health is at most the band value; the expected pictures are Damage1
        // still at 11, Damage2 by 10 and Damage3 by 5.
        int[] Bands = { 16, 11, 10, 5 };
        string[] Pictures = { "Damage1", "Damage1", "Damage2", "Damage3" };
        for (int Band = 0; Band < Bands.Length; Band++)
        {
            while (Get<PixelateOnHit>("Berserker(Clone)").Health > Bands[Band])
                Hit("Berserker(Clone)");
            Assert.Equal(Pictures[Band], Picture("Berserker(Clone)/DamageLayer"));
        }
        while (Find("Berserker(Clone)") != null)
            Hit("Berserker(Clone)");
        // One step after the boss is gone, the end canvas is shown and the player can no longer
        // move.
        Steps(1);
        Assert.True(Get<Canvas>("EndGameCanvas").enabled);
        Assert.False(Get<PlayerMovement>("Player").enabled);
    }

    [Fact]
    public void BulletIsGoneAfterTwoSeconds()
    {
        Load("Level1");
        Hit(null);
        // Hit's own step plus 94 make 95 steps, 1.9 seconds, after the shot; six more reach 2.02
        // seconds, and by then the bullet is gone.
        Steps(94);
        Assert.NotNull(Find("Bullet(Clone)"));
        Steps(6);
        Assert.Null(Find("Bullet(Clone)"));
    }
}
