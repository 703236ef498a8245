/*
 * Objective that counts as complete while the player's current controller is within 5 metres of
 * targetLocation, and writes the live distance to the objectives text on every check.
 */
using UnityEngine;

namespace QuestSystem
{
    public class LocationObjectives : QuestObjective
    {
        [SerializeField]
        Transform targetLocation;

        Character player;

        void Awake()
        {
            // The Character is found once, but its currentController is read on each check, so
            // whichever controller is current at that time is measured.
            player = FindObjectOfType<Character>();
        }

        public override void UpdateProgress()
        {
        }

        public override void CheckProgress()
        {
            if (Compare(targetLocation.position, player.currentController.transform.position))
            {
                isComplete = true;
            }
            else
            {
                isComplete = false;
            }

            base.CheckProgress();
        }

        public bool Compare(Vector3 loc, Vector3 playerPos)
        {
            float dist = Vector3.Distance(loc, playerPos);
            LevelManager.Instance.Game_Elements.objectivesText.text = "Get to Location\n  Distance \n" + dist + " M";
            // A distance of 4.2 returns true, 5.01 returns false, and exactly 5 counts as arrival.
            if (dist <= 5f)
            {
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
