/*
 * A destructible objective: Die plays the death effect and sound, removes the model, then lowers
 * the objective count and asks LevelManager to check the level.
 */
using UnityEngine;

public class Tower : AIRobotCharacter,IKillable {
    public GameObject toweModel;
    public void Die ()
    {
        if (deathEffectt.isPlaying)
        {
            deathEffectt.Stop();
        }
        deathEffectt.Play();

        AudioSource.PlayClipAtPoint(deathSound, transform.position);

        Destroy(toweModel);

        LevelManager.Instance.Objectives--;
        LevelManager.Instance.OnLevelCheck();
    }

    public void Revive()
    {

    }
}
