/*
 * Exposes three integer ids through IQuestIdentifier as read-only properties backed by private
 * fields.
 */
using UnityEngine;

namespace QuestSystem
{
    public class QuestIdenifier : IQuestIdentifier
    {
        int sourceID;

        int questID;

        int chainQuestID;

        public int SourceID
        {
            get { return sourceID; }
        }

        public int QuestID
        {
            get { return questID; }
        }

        public int ChainQuestID
        {
            get { return chainQuestID; }
        }
    }
}
