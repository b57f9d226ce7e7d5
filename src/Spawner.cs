/*
 * Spawns one enemy when asked for its own level and room, adds it to the global enemy count, gives
 * it a random uniform scale and optional health and speed overrides, then removes itself.
 */
using UnityEngine;

public class Spawner : AccessToGameApplication
{
    public float MinSize = 0.8f;
    public float MaxSize = 1.2f;

    public GameObject Enemy;

    public int LevelID;
    public int RoomID;

    public int SpecialHealth;

    public float SpecialVelocityAfterShot;

    public void SpawnEnemy(int SpawnInLevel, int SpawnInRoom)
    {
        //enemy id (in matrix)
        if(LevelID == SpawnInLevel && RoomID == SpawnInRoom)
        {
            // Levels are stored one-based here, so level 1 room 0 counts at [0, 0].
            Game.ModelGlobalDataC.NumberOfEnemys[LevelID-1, RoomID]++;

            // Uniform scale: with the default sizes and Random.value 0.5, each axis becomes 1.0.
            Vector3 size = Vector3.Lerp(new Vector3(MinSize, MinSize, MinSize), new Vector3(MaxSize, MaxSize, MaxSize), Random.value);
            GameObject Enem = Instantiate(Enemy, transform.position, Quaternion.identity);
            Enem.transform.localScale = size;

            Enem.GetComponentInChildren<PixelateOnHit>().Level = LevelID;
            Enem.GetComponentInChildren<PixelateOnHit>().Room = RoomID;

            // Zero means keep the prefab's own value.
            if (SpecialHealth != 0)
            {
                Enem.GetComponentInChildren<PixelateOnHit>().Health = SpecialHealth;
            }

            if (SpecialVelocityAfterShot != 0f)
            {
                Enem.GetComponentInChildren<PixelateOnHit>().VelocityAfterShot = SpecialVelocityAfterShot;
            }

            // Removing the spawner keeps it from spawning again in later frames.
            Destroy(gameObject);
        }
    }
}
