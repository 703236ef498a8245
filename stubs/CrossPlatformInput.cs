// Stand-in for the Standard Assets' CrossPlatformInputManager, not its code: on a desktop the
// package answers from UnityEngine.Input, and so does this.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }

        public static bool GetButtonDown(string name)
        {
            return Input.GetButtonDown(name);
        }
    }
}
