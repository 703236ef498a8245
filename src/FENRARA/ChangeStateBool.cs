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
        /// resetOnExit flips the stored value without touching the animator. Starting true: the
        /// first enter writes true, the exit flips it, and the next enter writes false.
        /// </summary>
        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (resetOnExit)
            {
                state = !state;
            }
        }
    }
}
