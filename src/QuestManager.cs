/*
 * At start, activates the quest whose index is the current level minus one, so level 1 uses
 * quest[0].
 */
using UnityEngine;

public class QuestManager : MonoBehaviour
{
    public QuestSystem.Quest[] quest;
    // Use this for initialization

    void Start()
    {
        quest[GameManager.Instance.CurrentLevel - 1].gameObject.SetActive(true);
    }
}
