/*
 * Tracks whether the truck attach trigger last reported the wanted state, and shows this
 * objective's description each time the quest polls it.
 */
using UnityEngine;

public class AttatchTruckObjective : QuestObjective
{
    public bool toState;

    void OnEnable()
    {
        AttatchTruckTrigger.OnAttatchTrigger += OnAttatchTrigger;
    }

    void OnDisable()
    {
        AttatchTruckTrigger.OnAttatchTrigger -= OnAttatchTrigger;
    }

    void OnAttatchTrigger(bool state)
    {
        // Each event overwrites the flag, so a later event with the other state clears completion
        // again.
        if (state == toState)
        {
            isComplete = true;
        }
        else
        {
            isComplete = false;
        }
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
