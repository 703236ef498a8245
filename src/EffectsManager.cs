/*
 * Plays shared particle effects at a world point. The singleton is set in Start, so it cannot be
 * used before that.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class EffectsManager : MonoBehaviour
{
    public ParticleSystem stickEffect;
    public ParticleSystem spinEffect;
    public ParticleSystem failEffect;
    public ParticleSystem coinsEffect;
    public ParticleSystem blast;
    private static EffectsManager _instance;

    public static EffectsManager Instance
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

    /// <summary>
    /// If the passed system is not active in the scene, such as a prefab, a copy is instantiated
    /// and written back through ref, so later calls reuse that copy.
    /// </summary>
    public void PlayEffect(ref ParticleSystem effect, Vector3 playPoint)
    {
        if (!effect.gameObject.activeInHierarchy)
        {
            effect = CreateEffect(effect);
        }

        effect.transform.position = playPoint;

        // Stopping first makes Play restart an effect that is already running.
        if (effect.isPlaying)
        {
            effect.Stop();
        }
        effect.Play();
    }

    public void StopEffect(ref ParticleSystem effec)
    {
        if (effec.isPlaying)
        {
            effec.Stop();
        }
    }
    ParticleSystem CreateEffect(ParticleSystem effect)
    {
        return Instantiate(effect);
    }
}
