using UnityEngine;
using Game;

/// <summary>
/// Base of the game's scripts: reaches the level's GameApplication and the parts it holds.
/// </summary>
public class AccessToGameApplication : MonoBehaviour
{
    public GameApplication Game { get { return GameApplication.Instance; } }
    public ModelGlobalData ModelGlobalDataC { get { return Game.ModelGlobalDataC; } }
    public FunctionsGame FunctionsGameM { get { return Game.FunctionsGameM; } }
    public OptionGUI OptionGUI { get { return Game.OptionGUI; } }
    public Canvas EndGameCanvasSG { get { return Game.EndGameCanvasSG; } }
    public GameObject GameApplicationObjectSG { get { return Game.gameObject; } }
}
