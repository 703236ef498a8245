using UnityEngine;

namespace FENRARA
{
    public class ChangeStateBool : StateMachineBehaviour
    {
        public string stateName;
        public bool state;
        public bool onEnter;
        public bool onExit;
        public bool resetOnExit;

        /// <summary>
        /// Writes the stored value on every enter. The onEnter and onExit flags do not affect this.
        /// </summary>
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetBool(stateName, state);
        }

        /// <summary>
        /// resetOnExit writes the opposite of the stored value, so every enter writes it again.
        /// </summary>
        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (resetOnExit)
            {
                animator.SetBool(stateName, !state);
            }
        }
    }
}
