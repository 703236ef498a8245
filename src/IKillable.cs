/// <summary>
/// Anything that Health can kill and Character can bring back: the player's forms and the enemies.
/// </summary>
public interface IKillable
{
    void Die();
    void Revive();
}
