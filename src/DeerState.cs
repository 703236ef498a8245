/// <summary>
/// Three deer states; as declared they take the values 0, 1 and 2.
/// </summary>
public enum DeerState
{
    normal,
    onAir,
    vualting
}
