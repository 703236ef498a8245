/*
 * Picks a new point within radius of this object on the horizontal plane once per second, starting
 * after one second, and draws it with gizmos in the editor view.
 */
using UnityEngine;

public class RandomPosition : MonoBehaviour
{
    public float radius;
    Vector3 pos;

    public Mesh meshDraw;

    void Start()
    {
        InvokeRepeating("ApplyRandomPosition", 1, 1);
    }

    void ApplyRandomPosition()
    {
        // The circle's x and y become world x and z, so with radius 3 the point stays within 3
        // units horizontally and at this object's height.
        Vector2 randCircle = Random.insideUnitCircle * radius;
        Vector3 randPos = new Vector3(randCircle.x, 0, randCircle.y);
        pos = randPos + this.transform.position;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(pos, 1);
        Gizmos.DrawWireMesh(meshDraw, this.transform.position, Quaternion.identity, Vector3.one * 10);
        Gizmos.DrawLine(this.transform.position, pos);
    }
}
