using UnityEngine;

/// <summary>
/// The truck's attach area: tells true when the player enters it and false when the player leaves.
/// </summary>
public class AttatchTruckTrigger : MonoBehaviour
{
    public delegate void AttatchTrigger(bool state);
    public static event AttatchTrigger OnAttatchTrigger;

    void OnTriggerEnter(Collider other)
    {
        Tell(other, true);
    }

    void OnTriggerExit(Collider other)
    {
        Tell(other, false);
    }

    void Tell(Collider other, bool state)
    {
        if (other.tag == "Player" && OnAttatchTrigger != null)
        {
            OnAttatchTrigger(state);
        }
    }
}
