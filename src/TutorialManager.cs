/*
 * Runs tutorial steps in order. Steps register in Awake, Start picks order 0 and shows its
 * explanation, and Update polls the current step each frame. Completing a step moves to order + 1
 * until that passes the last registered index. Then it shows a final message, disables itself
 * after two seconds and, the first time only, decrements the level objectives and triggers a level
 * check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public Text expText;
    public GameObject loading;
    public Transform indicator;
    public int Current;

    private static TutorialManager _instance;
    private Tutorial currentTutorial;

    public List<Tutorial> tutorials = new List<Tutorial>();

    public static TutorialManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TutorialManager>();
            }

            if (_instance == null)
            {
                Debug.LogError("No Tutorial Manager Instance In The Scene");
            }

            return _instance;
        }
    }

    void Start()
    {
        // Requires a step with order 0; otherwise currentTutorial is null and reading its
        // explanation throws.
        currentTutorial = GetTutorialByOrder(0);
        expText.text = currentTutorial.explanation;
        Current = 1;
    }

    void Update()
    {
        if (currentTutorial)
        {
            currentTutorial.CheckIfHappening();
        }
    }

    public void CompleteTutorial()
    {
        SetNextTutorial(currentTutorial.order + 1);
    }

    public void SetNextTutorial(int currentOrder)
    {
        // With four registered steps, completing order 3 asks for 4, which is past index 3 and
        // ends the tutorials; orders must run from 0 to count − 1 for every step to be reached.
        if (currentOrder > tutorials.Count - 1)
        {
            CompleteAllTutorials();
            return;
        }

        currentTutorial = GetTutorialByOrder(currentOrder);
        // A gap in the orders leaves currentTutorial null, so Update stops polling and no later
        // step is checked.
        if (currentTutorial == null)
        {
            return;
        }
        expText.text = currentTutorial.explanation;
    }

    public void CompleteAllTutorials()
    {
        expText.text = "Destroy The Enemy Robot";
        StartCoroutine(CompleteT());
        UpdateLevel();
        // The gameover flag makes the objective count drop only once, even if completion runs
        // again during the two-second delay.
        if (!GameManager.Instance.gameover)
        {
            GameManager.Instance.gameover = true;
            LevelManager.Instance.Objectives -= 1;
            LevelManager.Instance.OnLevelCheck();
        }
    }

    IEnumerator CompleteT()
    {
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);

    }

    public Tutorial GetTutorialByOrder(int order)
    {
        for (int i = 0; i < tutorials.Count; i++)
        {
            if (tutorials[i].order == order)
            {
                return tutorials[i];
            }
        }
        return null;
    }

    void UpdateLevel()
    {
    }
}
