/*
 * Starts a room's enemy encounter when the player enters this trigger. Every non-null spawner is
 * asked to spawn for this level and room, the room's shared flag is set and its entry enabled.
 * Update then polls the door checker until the shared finished flag destroys the trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomTriggerController : AccessToGameApplication
{
    public int Level;
    public int RoomID;
    bool IsChecking = false;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!IsChecking && collision.gameObject.CompareTag("Player"))
        {
            for (int i = 0; i < Game.ModelGlobalDataC.AllEnemySpawnersOfLevel.Count; i++)
            {
                if (Game.ModelGlobalDataC.AllEnemySpawnersOfLevel[i] != null)
                    Game.ModelGlobalDataC.AllEnemySpawnersOfLevel[i].SpawnEnemy(Level, RoomID);
            }
            // Level is 1-based in these arrays. A room that is already flagged only gets the spawn
            // calls and the sound, then this trigger is removed.
            if (Game.ModelGlobalDataC.NumberOfEnemysAlreadyChecking[Level - 1, RoomID])
            {
                MusicController.Instance.PlaySound(4);
                Destroy(gameObject);
                return;
            }

            MusicController.Instance.PlaySound(4);
            Game.ModelGlobalDataC.NumberOfEnemysAlreadyChecking[Level - 1, RoomID] = true;
            Game.ModelGlobalDataC.LevelBox[Level - 1, RoomID].EnableEntry(true);
            StartCoroutine(EnableCheck());
        }
    }

    void Update()
    {
        if (IsChecking)
        {
            Game.ControllerLevelM.BreakDoorChecker(Level, RoomID);
        }
        if (Game.ModelGlobalDataC.NumberOfEnemysChekingFinished[Level - 1, RoomID])
        {
            // Destroy takes effect at the end of the frame, so the next line still runs.
            Destroy(gameObject);
            Game.ModelGlobalDataC.LevelBox[Level - 1, RoomID].EnableEntry(false);
        }
    }
    IEnumerator EnableCheck()
    {
        // Sets IsChecking no earlier than the next frame.
        yield return new WaitForSeconds(0);
        IsChecking = true;
    }
}
