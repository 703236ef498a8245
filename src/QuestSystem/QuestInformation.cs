/*
 * Serializable quest description edited in the inspector. Name, summary, hint and dialogue are
 * read-only strings that default to empty. QuestCompleted is the one writable flag, which Quest
 * checks each frame and sets when its last objective finishes.
 */
using UnityEngine;

namespace QuestSystem
{
    [System.Serializable]
    public class QuestInformation : IQuestInformation
    {
        [SerializeField]
        bool questCompleted;

        [SerializeField]
        string name = string.Empty;

        [SerializeField]
        string summary = string.Empty;

        [SerializeField]
        string hint = string.Empty;

        [SerializeField]
        string dialogue = string.Empty;

        public string Name
        {
            get { return name; }
        }

        public string Summary
        {
            get { return summary; }
        }

        public string Hint
        {
            get { return hint; }
        }

        public string Dialogue
        {
            get { return dialogue; }
        }

        /// <summary>
        /// Once this is true, Quest.Update returns early and polls no more objectives.
        /// </summary>
        public bool QuestCompleted
        {
            get { return questCompleted; }
            set
            {
                questCompleted = value;
            }
        }
    }
}
