/*
 * Runs a quest's objectives in list order. Start activates the first one, and while startQuest is
 * set and the quest is not completed, Update polls the current objective each frame and advances
 * when it reports complete. Finishing the last objective marks the quest completed, writes a
 * success text, decrements the level's objective count and asks the level manager to recheck.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuestSystem
{
    public class Quest : MonoBehaviour
    {
        [SerializeField]
        public QuestInformation questInfo;

        public List<QuestObjective> objectives;

        public bool startQuest;

        [HideInInspector]
        public int currentObjective;

        public QuestInformation QuestInfo
        {
            get { return questInfo; }
        }

        // Use this for initialization
        void Start()
        {
            currentObjective = 0;
            // Requires at least one objective, since index 0 is read directly.
            objectives[currentObjective].gameObject.SetActive(true);
        }

        // Update is called once per frame
        void Update()
        {
            if (questInfo.QuestCompleted)
                return;

            if (startQuest)
            {
                objectives[currentObjective].CheckProgress();

                if (objectives[currentObjective].IsComplete)
                {
                    UpdateObjective();
                }
            }
        }

        public void UpdateObjective()
        {
            // With three objectives, index 2 is the last one; reaching it here completes the quest
            // instead of incrementing the index.
            if (currentObjective >= objectives.Count - 1)
            {
                questInfo.QuestCompleted = true;
                LevelManager.Instance.Game_Elements.objectivesText.text = "Succssess";
                LevelManager.Instance.Objectives -= 1;
                LevelManager.Instance.OnLevelCheck();
                Debug.Log("QuestCompleted");
                return;
            }

            currentObjective++;
            // The new objective's description is written before its object is activated;
            // objectives that set the text in CheckProgress overwrite it on their first poll.
            LevelManager.Instance.Game_Elements.objectivesText.text = objectives[currentObjective].Description;
            objectives[currentObjective].gameObject.SetActive(true);
        }

        void NextObjective()
        {
            LevelManager.Instance.ShowInstruction(objectives[currentObjective].DescriptionEnd);
        }

        bool CheckOverAllProgess()
        {
            // Bonus objectives are skipped, so the result is true when every non-bonus objective
            // is complete, including for an empty list.
            for (int i = 0; i < objectives.Count; i++)
            {
                if (!objectives[i].IsComplete && !objectives[i].IsBonus)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
