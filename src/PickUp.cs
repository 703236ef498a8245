using UnityEngine;

/// <summary>
/// An item the player picks up by entering its trigger; it tells its id and hides.
/// </summary>
public class PickUp : MonoBehaviour
{
    public delegate void Picked(int id);
    public static event Picked OnPicked;

    public int id;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (OnPicked != null)
            {
                OnPicked(id);
            }
            gameObject.SetActive(false);
        }
    }
}
