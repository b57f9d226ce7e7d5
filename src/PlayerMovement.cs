/*
 * Drives the player from input-action callbacks. Start subscribes lambdas that cache move, aim and
 * mouse values into fields, and FixedUpdate turns the cached movement into velocity, a facing
 * rotation and an animator flag. Shots are gated by a timer that FixedUpdate advances and each
 * shot resets. Mouse shots aim at the cursor, while gamepad shots fall back from stick aim to
 * movement to the last shot direction. Touching an enemy or an enemy bullet disables the
 * component, which stops motion and input.
 */
using UnityEngine;

public class PlayerMovement : AccessToGameApplication
{
    private PlayerControls Controls;
    public Rigidbody2D rb;
    public float MovementSpeed = 10f;
    private Vector2 Movement;
    public float ShootCooldown = 1f;

    private Vector2 BulletVector;
    private Vector3 Target;

    public GameObject Bullet;
    private float TimeSinceLastShot;
    public Transform Transform1;
    public Transform Transform3;
    public Animator Animator2;

    private Vector2 LastValidShot = new Vector2(0, 1);

    private Vector2 AimControl;

    private void Start()
    {
        // Controls is created only here, so OnEnable skips enabling the controls until Start has
        // run.
        Controls = new PlayerControls();
        TimeSinceLastShot = 0f;

        Controls.Gameplay.Shoot.performed += ctx => ShootBulletMouse();
        Controls.Gameplay.GamepadShoot.performed += ctx => ShootBulletGamepad();
        Controls.Gameplay.Move.performed += ctx => Movement = ctx.ReadValue<Vector2>();
        Controls.Gameplay.Move.canceled += ctx => Movement = Vector2.zero;
        Controls.Gameplay.MousePos.performed += ctx => Target = ctx.ReadValue<Vector2>();
        Controls.Gameplay.AimX.performed += ctx => AimControl.x = ctx.ReadValue<float>();
        Controls.Gameplay.AimX.canceled += ctx => AimControl.x = 0;
        Controls.Gameplay.AimY.performed += ctx => AimControl.y = ctx.ReadValue<float>() * -1;
        Controls.Gameplay.AimY.canceled += ctx => AimControl.y = 0;
        Controls.Gameplay.Pause.performed += ctx => PauseGame();

        Controls.Gameplay.Enable();
    }
    void FixedUpdate()
    {
        // Normalizing makes diagonal input as fast as straight input; a zero vector stays zero.
        Movement = Movement.normalized;

        rb.velocity = Movement * MovementSpeed;
        // Publishes the player's position to shared data on every physics step.
        Game.ModelGlobalDataC.PlayerPosition = transform.position;
        // Only physics steps advance this timer. It starts at zero, so the first shot waits until
        // ShootCooldown is strictly exceeded, which is over 1 second by default.
        TimeSinceLastShot += Time.fixedDeltaTime;
        if (Movement != Vector2.zero)
        {
            // This angle turns local up toward the movement: (0,1) gives 90-90=0, (1,0) gives
            // 0-90=-90, and (-1,0) gives 0-90+180=90. The added 180 corrects Atan's range for
            // negative x.
            float Rotation = Mathf.Atan(Movement.y / Movement.x) * 180 / Mathf.PI - 90;
            if (Movement.x < 0)
                Rotation += 180;
            Transform1.localRotation = Quaternion.Euler(0, 0, Rotation);
            Transform3.localRotation = Quaternion.Euler(0, 0, -Rotation);

            Animator2.SetBool("IsMoving", true);
        }
        else
        {
            Transform1.localRotation = Quaternion.identity;
            Transform3.localRotation = Quaternion.identity;
            Animator2.SetBool("IsMoving", false);
        }
    }
    void ShootBulletMouse()
    {
        if (TimeSinceLastShot > ShootCooldown)
        {
            // Direction from the player to the cursor in world space. Only x and y feed the angle,
            // so the z offset leaves the rotation unchanged.
            BulletVector = Camera.main.ScreenToWorldPoint(Target) + new Vector3(0, 0, 10) - transform.position;
            float BulletRotation = Mathf.Atan(BulletVector.y / BulletVector.x) * 180 / Mathf.PI - 90;
            if (BulletVector.x < 0)
                BulletRotation += 180;
            Instantiate(Bullet, transform.position, Quaternion.Euler(0, 0, BulletRotation));

            TimeSinceLastShot = 0f;
            MusicController.Instance.PlaySound(3);
        }
    }
    void ShootBulletGamepad()
    {
        if (TimeSinceLastShot > ShootCooldown)
        {
            if (AimControl != Vector2.zero)
            {
                BulletVector = AimControl;
            }
            else if (Movement != Vector2.zero)
            {
                BulletVector = Movement.normalized;
            }
            else
            {
                BulletVector = LastValidShot;
            }
            float BulletRotation = Mathf.Atan(BulletVector.y / BulletVector.x) * 180 / Mathf.PI - 90;
            if (BulletVector.x < 0)
                BulletRotation += 180;
            Instantiate(Bullet, transform.position, Quaternion.Euler(0, 0, BulletRotation));
            // Stored so that a later gamepad shot with no aim or movement repeats this direction.
            // It starts as (0,1), which yields rotation 0.
            LastValidShot = BulletVector;
            TimeSinceLastShot = 0f;
            MusicController.Instance.PlaySound(3);
        }
    }

    public void PauseGame()
    {
        Game.OptionGUI.OpenSettings();
    }

    private void OnEnable()
    {
        if (Controls != null)
            Controls.Gameplay.Enable();
    }

    private void OnDisable()
    {
        rb.velocity = Vector2.zero;
        Controls.Gameplay.Disable();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.CompareTag("Enemy") || collision.collider.gameObject.CompareTag("EnemyBullet"))
        {
            MusicController.Instance.PlaySound(8);
            Game.RespawnButtonSG.gameObject.SetActive(true);
            Game.MenuNavigationM.enabled = true;
            // Disabling this component runs OnDisable, which zeroes the velocity and turns off the
            // gameplay controls.
            enabled = false;
        }
    }
}
