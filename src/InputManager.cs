/*
 * Holds a currentInput string and exposes a lazily found scene instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputManager : MonoBehaviour
{
    public string currentInput;

    private static InputManager _instance;

    public static InputManager Instance
    {
        get
        {
            // The found instance is cached; if none exists, each access logs an error and returns
            // null.
            if (_instance == null)
            {
                _instance = FindObjectOfType<InputManager>();
            }

            if (_instance == null)
            {
                Debug.LogError("Go Robin Go");
            }

            return _instance;
        }
    }
}
