using UnityEngine;

namespace FENRARA
{
    /// <summary>
    /// The robot's body and state flags, read by the animator behaviours and the input handler.
    /// </summary>
    public class StatesManager : MonoBehaviour
    {
        public Rigidbody rigid;
        public DeerStates states;

        void Awake()
        {
            rigid = GetComponent<Rigidbody>();
        }

        /// <summary>
        /// Moves the body along dir, given in local space, scaled by amount.
        /// </summary>
        public void AddOverrideForces(Vector3 dir, float amount)
        {
            rigid.velocity = transform.TransformDirection(dir) * amount;
        }
    }
}
