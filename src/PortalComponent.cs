/*
 * When the player enters this trigger, it plays a sound and loads the scene that follows the
 * active one in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PortalComponent : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            MusicController.Instance.PlaySound(7);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
