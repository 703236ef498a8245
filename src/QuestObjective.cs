/*
 * Base objective holding the inspector-set name, descriptions and complete and bonus flags.
 * Subclasses set isComplete, and CheckProgress, which the owning quest polls, deactivates the
 * objective's game object once it is complete. That deactivation also runs any OnDisable in a
 * subclass that unhooks its events.
 */
using UnityEngine;

public class QuestObjective : MonoBehaviour, QuestSystem.IQuestObjective
{
    [SerializeField]
    protected string name;

    [SerializeField]
    protected string description;

    [SerializeField]
    protected string descriptionEnd;

    [SerializeField]
    protected bool isComplete;

    [SerializeField]
    protected bool isBonus;

    private QuestSystem.Quest quest;

    void Start()
    {
        quest = GetComponentInParent<QuestSystem.Quest>();
    }

    public virtual void UpdateProgress()
    {
    }

    public virtual void CheckProgress()
    {
        if (isComplete)
        {
            // Quest reads IsComplete right after this call, so deactivating here does not stop it
            // from advancing.
            this.gameObject.SetActive(false);
        }
    }

    public string Name
    {
        get { return name; }
    }

    public string Description
    {
        get { return description; }
    }

    public string DescriptionEnd
    {
        get { return descriptionEnd; }
    }

    public bool IsComplete
    {
        get { return isComplete; }
    }

    public bool IsBonus
    {
        get { return isBonus; }
    }
}
