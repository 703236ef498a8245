using UnityEngine;

/// <summary>
/// Base of the enemies (Patrol, Tower) that Character finds and aims at.
/// </summary>
public class AIRobotCharacter : MonoBehaviour
{
    public ParticleSystem deathEffectt;
    public AudioClip deathSound;
    public bool isObjective;
}
