/*
 * On scene start, this builds the room layout for whichever of four level scenes is active, then
 * collects every object tagged EnemySpawner into the shared model's spawner list. Rooms and
 * tunnels come from FunctionsGameM calls that take a level number and a room index. Those two
 * numbers match the indices BreakDoorChecker uses into the shared LevelBox and NumberOfEnemys
 * arrays, which are [Level-1, Room]. BreakDoorChecker reads enemy counts that PixelateOnHit
 * lowers. Once a room's count reaches zero it breaks that room's door, and clearing the last room
 * of level four shows the end screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Game;

public class LevelController : AccessToGameApplication
{
    /// <summary>
    /// The scene name is compared against each of the four level names in turn. A scene with any
    /// other name gets no rooms, but its spawner list is still rebuilt below.
    /// </summary>
    void Start()
    {
        // sets the Rooms of a level and adds it to modeldata
        if (SceneManager.GetActiveScene().name == "Level1")
        {
            CreateLevelBox(1);
        }
        if (SceneManager.GetActiveScene().name == "Level2")
        {
            CreateLevelBox(2);
        }
        if (SceneManager.GetActiveScene().name == "Level3")
        {
            CreateLevelBox(3);
        }
        if (SceneManager.GetActiveScene().name == "Level4")
        {
            CreateLevelBox(4);
        }
        GameObject[] SpawnerArray = GameObject.FindGameObjectsWithTag("EnemySpawner");
        // The list is replaced with a new one on every scene start, so spawners from an earlier
        // scene do not stay in it. FindGameObjectsWithTag returns only active objects, so spawners
        // inactive at this moment are left out.
        ModelGlobalDataC.AllEnemySpawnersOfLevel = new();
        for (int i = 0; i < SpawnerArray.Length; i++)
        {
            ModelGlobalDataC.AllEnemySpawnersOfLevel.Add(SpawnerArray[i].GetComponent<Spawner>());
        }
    }
    /// <summary>
    /// Each branch builds a start room (room 0, the only call passed true), then alternating
    /// tunnels and rooms. Levels 1 to 3 go up to room 4 and end with a portal. Level 4 stops at
    /// room 2, the boss room, and has no portal. Any other value builds nothing. In level 1 every
    /// room stays on x = 0 while y climbs through 0, 18, 37, 56 and 76.5, and each tunnel's y falls
    /// between two neighbouring rooms.
    /// </summary>
    private void CreateLevelBox(int Level)
    {
        if (Level == 1)
        {
            // startroom
            FunctionsGameM.CreateWallBox(new Vector2(17, 12), new Vector2(0, 0), 1, 0, true, new Vector2(1, 3));
            //tunnel 1
            FunctionsGameM.CreateTunnel(new Vector2(0, 7), 5, 3, 1);
            //room 1
            FunctionsGameM.CreateWallBox(new Vector2(19, 14), new Vector2(0, 18), 1, 1, false, new Vector2(1, 3));
            // tunnel 2
            FunctionsGameM.CreateTunnel(new Vector2(0, 26), 5, 3, 1);
            //room 2
            FunctionsGameM.CreateWallBox(new Vector2(21, 14), new Vector2(0, 37), 1, 2, false, new Vector2(1, 3));
            // tunnel 3
            FunctionsGameM.CreateTunnel(new Vector2(0, 45), 5, 3, 1);
            // room 3
            FunctionsGameM.CreateWallBox(new Vector2(23, 14), new Vector2(0, 56), 1, 3, false, new Vector2(1, 3));
            // tunnel 4
            FunctionsGameM.CreateTunnel(new Vector2(0, 64), 7, 3, 1);
            // room 4
            FunctionsGameM.CreateWallBox(new Vector2(13, 13), new Vector2(0, 76.5f), 1, 4, false, new Vector2(1, 3));
            // create portal
            FunctionsGameM.CreatePortal(new Vector2(0, 76.5f), 1);
            // The portal sits at the same position as room 4 and is enabled at once, using the
            // level number.
            FunctionsGameM.EnablePortal(1);
        }
        if (Level == 2)
        {
            // startroom
            FunctionsGameM.CreateWallBox(new Vector2(18, 14), new Vector2(0, 0), 2, 0, true,new Vector2(1,2));
            //tunnel1
            FunctionsGameM.CreateTunnel(new Vector2(10, 0), 5, 2, 4);
            //room1
            FunctionsGameM.CreateWallBox(new Vector2(20, 16), new Vector2(24, 0), 2, 1, false, new Vector2(4, 3));
            // tunnel2
            FunctionsGameM.CreateTunnel(new Vector2(24, 9), 5, 2, 1);
            //room2
            FunctionsGameM.CreateWallBox(new Vector2(26, 20), new Vector2(24, 22), 2, 2, false, new Vector2(1, 4));
            // tunnel3
            FunctionsGameM.CreateTunnel(new Vector2(6, 22), 5, 2, 2);
            //room3
            FunctionsGameM.CreateWallBox(new Vector2(26, 26), new Vector2(-7, 22), 2, 3, false, new Vector2(2, 3));
            // tunnel4
            FunctionsGameM.CreateTunnel(new Vector2(-7, 36), 7, 2, 1);
            //room4
            FunctionsGameM.CreateWallBox(new Vector2(14, 13), new Vector2(-7, 48.5f), 2, 4, false,new Vector2(1,3));
            // create portal
            FunctionsGameM.CreatePortal(new Vector2(-7, 48.5f), 2);
            FunctionsGameM.EnablePortal(2);
        }
        if (Level == 3)
        {
            // startroom
            FunctionsGameM.CreateWallBox(new Vector2(16, 12), new Vector2(0, 0), 3, 0, true, new Vector2(3, 1));
            //tunnel1
            FunctionsGameM.CreateTunnel(new Vector2(0, -11), 5, 2, 3);
            //room1
            FunctionsGameM.CreateWallBox(new Vector2(20, 20), new Vector2(0, -21), 3, 1, false, new Vector2(3, 2));
            // tunnel2
            FunctionsGameM.CreateTunnel(new Vector2(11, -21), 5, 2, 4);
            //room2
            FunctionsGameM.CreateWallBox(new Vector2(21, 20), new Vector2(25.5f, -21), 3, 2, false, new Vector2(4, 1));
            // tunnel3
            FunctionsGameM.CreateTunnel(new Vector2(25.5f, -36), 5, 3, 3);
            //room3
            FunctionsGameM.CreateWallBox(new Vector2(27, 27), new Vector2(25.5f,-49.5f), 3, 3, false, new Vector2(3,2));
            // tunnel4
            FunctionsGameM.CreateTunnel(new Vector2(40, -49.5f), 5, 3, 4);
            //room4
            FunctionsGameM.CreateWallBox(new Vector2(13, 13), new Vector2(50.5f, -49.5f), 3, 4, false, new Vector2(4, 2));
            // create portal
            FunctionsGameM.CreatePortal(new Vector2(50.5f, -49.5f), 3);
            FunctionsGameM.EnablePortal(3);
        }
        if (Level == 4)
        {
            // startroom
            FunctionsGameM.CreateWallBox(new Vector2(16, 12), new Vector2(0, 0), 4, 0, true, new Vector2(2, 4));
            //tunnel1
            FunctionsGameM.CreateTunnel(new Vector2(-12, 0), 5, 2, 4);
            //room1
            FunctionsGameM.CreateWallBox(new Vector2(19, 18), new Vector2(-22.5f, 0), 4, 1, false, new Vector2(2, 3));
            // tunnel2
            FunctionsGameM.CreateTunnel(new Vector2(-22.5f, 9), 13, 3, 3);
            //room2 boss
            FunctionsGameM.CreateWallBox(new Vector2(27, 27), new Vector2(-22.5f, 35.5f), 4, 2, false, new Vector2(1, 3));
        }
    }
    /// <summary>
    /// Level is 1-based and shifted to a 0-based row, while Room is used as given. For example,
    /// BreakDoorChecker(2, 3) checks NumberOfEnemys[1, 3] and breaks LevelBox[1, 3]. Nothing
    /// happens while the count is not zero.
    /// </summary>
    public void BreakDoorChecker(int Level, int Room)
    {
        // if no enemies then break the door
        if(ModelGlobalDataC.NumberOfEnemys[Level-1, Room] == 0)
        {
            MusicController.Instance.PlaySound(5);
            ModelGlobalDataC.LevelBox[Level - 1, Room].BreakDoor();
            // This records in the shared model that the count check for this room is finished.
            ModelGlobalDataC.NumberOfEnemysChekingFinished[Level - 1, Room] = true;
            // Level 4 room 2 is the boss room built last in CreateLevelBox, so clearing it ends
            // the game. The end canvas appears and movement on the Player child of the application
            // object is turned off.
            if (Level == 4 && Room == 2)
            {
                EndGameCanvasSG.enabled = true;
                GameApplicationObjectSG.transform.Find("Player").GetComponent<PlayerMovement>().enabled = false;
            }
        }
       
    }

    
}
