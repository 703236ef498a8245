/*
 * Third-person controller. Each frame it raycasts for ground and reads the cross-platform axes and
 * the aim button, and only while grounded does it drive rigidbody velocity, rotation and animator
 * parameters relative to the camera. Speeds come from a named CharStates profile. Aiming toggles
 * the Character's flag and the fire button, and switches both camera and controller to "Aiming" or
 * "Normal". As an IKillable it plays the death animation and reports a loss, and Revive restores
 * health.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[System.Serializable]
public class CharStates
{
    public string stateId;
    public float moveSpeed;
    public float turnSpeed;
    public float jumpPower;
}

public class TPSController : MonoBehaviour,IKillable
{
    public enum State
    {
        idle, moving,
    }

    [HideInInspector]
    public float moveSpeed;

    [HideInInspector]
    public float turnSpeed;

    public float groundOffset;
    public float groundCheckDistance = 1;

    public List<CharStates> charStates;
    public string activeStateID;

    private float horizontal;
    private float vertical;
    private bool aiming;

    private Vector3 moveVector;
    private Rigidbody playerRigidbody;
    private Character playerHolder;
    private Animator anim;
    private Camera cam;
    private Transform camHolder;
    private CharStates currentState;

    private bool grounded;

    public State playerState;

    /// <summary>
    /// The static reference holds whichever controller ran Awake last.
    /// </summary>
    private static TPSController tps;

    public static TPSController TPS
    {
        get
        {
            return tps;
        }
    }

    void Awake()
    {
        tps = this;

        anim = GetComponent<Animator>();
        playerHolder = GetComponentInParent<Character>();
        playerRigidbody = GetComponent<Rigidbody>();
        // Camera.main is cached once, so movement directions follow the camera that was tagged
        // main at wake time.
        cam = Camera.main;
        camHolder = cam.transform.root;
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
        DefualtState();
    }

    void DefualtState()
    {
        // An empty list gets a default "Normal" profile with speed 9, turn 10 and jump 5;
        // otherwise the first entry becomes the starting profile, whatever its id.
        if (charStates.Count == 0)
        {
            CharStates st = new CharStates();
            st.stateId = "Normal";
            st.moveSpeed = 9;
            st.turnSpeed = 10;
            st.jumpPower = 5;

            charStates.Add(st);
            currentState = st;
            activeStateID = st.stateId;
        }
        else
        {
            currentState = charStates[0];
            activeStateID = currentState.stateId;
        }
    }

    CharStates GetSate(string id)
    {
        // A fresh CharStates has a null stateId, so an unknown id returns an entry that
        // ChangeState rejects, leaving the current profile unchanged; with duplicate ids the first
        // match wins.
        CharStates st = new CharStates();

        for (int i = 0; i < charStates.Count; i++)
        {
            if (id == charStates[i].stateId)
            {
                st = charStates[i];
                break;
            }
        }

        return st;
    }

    public void ChangeState(string id)
    {
        CharStates st = GetSate(id);
        if (!string.IsNullOrEmpty(st.stateId))
        {
            currentState = st;
            activeStateID = currentState.stateId;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Ground is found before input and movement, so the grounded flag used below belongs to
        // this frame.
        FindGround();
        InputHandle();

        // Airborne frames skip movement, so horizontal velocity keeps its last value apart from
        // gravity and the extra downward push.
        if (grounded)
        {
            HandleMovement();
        }
    }

    void InputHandle()
    {
        horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        vertical = CrossPlatformInputManager.GetAxis("Vertical");

        if (CrossPlatformInputManager.GetButtonDown("Fire2"))
        {
            Aim();
        }

        // Any nonzero axis counts as moving, and HandleRotation turns the character only in that
        // state.
        playerState = horizontal != 0 || vertical != 0 ? State.moving : State.idle;
    }

    public void Aim()
    {
        // Each Fire2 press flips aiming; the local copy, the fire button and the state switch all
        // follow the Character's flag.
        playerHolder.aiming = !playerHolder.aiming;
        LevelManager.Instance.Game_Elements.fireButton.gameObject.SetActive(playerHolder.aiming);

        aiming = playerHolder.aiming;
        HandleAiming();
    }

    void HandleMovement()
    {
        moveSpeed = currentState.moveSpeed;
        turnSpeed = currentState.turnSpeed;

        // Forward is flattened by zeroing y without renormalizing. With the camera pitched 60
        // degrees down it has length 0.5, so pure vertical input still reaches moveSpeed after
        // normalizing, but diagonal input leans toward the right vector.
        Vector3 camLocal = cam.transform.TransformDirection(Vector3.forward);
        camLocal.y = 0;

        Vector3 camRightLocal = cam.transform.right;

        Vector3 vel = horizontal * camRightLocal + vertical * camLocal;

        moveVector = vel;
        // Normalizing makes any nonzero deflection move at full moveSpeed, while zero input gives
        // zero horizontal velocity and halts the character on the ground.
        vel = vel.normalized * moveSpeed;

        // The horizontal velocity is set every grounded frame, so walking speed is moveSpeed at any
        // frame rate.
        playerRigidbody.velocity = new Vector3(vel.x, playerRigidbody.velocity.y, vel.z);

        // Outside aiming this is 1 for any input and 0 for none.
        float anim_f = moveVector.normalized.magnitude;
        float anim_t = 0;

        if (aiming)
        {
            // While aiming, the move direction in the character's local space drives both blend
            // values, so strafing right gives a turn near 1 and a forward near 0.
            Vector3 framESpace = transform.InverseTransformDirection(moveVector);
            framESpace.Normalize();
            Debug.DrawRay(Vector3.zero, framESpace, Color.red);
            anim_f = framESpace.z;
            anim_t = framESpace.x;

            AimingRotation(camLocal);
        }
        else
        {
            HandleRotation();
        }

        anim.SetBool("aiming", aiming);

        // The 0.2 damp time eases each parameter toward its target instead of jumping.
        anim.SetFloat("forward", anim_f, 0.2f, Time.deltaTime);
        anim.SetFloat("turn", anim_t, 0.2f, Time.deltaTime);
    }

    void AimingRotation(Vector3 camForward)
    {
        Vector3 dir = camForward;

        dir.y = 0;
        Quaternion tr = Quaternion.LookRotation(dir);
        // Slerp with t = turnSpeed × deltaTime: turnSpeed 10 at 60 fps gives about 0.17 per frame,
        // an eased turn toward the camera's flattened forward.
        transform.rotation = Quaternion.Slerp(transform.rotation, tr, turnSpeed * Time.deltaTime);

    }

    void HandleAiming()
    {
        if (aiming)
        {
            // The controller needs profiles named "Aiming" and "Normal"; if one is missing, the
            // current profile stays.
            CameraManager.singelton.ChangeState("Aiming");
            ChangeState("Aiming");
        }
        else
        {
            CameraManager.singelton.ChangeState("Normal");
            ChangeState("Normal");
        }
    }

    void HandleRotation()
    {
        // Skipping when idle keeps the last facing; moveVector is zero when there is no input.
        if (playerState != State.moving)
            return;

        Vector3 targetDir = moveVector;
        targetDir.y = 0;
        Quaternion tr = Quaternion.LookRotation(targetDir);
        transform.rotation = Quaternion.Slerp(transform.rotation, tr, turnSpeed * Time.deltaTime);
    }

    void FindGround()
    {
        grounded = false;

        // The ray starts one unit above the pivot, so with groundCheckDistance 1 it reaches
        // exactly the pivot height; larger values detect surfaces below the feet.
        Ray ground = new Ray(transform.position + Vector3.up, -Vector3.up);
        Debug.DrawRay(transform.position + (Vector3.up), -Vector3.up * groundCheckDistance, Color.red, 0.1f);

        RaycastHit groundHit;

        if (Physics.Raycast(ground, out groundHit, groundCheckDistance))
        {
            grounded = true;
        }

        // A drag of 10 on the ground damps leftover motion, and 0 in the air leaves falling
        // undamped.
        playerRigidbody.drag = grounded ? 10 : 0;

        Vector3 origin = transform.position + (Vector3.up * 2);

        // These rays at -1, 0 and +1 times the right vector are only drawn for debugging.
        for (int i = -1; i <= 1; i++)
        {
            Vector3 pos = origin + (transform.right * i);
            Debug.DrawRay(pos, transform.forward * 4, Color.red, 0);
            pos += transform.forward;
            Debug.DrawRay(pos, -Vector3.up * 2, Color.red, 0);
        }

        anim.SetBool("onGround", grounded);
        // Attacking is allowed only while grounded.
        Character.Instance.canAttack = grounded;

        if (!grounded)
        {
            // The push adds 0.3 per airborne frame, so it scales with frame rate: at 60 fps it
            // adds 18 units per second on top of gravity.
            playerRigidbody.velocity += -Vector3.up * 0.3f;
        }
    }

    public void Die()
    {
        anim.CrossFade("Death", 0);
        // The status string is set before the level check, so that check sees the loss.
        GameManager.Instance.GameStatus = "Loose";
        LevelManager.Instance.OnLevelCheck();
    }

    public void Revive()
    {
        anim.CrossFade("Locomotion", 0);
        // Health is refilled and isDead cleared, so TakeDamage takes effect again.
        Character.Instance.myHealth.CurrentHealth = Character.Instance.myHealth.StartingHealth;
        Character.Instance.myHealth.isDead = false;
    }
}
