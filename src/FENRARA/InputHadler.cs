using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace FENRARA
{
    /// <summary>
    /// Feeds input into the StatesManager beside it: "Fire2" toggles aiming, as TPSController.Aim
    /// does.
    /// </summary>
    public class InputHadler : MonoBehaviour
    {
        public static InputHadler Instance;

        public StatesManager states;

        void Awake()
        {
            Instance = this;
            states = GetComponent<StatesManager>();
        }

        void Update()
        {
            if (CrossPlatformInputManager.GetButtonDown("Fire2"))
            {
                states.states.isAiming = !states.states.isAiming;
            }
        }
    }
}
