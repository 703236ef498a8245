/*
 * Player gun that fires along the aim vector Character computes. Update fires when the player is
 * aiming and allowed to attack, the fire-rate timer has elapsed and Fire1 was pressed. Shoot plays
 * the muzzle effect and sound, raycasts up to 100 units, damages any IDamageable it hits, shows
 * that target's health and sizes the particle lifetime so the visible shot ends at the hit point.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Weapons : MonoBehaviour
{
    public float power;
    public float fireRate;
    public float bulletLife;

    public ParticleSystem shootEffect;

    /// <summary>
    /// Seconds since the last shot, reset only in Shoot.
    /// </summary>
    float timer;

    Character playerHolder;

    LineRenderer laserLine;



    void Start()
    {
        // The gun must sit under a Character in the hierarchy.
        playerHolder = GetComponentInParent<Character>();
        laserLine = GetComponent<LineRenderer>();
    }


    void Update()
    {
        timer += Time.deltaTime;

        if (playerHolder.aiming && playerHolder.canAttack && timer >= fireRate
            && CrossPlatformInputManager.GetButtonDown("Fire1"))
        {
            Shoot(playerHolder.direction);
        }
    }


    public void Shoot(Vector3 direction)
    {
        shootEffect.transform.position = transform.position;
        shootEffect.transform.rotation = Quaternion.LookRotation(direction);
        if (shootEffect.isPlaying)
        {
            shootEffect.Stop();
        }

        shootEffect.Play();
        SoundManager.Instance.PlayEffect(SoundManager.Instance.fireSound);
        #region Hit Checking
        Ray lastShot = new Ray(transform.position, direction);
        RaycastHit hit;
        float actualBulletLife = bulletLife;

        if(Physics.Raycast(lastShot,out hit, 100))
        {
            // The damage target is searched for on the hit collider and its parents, so a child
            // collider can hit its owner.
            IDamageable target = hit.collider.GetComponentInParent<IDamageable>();
            float bulletSpeed = shootEffect.main.startSpeed.constant;
            float dist = (hit.point - transform.position).magnitude;
            // Lifetime is distance over particle speed: a hit 30 units away with start speed 60
            // gives 0.5 seconds, and a miss keeps bulletLife.
            actualBulletLife = dist / bulletSpeed;

            if (target != null)
            {
                target.TakeDamage(power);
                // The enemy slider is rescaled to this target's starting health before its current
                // health is shown.
                Character.Instance.enemyHealthSlider.maxValue = target.StartingHealth;
                Character.Instance.enemyHealthSlider.value= target.CurrentHealth;
                
            }
        }

        ParticleSystem.MainModule main = shootEffect.main;
        main.startLifetimeMultiplier = actualBulletLife;
        #endregion

        timer = 0;
    }

}
