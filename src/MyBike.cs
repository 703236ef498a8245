/*
 * Bike form driven directly from the Unity input axes. Update adds forward force, turns by an
 * amount that grows with speed and sets the lean angle, and FixedUpdate copies each wheel
 * collider's pose onto its visible wheel.
 */
using UnityEngine;

public class MyBike : MonoBehaviour, IKillable
{
    public float speed;
    public float steerAmount;
    public bool crash;
    public Transform frontWheelTrans;
    public Transform rearWHeelTrans;
    public WheelCollider frontWheel;
    public WheelCollider rearWHeel;

    float forward;
    float turn;

    Rigidbody bikeRigibody;


    private void Start()
    {
        bikeRigibody = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        forward = Input.GetAxis("Vertical");
        turn = Input.GetAxis("Horizontal");

        // Force is scaled by deltaTime and applied as VelocityChange, so acceleration does not
        // depend on frame rate or mass.
        bikeRigibody.AddForce(transform.forward * forward * speed * Time.deltaTime, ForceMode.VelocityChange);

        float rotateAmount = turn * steerAmount * Time.deltaTime;
        // Turning is multiplied by squared speed over speed, so a bike at rest does not turn and a
        // faster bike turns more; speed must not be zero.
        transform.Rotate(new Vector3(0, turn * steerAmount * Time.deltaTime, -rotateAmount)
            * bikeRigibody.velocity.sqrMagnitude / speed);

        // The lean is limited to 10 degrees either way.
        rotateAmount = Mathf.Clamp(rotateAmount, -10, 10);

        if (turn == 0)
        {
            // With no steering input the roll is set back to zero at once.
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x,
                transform.eulerAngles.y, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x,
                transform.eulerAngles.y, -rotateAmount);
        }
    }

    private void FixedUpdate()
    {
        Vector3 pos;
        Quaternion rotation;

        // wheel transforms
        frontWheel.GetWorldPose(out pos, out rotation);
        frontWheelTrans.transform.position = pos;
        frontWheelTrans.transform.rotation = rotation;

        rearWHeel.GetWorldPose(out pos, out rotation);
        rearWHeelTrans.transform.position = pos;
        rearWHeelTrans.transform.rotation = rotation;
    }

    public void Die()
    {
        enabled = false;
        GameManager.Instance.GameStatus = "Loose";
        LevelManager.Instance.OnLevelCheck();
    }

    public void Revive()
    {
        enabled = true;
    }
}
