using UnityEngine;

/// <summary>
/// Walks toward the player until within ShootDistance and fires a Bullet at it every ShootCooldown
/// seconds.
/// </summary>
public class EnemyMovementRanged : AccessToGameApplication
{
    public Rigidbody2D rb;
    public float Speed = 2f;
    public float ShootDistance = 5f;
    public float ShootCooldown = 2f;
    public GameObject Bullet;
    private float TimeSinceLastShot;

    void FixedUpdate()
    {
        Vector2 ToPlayer = Game.ModelGlobalDataC.PlayerPosition - transform.position;
        if (ToPlayer.magnitude > ShootDistance)
            rb.velocity = ToPlayer.normalized * Speed;
        else
            rb.velocity = Vector2.zero;

        TimeSinceLastShot += Time.fixedDeltaTime;
        if (TimeSinceLastShot > ShootCooldown)
        {
            // The same angle as the player's shots, measured from +Y.
            float BulletRotation = Mathf.Atan(ToPlayer.y / ToPlayer.x) * 180 / Mathf.PI - 90;
            if (ToPlayer.x < 0)
                BulletRotation += 180;
            Instantiate(Bullet, transform.position, Quaternion.Euler(0, 0, BulletRotation));
            TimeSinceLastShot = 0f;
        }
    }

    private void OnDisable()
    {
        rb.velocity = Vector2.zero;
    }
}
