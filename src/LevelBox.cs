using UnityEngine;

/// <summary>
/// A room's door, broken once its enemies are defeated, and its entry, closed while they fight.
/// </summary>
public class LevelBox : MonoBehaviour
{
    public GameObject Door;
    public GameObject Entry;

    public void BreakDoor()
    {
        Destroy(Door);
    }
    public void EnableEntry(bool Enable)
    {
        Entry.SetActive(Enable);
    }
}
