using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[System.Serializable]
public class CamStates
{
    public string stateId;
    public Vector3 camPosition;
}

/// <summary>
/// Camera rig: follows its target and turns with "Mouse X" unless holdCamera is set. Its child 0
/// holds the camera, which each state places.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager singelton;

    public Transform target;
    public bool holdCamera;
    public float turnSpeed = 100;

    public List<CamStates> camStates;
    public string activeStateID;

    void Awake()
    {
        singelton = this;
    }

    void LateUpdate()
    {
        if (target != null)
        {
            transform.position = target.position;
        }

        if (!holdCamera)
        {
            transform.Rotate(new Vector3(0, CrossPlatformInputManager.GetAxis("Mouse X") * turnSpeed * Time.deltaTime, 0));
        }
    }

    /// <summary>
    /// An unknown id leaves the current state. The two flags carry no meaning here.
    /// </summary>
    public void ChangeState(string id, bool a = false, bool b = false)
    {
        for (int i = 0; i < camStates.Count; i++)
        {
            if (id == camStates[i].stateId)
            {
                activeStateID = id;
                transform.GetChild(0).localPosition = camStates[i].camPosition;
                return;
            }
        }
    }
}
