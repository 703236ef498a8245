/*
 * Declares two progress calls, three read-only texts and two read-only flags, one for completion
 * and one for bonus.
 */
namespace QuestSystem
{
    public interface IQuestObjective
    {
        void UpdateProgress();
        void CheckProgress();
        string Name { get; }
        string Description { get; }
        string DescriptionEnd { get; }
        bool IsComplete { get; }
        bool IsBonus { get; }
    }
}
