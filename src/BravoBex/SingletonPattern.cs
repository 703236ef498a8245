/*
 * Generic lazy singleton: the first read of Instance searches the scene for a GComponent, and if
 * none exists it creates an empty GameObject and adds one.
 */
using UnityEngine;

namespace BravoBex
{
    public class SingletonPattern<GComponent> : MonoBehaviour where GComponent : Component
    {
        /// <summary>
        /// One field exists per closed generic type, so each GComponent gets its own instance.
        /// </summary>
        protected static GComponent _instance;

        public static GComponent Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed component as null, so a
                // destroyed instance is looked up again.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GComponent>();
                    if (_instance == null)
                    {
                        GameObject holder = new GameObject();
                        _instance = holder.AddComponent<GComponent>();
                    }
                }
                return _instance;
            }
        }

        protected void Awake()
        {
        }
    }
}
