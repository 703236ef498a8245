using UnityEngine;

/// <summary>
/// Both progress methods are empty, so isComplete keeps the value serialized in the inspector.
/// </summary>
public class InventoryObjective : QuestObjective, QuestSystem.IQuestObjective
{
    public int itemID;

    public int amount;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public override void UpdateProgress()
    {
    }

    public override void CheckProgress()
    {
    }
}
