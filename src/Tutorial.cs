/*
 * Base tutorial step. It registers itself with the manager in Awake, and each check shows the
 * shared indicator at indicatorPosition or hides it; subclasses call this after their own
 * completion test.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;
public class Tutorial : MonoBehaviour
{

    public int order;
    public string explanation;
    public Transform indicatorPosition;
    public bool hasIndicator;

    void Awake()
    {
        // List position follows Awake order, but the manager finds steps by their order value, not
        // by position.
        TutorialManager.Instance.tutorials.Add(this);
    }

    public virtual void CheckIfHappening()
    {
        if (hasIndicator)
        {
            TutorialManager.Instance.indicator.gameObject.SetActive(true);
            TutorialManager.Instance.indicator.transform.position = indicatorPosition.position;
        }
        else
        {
            TutorialManager.Instance.indicator.gameObject.SetActive(false);
        }
    }
}
