/*
 * Tutorial step that completes once every listed button has been pressed, or matched by the static
 * currentInput, with at most one key removed per frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
public class KeyTutorial : Tutorial
{
    public List<string> keys = new List<string>();
    public static string currentInput;

    public override void CheckIfHappening()
    {
        for (int i = 0; i < keys.Count; i++)
        {
            if (CrossPlatformInputManager.GetButtonDown(keys[i]) || currentInput == keys[i])
            {
                // Breaking right after the removal keeps the loop from skipping the key that
                // shifts into index i; an empty list completes at the first check.
                keys.RemoveAt(i);

                break;
            }
        }

        if (keys.Count == 0)
        {
            TutorialManager.Instance.CompleteTutorial();
        }

        base.CheckIfHappening();
    }
}
