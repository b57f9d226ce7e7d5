using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game
{
    /// <summary>
    /// The settings screen behind the pause, and the level restart.
    /// </summary>
    public class OptionGUI : MonoBehaviour
    {
        public SettingsController Settings;
        public bool IsPaused;

        /// <summary>
        /// Each call toggles the pause: time stops and the settings show, or time runs again and
        /// they hide.
        /// </summary>
        public void OpenSettings()
        {
            IsPaused = !IsPaused;
            if (IsPaused)
            {
                Time.timeScale = 0;
                Settings.EnableSettingsButtons();
            }
            else
            {
                Time.timeScale = 1;
                Settings.DisableSettingsButtons();
            }
        }
        public void RestartLevel()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
