/*
 * Shows or hides every object in SettingsObjects together by setting each one active or inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{

    public GameObject[] SettingsObjects;
    public void EnableSettingsButtons()
    {
        foreach (var obj in SettingsObjects)
        {
            obj.SetActive(true);
        }
    }

    public void DisableSettingsButtons()
    {
        foreach (var obj in SettingsObjects)
        {
            obj.SetActive(false);
        }
    }
}
