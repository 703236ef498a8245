/*
 * Drives the deer form through a small state machine. Update checks the ground, switches to the
 * air state when it is lost and feeds the animator, while FixedUpdate reads the axes, sets
 * camera-relative velocity and rotation, or applies extra fall in the air until landing. It also
 * slowly restores the shared Character health, and death comes from Die directly or from Die_Now
 * being set.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class DeerControllers : MonoBehaviour, IKillable
{
    public float moveSpeed;
    public float rotateSpeed;

    public Transform camHolder;
    public DeerStates states;
    public bool smoothMove;
    [SpaceAttribute]
    public DeerState curState;

    Animator anim;
    Rigidbody rigid;

    Vector3 move;
    float vertical;
    float horizontal;
    float moveAmount;
    float delta;
    float airTime;
    bool isDead = false;

    public AudioSource attackAudio;
    /// <summary>
    /// Setting this from outside makes the next physics step call Die, which clears it.
    /// </summary>
    public bool Die_Now = false;

    void Start()
    {
        rigid = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
    }


    void Update()
    {
        if (isDead)
            return;

        delta = Time.deltaTime;
        // The vualting state has no handling.
        switch (curState)
        {
            case DeerState.normal:
                states.onGround = OnGround();
                HandleGround();
                HandleAnimationNormal();
                break;
            case DeerState.onAir:
                break;
            case DeerState.vualting:
                break;
        }
    }

    void FixedUpdate()
    {
        if (isDead|| Die_Now)
        {
            Die();
            return;
        }

        delta = Time.deltaTime;
        switch (curState)
        {
            case DeerState.normal:
                // Movement and input stop while LevelManager reports the player dead.
                if (!LevelManager.Instance.IsPlayerDie)
                {
                    states.onGround = OnGround();
                    InputHandle();
                    
                    DeerMovement();
                    DeerRotation();
                }
                break;
            case DeerState.onAir:
                states.onGround = OnGround();
                HandleAirtime();
                break;
            case DeerState.vualting:
                break;
        }
        if(Character.Instance.myHealth.CurrentHealth < 100)
        {
            // In FixedUpdate deltaTime is the fixed step, so health rises about 1 per second (0.02
            // per step at 50 Hz) until it reaches 100.
            Character.Instance.myHealth.CurrentHealth += delta;
        }
    }

    bool OnGround()
    {
        // The ray starts 2.5 units above the feet and runs 3.3 units, so ground up to 0.8 below
        // the feet counts; on a hit the deer snaps onto the hit point.
        Vector3 origin = transform.position; origin.y += 2.5f;
        Vector3 dir = -Vector3.up;
        float disatance = 3.3f;
        Debug.DrawRay(origin, dir * disatance, Color.red);
        Ray ray = new Ray(origin, dir);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, disatance))
        {
            transform.position = hit.point;

            return true;
        }

        return false;
    }

    void InputHandle()
    {
        vertical = CrossPlatformInputManager.GetAxis("Vertical");
        horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
    }

    void HandleGround()
    {

        if (!states.onGround)
        {
            // Only the normal state in Update makes this switch; FixedUpdate handles the air
            // state.
            curState = DeerState.onAir;
        }
    }

    void HandleAirtime()
    {
        airTime += Time.deltaTime;
        Vector3 v = rigid.velocity;
        // Adds 0.5 units per second of downward speed on every fixed step while airborne.
        v.y += -0.5f;
        rigid.velocity = v;


        if (states.onGround)
        {
            // On landing the state, movement amount, velocity and airTime are all reset.
            curState = DeerState.normal;

            moveAmount = 0;
            rigid.velocity = Vector3.zero;

            airTime = 0;
        }
    }

    void DeerMovement()
    {
        // Drag is chosen from the previous step's moveAmount, since it is recomputed just below.
        if (moveAmount > 0.05f || !states.onGround)
        {
            rigid.drag = 0;
        }
        else
        {
            rigid.drag = 4;
        }

        // Inputs of 0.6 and 0.7 sum to 1.3 and clamp to 1, so diagonal input gives full speed.
        moveAmount = Mathf.Clamp01(Mathf.Abs(vertical) + Mathf.Abs(horizontal));

        if (camHolder != null)
        {
            move = camHolder.transform.forward * vertical;
            move += camHolder.transform.right * horizontal;
            // y is zeroed so camera tilt does not push the deer up or down.
            move.y = 0;
        }
        else
        {
            // Without a camera holder the deer moves along its own forward, scaled by moveAmount.
            move = transform.forward;
        }

        move = move.normalized;

        // Velocity is overwritten each step, so vertical speed is zero in the normal state; the
        // ground snap keeps the deer on the surface.
        rigid.velocity = move * (moveSpeed * moveAmount);
        
    }

    void DeerRotation()
    {
        Vector3 targetDir = move;
        targetDir.y = 0;

        // With no movement the deer keeps its current facing, which also avoids LookRotation on a
        // zero vector.
        if (targetDir == Vector3.zero)
            targetDir = transform.forward;

        Quaternion lookDir = Quaternion.LookRotation(targetDir);

        transform.rotation = Quaternion.Slerp(transform.rotation, lookDir, rotateSpeed * delta);
    }

    #region
    void HandleAnimationNormal()
    {
        // The 0.3 damp time smooths the blend parameter over several frames.
        anim.SetFloat("vertical", moveAmount, 0.3f, delta);
        anim.SetFloat("horizontal", 0.0f, 0.3f, delta);
        anim.SetBool("onAir", !states.onGround);
    }

    #endregion
    public void Die()
    {
        Die_Now = false;
        isDead = true;
        LevelManager.Instance.IsPlayerDie = true;
        GameManager.Instance.GameStatus = "Loose";
        LevelManager.Instance.OnLevelCheck();
        anim.SetTrigger("IsDie");
        moveSpeed = 0;
    }

    public void Revive()
    {
        isDead = false;
        // Restores moveSpeed to 33, not to whatever value it held before Die set it to 0.
        moveSpeed = 33;
    }
    public void MouseDownAttack()
    {
        anim.SetBool("IsAttack", true);
        if(!attackAudio.isPlaying)
            attackAudio.Play();
    }
    public void MouseUpAttack()
    {
        anim.SetBool("IsAttack", false);
    }
}
/// <summary>
/// Flag set for the deer; only onGround is written in this file.
/// </summary>
[System.Serializable]
public class DeerStates
{
    public bool onGround;
    public bool isShooting;
    public bool isAiming;
    public bool isCrouching;
    public bool isRunning;
    public bool onOverride;
}
