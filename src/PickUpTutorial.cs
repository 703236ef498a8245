/*
 * Tutorial step that completes on the first check after PickUp reports an item whose id equals
 * ammoId; enabling it shows or hides the shared indicator according to hasIndicator.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
public class PickUpTutorial : Tutorial
{
    public int ammoId;

    bool picked;

    void OnEnable()
    {
        TutorialManager.Instance.indicator.gameObject.SetActive(hasIndicator);
        PickUp.OnPicked += OnAmmoPicked;
    }

    void OnDisable()
    {
        PickUp.OnPicked -= OnAmmoPicked;
    }

    public override void CheckIfHappening()
    {
        // This override skips the base check, so the indicator is only shown or hidden at enable
        // time and is not moved to indicatorPosition.
        if (picked)
        {
            TutorialManager.Instance.CompleteTutorial();
        }
    }
    
    void OnAmmoPicked(int id)
    {
        if (id == ammoId)
        {
            picked = true;
            Debug.Log("Ammo Picked");
        }
    }
}
