/*
 * Animator state behaviour that zeroes the StatesManager rigidbody's velocity on entering its
 * state and sets its override flag. For the first `time` seconds of the state it then asks
 * StatesManager to add force along a fixed direction each frame, and leaving the state clears the
 * flag.
 */
using UnityEngine;

namespace FENRARA
{
    public class OverrideForces : StateMachineBehaviour
    {
        StatesManager states;
        public Vector3 directionToAdd;
        public bool worldDirection;
        Vector3 dir;

        float timer;
        public float time = 1;
        public float forceAmount = 2;

        override public void OnStateEnter(Animator animator,
            AnimatorStateInfo stateInfo, int layerIndex)
        {
            states = animator.GetComponent<StatesManager>();
            states.rigid.velocity = Vector3.zero;
            states.states.onOverride = true;
            timer = 0;

            dir = directionToAdd;

            if (worldDirection)
            {
                // With worldDirection set, the configured vector is converted into the character's
                // local space once, at entry, and that stored value is used for the whole state.
                dir = states.transform.InverseTransformDirection(dir);
            }
        }

        override public void OnStateUpdate(Animator animator,
            AnimatorStateInfo stateInfo, int layerIndex)
        {
            timer += Time.deltaTime;
            // With time 1 at 60 fps this gives about 60 force calls; after that the state keeps
            // running without adding force until it exits.
            if (timer > time)
                return;

            states.AddOverrideForces(dir, forceAmount);
        }

        override public void OnStateExit(Animator animator,
            AnimatorStateInfo stateInfo, int layerIndex)
        {

            states.states.onOverride = false;
        }
    }
}
