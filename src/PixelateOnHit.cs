/*
 * Each Bullet hit costs this object one health. At zero its sprite switches to the pixelated
 * picture. If it is tagged Enemy, its collider, movement and animator are also disabled and it is
 * subtracted from its room's count in the shared NumberOfEnemys array, which BreakDoorChecker
 * reads to open doors. A hit that leaves health above zero speeds up a berserker and steps its
 * damage overlay through three pictures. An object not tagged Enemy that is hit by an EnemyBullet
 * switches back to its vector picture.
 */
using UnityEngine;
using Game;

public class PixelateOnHit : AccessToGameApplication
{
    public SpriteRenderer SpriteRenderer;
    public Sprite PixelatedPicture;
    public Sprite VectorPicture;
    public Collider2D ObjectCollider;
    public EnemyMovementMelee Movement;
    public EnemyBerserkerMovement Movement2;
    public EnemyMovementRanged Movement3;
    public Animator an;
    public GameObject Particles;
    public int Health = 1;
    public float VelocityAfterShot = 1;
    bool IsBoss;
    public Sprite BossPicture1;
    public Sprite BossPicture2;
    public Sprite BossPicture3;
    public SpriteRenderer BossLayerPic;
    public int Level;
    public int Room;

    void Start()
    {
        // A starting health of 6 or more marks a boss, and a boss uses different health thresholds
        // for the damage overlay below.
        if (Health >= 6) { IsBoss = true; }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        //Player hit enemy
        if (collision.collider.gameObject.CompareTag("Bullet"))
        {
            Health--;

            // Death handling runs only on the hit that brings Health to exactly zero. An object
            // that starts at zero or below never reaches it.
            if (Health == 0)
            {
                SpriteRenderer.sprite = PixelatedPicture;
                Destroy(collision.collider.gameObject);

                if (gameObject.CompareTag("Enemy"))
                {
                    MusicController.Instance.PlaySound(2);
                    ObjectCollider.enabled = false;
                    // Each assigned movement component lowers the count by one. With one of the
                    // three assigned, the room's count drops by exactly one.
                    if (Movement != null)
                    {
                        Movement.enabled = false;
                        ModelGlobalDataC.NumberOfEnemys[Level-1, Room] -= 1;
                        
                    }
                    if (Movement2 != null)
                    {
                        Movement2.enabled = false;
                        ModelGlobalDataC.NumberOfEnemys[Level - 1, Room] -= 1;
                    }
                    if (Movement3 != null)
                    {
                        Movement3.enabled = false;
                        ModelGlobalDataC.NumberOfEnemys[Level - 1, Room] -= 1;
                    }
                    if (Particles != null)
                        Particles.SetActive(false);
                    if(BossLayerPic != null)
                        BossLayerPic.enabled = false;
                    an.enabled = false;
                    // This shrinks the height to 80 percent, so a y scale of 1 becomes 0.8.
                    // Because the Vector3 is built from two values, z is set to 0.
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * 0.8f);
                }
                else
                {
                    MusicController.Instance.PlaySound(7);
                }
            }
            else
            {
                if (Movement2 != null)
                {
                    Movement2.Speed += VelocityAfterShot;
                    MusicController.Instance.PlaySound(6);
                    if (IsBoss)
                    {
                        // Health is an int, so for a boss the overlay shows picture 3 at health 5
                        // or below and picture 2 from 6 to 10. From 11 to 16 the overlay is
                        // switched on with picture 1, and above 16 it is left unchanged.
                        if (Health < 5.5f)
                            BossLayerPic.sprite = BossPicture3;
                        else if (Health < 11)
                            BossLayerPic.sprite = BossPicture2;
                        else if (Health < 16.5f)
                        {
                            BossLayerPic.enabled = true;
                            BossLayerPic.sprite = BossPicture1;
                        }
                    }
                    else
                    {
                        // For a berserker that is not a boss, the same three stages map to health
                        // 3, 2 and 1, and other values leave the overlay unchanged.
                        if (Health == 1)
                            BossLayerPic.sprite = BossPicture3;
                        else if (Health == 2)
                            BossLayerPic.sprite = BossPicture2;
                        else if (Health == 3)
                        {
                            BossLayerPic.enabled = true;
                            BossLayerPic.sprite = BossPicture1;
                        }

                    }


                }
            }
            // Every Bullet hit ends with the bullet removed, including hits that do not kill.
            Destroy(collision.collider.gameObject);
        }



        // enemy hit player
        if (!gameObject.CompareTag("Enemy") && collision.collider.gameObject.CompareTag("EnemyBullet"))
        {
            SpriteRenderer.sprite = VectorPicture;
            Destroy(collision.collider.gameObject);
            MusicController.Instance.PlaySound(1);
        }


    }


}
