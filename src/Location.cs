/*
 * Holds a location given as a 3D point, a 2D point or a zone; each constructor sets its own value
 * and leaves the other two at zero or None.
 */
using UnityEngine;

public class Location : MonoBehaviour
{
    Vector3 worldCord3D;
    Vector2 worldCord2D;
    ZoneTypes zone;

    /// <summary>
    /// None marks a location that was given by coordinates rather than by a zone.
    /// </summary>
    public enum ZoneTypes
    {
        A, B, C, None
    }

    public Location(Vector3 cord3d)
    {
        this.worldCord3D = cord3d;
        this.worldCord2D = Vector2.zero;
        this.zone = ZoneTypes.None;
    }

    public Location(Vector2 cords2D)
    {
        this.worldCord3D = Vector3.zero;
        this.worldCord2D = cords2D;
        this.zone = ZoneTypes.None;
    }

    public Location(ZoneTypes zone)
    {
        this.worldCord3D = Vector3.zero;
        this.worldCord2D = Vector2.zero;
        this.zone = zone;
    }

    public Vector3 WorldCord3D
    {
        get { return worldCord3D; }
    }

    public Vector2 WorldCord2D
    {
        get { return worldCord2D; }
    }

    public ZoneTypes Zone
    {
        get { return zone; }
    }
}
