/// <summary>
/// Moves as a melee enemy; PixelateOnHit raises its Speed with every hit.
/// </summary>
public class EnemyBerserkerMovement : EnemyMovementMelee
{
}
