/*
 * Counts Countdown down by frame time and destroys its game object at zero or below.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public float Countdown;

    private void Update()
    {
        Countdown -= Time.deltaTime;
        if (Countdown <= 0)
        {
            Destroy(gameObject);
        }
    }
}
