// Stand-in for Unity's camera, time, input, logging, audio, particles and UI, not Unity's code.
// Nothing is drawn or heard: each keeps the state the scripts read. Input is fed by the host
// (SetAxis, PressKey, PressButton); a pressed key or button lasts one frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// These are plain writable fields that the host loop sets; in Unity both are read-only
        /// properties that the engine advances each frame.
        /// </summary>
        public static float deltaTime;
        public static float time;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, whereas in Unity Screen.width and Screen.height report the
        /// current window or render size.
        /// </summary>
        public const int width = 1280;
        public const int height = 720;
    }

    public enum KeyCode
    {
        None,
        /// <summary>
        /// Only two keys exist, and T's underlying number differs from Unity's KeyCode.T, so
        /// casting a key code to int gives different values.
        /// </summary>
        T
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            // An axis the host never set reads as 0 here; Unity throws an ArgumentException for an
            // axis not set up in the Input Manager, and it smooths keyboard axes instead of
            // returning the held value at once.
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttons.Contains(buttonName);
        }

        /// <summary>Host side: holds the axis at the value until changed.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>Host side: presses the key for the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        /// <summary>Host side: presses the button for the next frame.</summary>
        public static void PressButton(string buttonName)
        {
            buttons.Add(buttonName);
        }

        internal static void EndFrame()
        {
            keys.Clear();
            buttons.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            axes.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale)
        {
        }
    }

    /// <summary>A plain perspective camera over the fixed Screen size.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        float TanHalf
        {
            get { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformDirection(position - transform.position);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(0.5f + 0.5f * p.x / (p.z * TanHalf * aspect), 0.5f + 0.5f * p.y / (p.z * TanHalf), p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width - 0.5f) * 2 * TanHalf * aspect, (position.y / Screen.height - 0.5f) * 2 * TanHalf, 1);
            return new Ray(transform.position, transform.TransformDirection(local));
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Does nothing here; Unity creates a temporary GameObject with an AudioSource at the
        /// position and removes it once the clip ends.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public class ParticleSystem : Component
    {
        MinMaxCurve speed = 5;
        float lifetimeMultiplier = 1;

        public bool isPlaying { get; private set; }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve { constant = constant };
            }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve startSpeed
            {
                get { return system.speed; }
                set { system.speed = value; }
            }

            public float startLifetimeMultiplier
            {
                get { return system.lifetimeMultiplier; }
                set { system.lifetimeMultiplier = value; }
            }
        }
    }

    public class LineRenderer : Component
    {
    }

    public class Mesh : Object
    {
    }

    public class Font : Object
    {
    }

    public class CanvasGroup : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// A plain field, so nothing clamps it to maxValue here; Unity's Slider.value is a property
        /// that clamps to the range between minValue and maxValue.
        /// </summary>
        public float value;
        public float maxValue = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public Font font;
    }

    public class Button : MonoBehaviour
    {
    }
}
