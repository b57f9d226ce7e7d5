/*
 * The Select and Pause input actions do different things depending on the scene. In the
 * build-index 0 menu, the first Select starts the intro animation, a later Select loads Level1,
 * and Pause loads Level1 at once. In any other scene, Select restarts the level unless the game is
 * paused, and Pause opens settings.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Game;

public class MenuNavigation : AccessToGameApplication
{
    PlayerControls Controls;
    public Animator an;
    void Start()
    {
        Controls = new PlayerControls();
        Controls.MenuNavigation.Select.performed += ctx => Select();
        Controls.MenuNavigation.Pause.performed += ctx => PauseGame();
        Controls.MenuNavigation.Enable();
    }
    public void Select()
    {
        //start game in menu
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            if (!an.enabled)
            {
                an.gameObject.SetActive(true);
                an.enabled = true;
            }
            else
            {
                SceneManager.LoadScene("Level1");
            }

        }
        //restart level
        else
        {
            if (!OptionGUI.IsPaused)
                OptionGUI.RestartLevel();
        }
    }
    public void PauseGame()
    {
        //loads the first level from the menu
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            SceneManager.LoadScene("Level1");
        }
        //opens settings
        else
        {
            OptionGUI.OpenSettings();
        }
    }

    /// <summary>
    /// Controls is created in Start, so on the first enable it is still null and Start enables the
    /// map itself.
    /// </summary>
    void OnEnable()
    {
        if (Controls != null)
            Controls.MenuNavigation.Enable();
    }
    void OnDisable()
    {
        Controls.MenuNavigation.Disable();
    }


}
