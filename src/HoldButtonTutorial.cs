/*
 * Tutorial step that completes once UpDown(true) has been held for movementTime seconds in total;
 * the timer is not reset on release, so separate holds add up.
 */
using UnityEngine;

public class HoldButtonTutorial : Tutorial
{
    public string ButtonName;
    public float movementTime;

    private float timer;

    public bool isTrue;

    public void UpDown(bool b)
    {
        isTrue = b;
    }

    public override void CheckIfHappening()
    {
        Debug.Log(isTrue);
        if (isTrue)
        {
            timer += Time.deltaTime;
            if (timer >= movementTime)
            {
                TutorialManager.Instance.CompleteTutorial();
            }
        }

        base.CheckIfHappening();
    }
}
