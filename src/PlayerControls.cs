/*
 * Declares the game's two input action maps, Gameplay and MenuNavigation, which are created
 * whenever a PlayerControls is constructed. Each map's constructor adds its actions by name and
 * keeps them in public fields for the scripts to read, so every new PlayerControls holds its own
 * maps and actions.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, as the input asset generates them.
/// </summary>
public class PlayerControls
{
    public GameplayActions Gameplay = new GameplayActions();
    public MenuNavigationActions MenuNavigation = new MenuNavigationActions();

    public class GameplayActions : InputActionMap
    {
        public InputAction Move, Shoot, GamepadShoot, MousePos, AimX, AimY, Pause;
        public GameplayActions() : base("Gameplay")
        {
            Move = AddAction("Move");
            Shoot = AddAction("Shoot");
            GamepadShoot = AddAction("GamepadShoot");
            MousePos = AddAction("MousePos");
            AimX = AddAction("AimX");
            AimY = AddAction("AimY");
            Pause = AddAction("Pause");
        }
    }

    public class MenuNavigationActions : InputActionMap
    {
        public InputAction Select, Pause;
        public MenuNavigationActions() : base("MenuNavigation")
        {
            Select = AddAction("Select");
            Pause = AddAction("Pause");
        }
    }
}
