/*
 * Health pool for a damageable object. Start fills it from startingHealth and TakeDamage subtracts
 * from it. The first time it reaches zero or below, it marks the object dead and calls Die on the
 * first IKillable found on it or its children.
 */
using UnityEngine;

[System.Serializable]
public class Health : MonoBehaviour, IDamageable
{
    [SerializeField]
    private float startingHealth = 100f;
    private float currentHealth;

    [HideInInspector]
    public bool isDead;

    public float StartingHealth
    {
        get
        {
            return startingHealth;
        }

        set
        {
            startingHealth = value;
        }
    }

    public float CurrentHealth
    {
        get
        {
            return currentHealth;
        }

        set
        {
            currentHealth = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        currentHealth = startingHealth;
    }

    public void TakeDamage(float damageAmount)
    {
        // Once dead, further damage is ignored, so Die runs once until isDead is reset; for
        // example, 100 health takes 60 and then 50 damage, reaching -10 and dying.
        if (isDead)
            return;

        currentHealth -= damageAmount;

        if (currentHealth <= 0 && !isDead)
        {
            Die();
        }
    }

    void Die()
    {
        isDead = true;
        GetComponentInChildren<IKillable>().Die();
    }
}
