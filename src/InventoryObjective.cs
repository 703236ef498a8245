using UnityEngine;

/// <summary>
/// Completes once amount pick-ups of itemID were made while it is active.
/// </summary>
public class InventoryObjective : QuestObjective, QuestSystem.IQuestObjective
{
    public int itemID;

    public int amount;

    int pickedAmount;

    void OnEnable()
    {
        PickUp.OnPicked += OnItemPicked;
    }

    void OnDisable()
    {
        PickUp.OnPicked -= OnItemPicked;
    }

    void OnItemPicked(int id)
    {
        if (id == itemID)
        {
            pickedAmount++;
        }
    }

    public override void UpdateProgress()
    {
    }

    public override void CheckProgress()
    {
        isComplete = pickedAmount >= amount;
        base.CheckProgress();
    }
}
