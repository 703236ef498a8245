/*
 * Objective completed by any Character transform event while enabled, whatever its id; each check
 * shows the description and lets the base deactivate the objective once complete.
 */
using UnityEngine;

public class TransformObjective : QuestObjective
{
    void OnEnable()
    {
        Character.OnTransformed += OnTransformed;
    }

    void OnDisable()
    {
        Character.OnTransformed -= OnTransformed;
    }

    void OnTransformed(string id)
    {
        isComplete = true;
    }

    public override void UpdateProgress()
    {
    }

    public override void CheckProgress()
    {
        LevelManager.Instance.Game_Elements.objectivesText.text = Description;
        base.CheckProgress();
    }
}
