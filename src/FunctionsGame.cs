using UnityEngine;

namespace Game
{
    /// <summary>
    /// Builds the rooms, tunnels and portals that LevelController lays out.
    /// </summary>
    public class FunctionsGame : AccessToGameApplication
    {
        public Sprite WallSprite;
        private GameObject[] Portals = new GameObject[4];

        /// <summary>
        /// Sides are numbered 1 bottom, 2 right, 3 top, 4 left; Doors.x is the side the player
        /// enters by and Doors.y the side it leaves by. A door side has a 3-wide gap. The start
        /// room only opens its exit; other rooms put the Door in the exit gap, the Entry in the
        /// entry gap and a Trigger over the inside.
        /// </summary>
        public void CreateWallBox(Vector2 Size, Vector2 Position, int Level, int Room, bool IsStartRoom, Vector2 Doors)
        {
            GameObject Box = new GameObject("Level" + Level + "Room" + Room);
            Box.transform.position = Position;
            LevelBox LevelBoxM = Box.AddComponent<LevelBox>();
            ModelGlobalDataC.LevelBox[Level - 1, Room] = LevelBoxM;
            for (int Side = 1; Side <= 4; Side++)
            {
                Vector2 Outward = Side == 1 ? new Vector2(0, -1) : Side == 2 ? new Vector2(1, 0) : Side == 3 ? new Vector2(0, 1) : new Vector2(-1, 0);
                Vector2 Along = new Vector2(Outward.y * Outward.y, Outward.x * Outward.x);
                Vector2 Across = new Vector2(Along.y, Along.x);
                Vector2 Middle = Position + new Vector2(Outward.x * Size.x, Outward.y * Size.y) / 2;
                float Length = Side % 2 == 1 ? Size.x : Size.y;
                bool IsExit = Side == Doors.y;
                if (!IsExit && (IsStartRoom || Side != Doors.x))
                {
                    CreateWall(Box.transform, "Wall", Middle, Along * Length + Across);
                    continue;
                }
                // two pieces beside the gap
                float Piece = (Length - 3) / 2;
                CreateWall(Box.transform, "Wall", Middle + Along * (Length + 3) / 4, Along * Piece + Across);
                CreateWall(Box.transform, "Wall", Middle - Along * (Length + 3) / 4, Along * Piece + Across);
                if (IsStartRoom)
                    continue;
                GameObject Gap = CreateWall(Box.transform, IsExit ? "Door" : "Entry", Middle, Along * 3 + Across);
                if (IsExit)
                {
                    LevelBoxM.Door = Gap;
                }
                else
                {
                    LevelBoxM.Entry = Gap;
                    Gap.SetActive(false);
                }
            }
            if (!IsStartRoom)
            {
                GameObject Trigger = new GameObject("Trigger");
                Trigger.transform.parent = Box.transform;
                Trigger.transform.position = Position;
                BoxCollider2D TriggerCollider = Trigger.AddComponent<BoxCollider2D>();
                TriggerCollider.isTrigger = true;
                TriggerCollider.size = Size - new Vector2(2, 2);
                RoomTriggerController Controller = Trigger.AddComponent<RoomTriggerController>();
                Controller.Level = Level;
                Controller.RoomID = Room;
            }
        }
        /// <summary>
        /// Two parallel walls, Length long and Width apart, from Position along y for Direction 1
        /// and 3, along x for 2 and 4.
        /// </summary>
        public void CreateTunnel(Vector2 Position, int Length, int Width, int Direction)
        {
            Vector2 Along = Direction % 2 == 1 ? new Vector2(0, 1) : new Vector2(1, 0);
            Vector2 Across = new Vector2(Along.y, Along.x);
            GameObject Tunnel = new GameObject("Tunnel");
            CreateWall(Tunnel.transform, "Wall", Position + Along * Length / 2 + Across * (Width + 1) / 2, Along * Length + Across);
            CreateWall(Tunnel.transform, "Wall", Position + Along * Length / 2 - Across * (Width + 1) / 2, Along * Length + Across);
        }
        /// <summary>
        /// The portal stays inactive until EnablePortal.
        /// </summary>
        public void CreatePortal(Vector2 Position, int Level)
        {
            GameObject Portal = new GameObject("Portal");
            Portal.transform.position = Position;
            Portal.AddComponent<BoxCollider2D>().isTrigger = true;
            Portal.AddComponent<PortalComponent>();
            Portal.SetActive(false);
            Portals[Level - 1] = Portal;
        }
        public void EnablePortal(int Level)
        {
            Portals[Level - 1].SetActive(true);
        }

        private GameObject CreateWall(Transform Parent, string Name, Vector2 Position, Vector2 Size)
        {
            GameObject Wall = new GameObject(Name);
            Wall.transform.parent = Parent;
            Wall.transform.position = Position;
            Wall.AddComponent<BoxCollider2D>().size = Size;
            Wall.AddComponent<SpriteRenderer>().sprite = WallSprite;
            return Wall;
        }
    }
}
