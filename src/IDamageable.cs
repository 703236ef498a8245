/// <summary>
/// What a shot can hurt; Weapons reads the health back for the enemy bar.
/// </summary>
public interface IDamageable
{
    void TakeDamage(float damageAmount);
    float StartingHealth { get; }
    float CurrentHealth { get; }
}
