/*
 * Tutorial step that completes after movementTime seconds of input on either axis; the timer
 * accumulates across frames and is never reset.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;
public class MovementTutorial : Tutorial
{
    public string Axis_X;
    public string Axis_Y;
    public float movementTime;

    private float timer;

    public override void CheckIfHappening()
    {
        // Only positive axis values count, so input that is zero or negative on both axes adds no
        // time.
        if (CrossPlatformInputManager.GetAxis(Axis_X) > 0 || CrossPlatformInputManager.GetAxis(Axis_Y) > 0)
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
