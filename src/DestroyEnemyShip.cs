/*
 * Counts enemy deaths reported by Patrol while enabled, and completes the current tutorial step
 * once the count reaches EnemyToDestroy.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
public class DestroyEnemyShip : Tutorial
{
    public int EnemyToDestroy;
    private int currentEnemies;

    void OnEnable()
    {
        Patrol.OnEnemyDeath += OnEnemyKilled;
    }

    void OnDisable()
    {
        Patrol.OnEnemyDeath -= OnEnemyKilled;
    }

    public override void CheckIfHappening()
    {
        // An EnemyToDestroy of zero or less completes the step on the first check.
        if (currentEnemies >= EnemyToDestroy)
        {
            TutorialManager.Instance.CompleteTutorial();
        }
    }

    void OnEnemyKilled()
    {
        currentEnemies++;
    }
}
