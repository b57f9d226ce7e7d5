using UnityEngine;

/// <summary>
/// Walks straight toward the player's shared position.
/// </summary>
public class EnemyMovementMelee : AccessToGameApplication
{
    public Rigidbody2D rb;
    public float Speed = 3f;

    void FixedUpdate()
    {
        rb.velocity = ((Vector2)(Game.ModelGlobalDataC.PlayerPosition - transform.position)).normalized * Speed;
    }

    private void OnDisable()
    {
        rb.velocity = Vector2.zero;
    }
}
