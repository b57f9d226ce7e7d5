using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// Sits on the GameApplication object of each level scene and holds the level's data and parts.
    /// </summary>
    public class GameApplication : MonoBehaviour
    {
        public static GameApplication Instance { get; private set; }
        // A new level load starts with fresh data.
        public ModelGlobalData ModelGlobalDataC = new ModelGlobalData();
        public FunctionsGame FunctionsGameM;
        public LevelController ControllerLevelM;
        public MenuNavigation MenuNavigationM;
        public OptionGUI OptionGUI;
        public Button RespawnButtonSG;
        public Canvas EndGameCanvasSG;

        private void Awake()
        {
            Instance = this;
        }
    }
}
