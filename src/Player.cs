/*
 * Player inventory counts, flags and audio clips. Start caches the Health component and, half a
 * second later, shows or hides the axe object according to hasHammer.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int appleCount;
    public int stoneCount;
    public int woodCount;
    public bool hasHammer;
    public bool hasHome;

    public AudioClip footStepSound;
    public AudioClip hitSound, playerDeath;
    [SerializeField]
    private GameObject Axe;

    public static Player Instance;
    private static Player _instance;

    private Health playerHealth;

    // Use this for initialization
    void Start()
    {
        playerHealth = GetComponent<Health>();

        // Invoke by name runs GetHammerAndHome once after 0.5 seconds, so the axe uses whatever
        // hasHammer holds at that moment.
        Invoke("GetHammerAndHome", 0.5f);
    }

    void GetHammerAndHome()
    {
        Axe.SetActive(hasHammer);
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
}
