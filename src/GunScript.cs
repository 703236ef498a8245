using UnityEngine;

/// <summary>
/// The enemy's gun: each shot along the gun's forward damages what it hits, at most once every
/// fireRate seconds.
/// </summary>
public class GunScript : MonoBehaviour
{
    public float damage = 10;
    public float fireRate = 0.5f;
    public float range = 100;

    float nextFire;

    public void Shoot()
    {
        if (Time.time < nextFire)
        {
            return;
        }
        nextFire = Time.time + fireRate;

        RaycastHit hit;
        if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit, range))
        {
            IDamageable target = hit.collider.GetComponentInParent<IDamageable>();
            if (target != null)
            {
                target.TakeDamage(damage);
            }
        }
    }
}
