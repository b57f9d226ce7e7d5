using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// The level's shared data; the arrays are indexed [Level - 1, Room], rooms 0 to 4.
    /// </summary>
    public class ModelGlobalData
    {
        public List<Spawner> AllEnemySpawnersOfLevel = new List<Spawner>();
        public int[,] NumberOfEnemys = new int[4, 5];
        public bool[,] NumberOfEnemysAlreadyChecking = new bool[4, 5];
        public bool[,] NumberOfEnemysChekingFinished = new bool[4, 5];
        public LevelBox[,] LevelBox = new LevelBox[4, 5];
        public Vector3 PlayerPosition;
    }
}
