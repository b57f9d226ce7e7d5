/*
 * A clickable object that loads Level1 directly when marked as a panel, and otherwise starts an
 * intro by activating and enabling its animator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    public Animator an;

    public bool IsPanel = false;
    public void LoadLevel2(string LevelName) { SceneManager.LoadScene(LevelName); }

    public void StartIntro()
    {
        an.gameObject.SetActive(true);
        an.enabled = true;
    }
    private void OnMouseDown()
    {
        if (IsPanel)
        {
            LoadLevel2("Level1");
        }
        else
        {
            StartIntro();
        }
    }
}
