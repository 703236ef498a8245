/*
 * Flies the player's aircraft form. While the component is enabled it restores the shared
 * Character health in steps, holds the camera rig, turns the craft from the input axes in Update
 * and pushes it forward in every physics step. Die disables the component, which stops the healing
 * loop and releases the camera through OnDisable, and Revive enables it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class AirCraft : MonoBehaviour, IKillable {
    /// <summary>
    /// Per-frame gains: pitch is added to tilt per unit of vertical input, roll is added to the
    /// heading per unit of horizontal input, and yaw sets the bank angle.
    /// </summary>
    public float pitch;
    public float yaw;
    public float roll;

    bool power;

    public float speed = 2f;

    float horizontal;
    float vertical;

    Rigidbody m_Rigibody;
    IEnumerator restoring;

    /// <summary>
    /// Accumulated nose angle in degrees, kept between -60 and 60 and applied as the negative x
    /// rotation.
    /// </summary>
    float tilt;


    private void Start()
    {
        m_Rigibody = GetComponent<Rigidbody>();
    }
    private void OnEnable()
    {
        GetComponent<AudioSource>().Play();
        // The enumerator is kept so OnDisable can stop this same running instance.
        restoring = RestoreHealth();
        StartCoroutine(restoring);
        CameraManager.singelton.holdCamera = true;
        CameraManager.singelton.transform.GetChild(0).localEulerAngles = new Vector3(10, 0, 0);

    }
    private void OnDisable()
    {
        CameraManager.singelton.holdCamera = false;
        // Stops the running RestoreHealth loop, so a dead aircraft does not heal.
        StopCoroutine(restoring);
    }
    IEnumerator RestoreHealth()
    {
        // Runs until CurrentHealth reaches StartingHealth, adding 3 every half second (6 per
        // second); from 70 to 100 takes ten steps, and a value of 98 ends at 101 because the step
        // is fixed.
        while (Character.Instance.myHealth.CurrentHealth < Character.Instance.myHealth.StartingHealth)
        {
            yield return new WaitForSeconds(0.5f);
            Character.Instance.myHealth.CurrentHealth += 3f;
            Character.Instance.healthSlider.value = Character.Instance.myHealth.CurrentHealth;
        }
    }
    private void Update()
    {
        vertical = CrossPlatformInputManager.GetAxis("Vertical");
        horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        // Heading is the current y angle plus roll times the horizontal input, and the bank is the
        // opposite sign of yaw times the same input.
        Vector3 turn = new Vector3(0, transform.localEulerAngles.y + roll * horizontal, -yaw * horizontal);
        tilt += pitch * vertical;

        tilt = Mathf.Clamp(tilt, -60, 60);

        turn.x = -tilt;

        Quaternion targetRotation = Quaternion.Euler(turn);
        // Eases toward the target at 4 times deltaTime, about 7% of the remaining angle per frame
        // at 60 fps.
        transform.rotation = Quaternion.Lerp
            (transform.rotation, targetRotation, 4 * Time.deltaTime);

        // The camera follows the craft's rotation at half that rate, so it trails behind turns.
        CameraManager.singelton.transform.rotation = Quaternion.Lerp(
            CameraManager.singelton.transform.rotation, transform.rotation, 2 * Time.deltaTime);
    }



    private void FixedUpdate()
    {
        // VelocityChange ignores mass, so each fixed step adds speed to the velocity directly;
        // with speed 2 and 50 steps a second that is 100 units per second added each second.
        m_Rigibody.AddForce(transform.forward * speed, ForceMode.VelocityChange);
    }



    public void Die()
    {

        // Disabling runs OnDisable, which ends healing and the camera hold.
        enabled = false;
        GameManager.Instance.GameStatus = "Loose";
        LevelManager.Instance.OnLevelCheck();

    }

    public void Revive()
    {
        enabled = true;
    }
}
