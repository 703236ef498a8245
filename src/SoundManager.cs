/*
 * Gives shared access to the game's audio sources and restarts a sound when it is played again.
 * The singleton is set in Start.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public AudioSource fireSound;
    public AudioSource targetNutralized;
    public AudioSource Blast;
    public AudioSource transformingSound;



    private static SoundManager _instance;

    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }
    private void Start()
    {
        _instance = this;
    }

    public void PlayEffect(AudioSource effect)
    {
        // Stopping first restarts a sound that is already playing instead of ignoring the call.
        if (effect.isPlaying)
        {
            effect.Stop();
        }
        effect.Play();
    }

    public void StopEffect(ref AudioSource effec)
    {
        if (effec.isPlaying)
        {
            effec.Stop();
        }
    }
}
