/*
 * Central player object that other scripts reach through the static Instance. It keeps the Health
 * component and health sliders, swaps between two controller forms on the T key with a
 * three-second cooldown, and plays a stand-alone transformation model before the new form appears.
 * While aiming it picks the nearest live enemy and writes the aim vector to direction, which
 * Weapons reads when firing. Instance is set in Awake, and the forms and enemies read Health and
 * currentController through it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Health))]
public class Character : MonoBehaviour
{
    #region Events
    public delegate void Transformed(string id);
    /// <summary>
    /// Raised with "T" once a transformation animation has finished and before the new form is
    /// activated.
    /// </summary>
    public static event Transformed OnTransformed;
    #endregion
    #region Variables
    /// <summary>
    /// Index 0 is the form used while change is false and index 1 the form used while it is true,
    /// so at least two entries are needed.
    /// </summary>
    public GameObject[] controllers;
    /// <summary>
    /// Parallel to controllers: the entry at the same index is the UI for that form.
    /// </summary>
    public GameObject[] UITypes;
    public GameObject DemoTransformation;
    public Animator bikeAimator;
    public bl_MiniMap map;

    public Slider healthSlider;
    public Slider enemyHealthSlider;

    public bool aiming;
    public bool canAttack;
    /// <summary>
    /// Aim vector written by AutoAiming and passed to Weapons.Shoot.
    /// </summary>
    public Vector3 direction;

    public CameraManager Cam;
    [SpaceAttribute]
    [HeaderAttribute("Shooting")]
    [HideInInspector]
    public CanvasGroup joyStickGroup;
    public Health myHealth;

    /// <summary>
    /// False for form 0 and true for form 1; it flips on every accepted transformation.
    /// </summary>
    bool change;

    int activeControllerIndex;
    private static Character _instance;

    [HideInInspector]
    public GameObject currentController;
    AIRobotCharacter[] enemies;

    #region Timing
    bool canTransform;
    /// <summary>
    /// Seconds since the last transformation; canTransform becomes true once this reaches 3.
    /// </summary>
    float transformTimer;
    #endregion
    #endregion


    #region Properties
    /// <summary>
    /// Set in Awake, so the forms and enemies can read it from their first frame.
    /// </summary>
    public static Character Instance
    {
        get
        {
            return _instance;
        }
    }

    #endregion


    private void Awake()
    {
        _instance = this;
        // Health is fetched here so myHealth is ready before any Start that reads it.
        myHealth = GetComponent<Health>();
    }
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
    private void Start()
    {
        currentController = controllers[0];

        // Caches the robots present in the scene at Start for the auto-aim search.
        enemies = FindObjectsOfType<AIRobotCharacter>();

        map.m_Target =currentController;
        activeControllerIndex = 0;
    }

    private void Update()
    {
        transformTimer += Time.deltaTime;

        canTransform = transformTimer >= 3f;

        healthSlider.value = myHealth.CurrentHealth;

        if(enemies == null)
        {
            enemies = FindObjectsOfType<AIRobotCharacter>();
        }

        //Get Inputs
        ChangeControllerInput();
        AutoAiming();
        // Camera aiming states are only switched while in form 1.
        if (change)
        {
            HandleAiming();
        }
    }
    private void HandleAiming()
    {
        if (FENRARA.InputHadler.Instance.states.states.isAiming)
        {
            CameraManager.singelton.ChangeState("Aiming", false, false);
            

        }
        else
        {
            CameraManager.singelton.ChangeState("Normal", false, true);
        }
    }
    void AutoAiming()
    {
        // Without a main camera or while not aiming, direction keeps its last value and the enemy
        // slider is left unchanged.
        if (Camera.main == null || !aiming)
        {
            return;
        }

        for (int i = 0; i < enemies.Length; i++)
        {
            //Get the closest enemey
            GameObject closestEnemy = null;
            // Starting at infinity means the first live enemy is always taken; the <= comparison
            // lets a later enemy at an equal distance replace it.
            float distance = Mathf.Infinity;

            for (int ee = 0; ee < enemies.Length; ee++)
            {
                if (enemies[ee].GetComponent<Health>().isDead)
                {
                    continue;
                }
                float dist = Vector3.Distance(currentController.transform
                    .position, enemies[ee].transform.position);

                if (dist <= distance)
                {
                    distance = dist;
                    closestEnemy = enemies[ee].gameObject;
                }
            }

            // With no live enemy the aim falls back to 10 units straight ahead of the camera, and
            // the method returns before the slider line.
            if(closestEnemy == null)
            {
                direction = Camera.main.transform.TransformDirection(Vector3.forward) * 10f;
                return;
            }

            Vector3 pos = closestEnemy.transform.position;
            // Viewport coordinates run from 0 to 1 across the screen.
            Vector2 viewPos = Camera.main.WorldToViewportPoint(pos);
            Vector3 dir = pos - currentController.transform.position;
            float angle = Vector3.Angle(currentController.transform.forward, dir);
            float distFromEney = dir.magnitude;

            // An enemy centered at viewport (0.5, 0.5), 30 degrees off the form's forward and 40
            // units away is aimed at directly; the same enemy at 95 units, or near a screen edge,
            // gets the forward fallback.
            if (viewPos.x <= 0.9f && viewPos.x >= 0.1f
                && viewPos.y <= 0.8f && viewPos.y >= 0.2f
                && angle <= 50f && distFromEney <= 90)
            {
                direction = dir;
            }
            else
            {
                direction = Camera.main.transform
                .TransformDirection(Vector3.forward) * 10f;
            }
        }

        enemyHealthSlider.gameObject.SetActive(aiming);
    }
    void ChangeControllerInput()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.T))
        {
            ChangeToTransfomer();
        }
    }

    public void ChangeToTransfomer()
    {
        // Recorded before the cooldown check, so a rejected press still sets the tutorial key.
        KeyTutorial.currentInput = "T";

        if (!canTransform || myHealth.isDead)
        {
            return;
        }
        for (int i = 0; i < controllers.Length; i++)
        {
            // Every form and every UI panel is hidden while the transformation model plays.
            controllers[i].SetActive(false);
        }
        for (int i = 0; i < UITypes.Length; i++)
        {
            UITypes[i].SetActive(false);
        }
        // last is the outgoing form's transform, and the new form is placed from it.
        Transform last = currentController.transform;//get controller transform

        change = !change; //change form
        activeControllerIndex = change ? 1 : 0;//fast switch controller flag
        DemoTransformation.SetActive(true);
        Cam.target = DemoTransformation.transform;

        Vector3 position = last.position;
        if (change)
        {
            bikeAimator.CrossFade("BikeToRobot", 0);
            // Lowers the transformation model by 1.6 units for the bike-to-robot animation.
            position.y -= 1.6f;
        }
        else
        {
            bikeAimator.CrossFade("RobotToBike", 0);
            // last is this same transform, so the new form is placed one unit higher, while the
            // model keeps the position copied before this raise.
            currentController.transform.position += Vector3.up;
        }

        DemoTransformation.transform.position = position;
        DemoTransformation.transform.rotation = last.transform.rotation;

        controllers[activeControllerIndex].transform.position = last.transform.position;//set active transform position
        controllers[activeControllerIndex].transform.rotation = last.transform.rotation;//set active transform rotation

        // currentController switches at once but stays inactive until WaitToFinishAnimation
        // enables it.
        currentController = controllers[activeControllerIndex];
        transformTimer = 0; //reset timer for transformation

        StartCoroutine(WaitToFinishAnimation());// activate controller and UI after animation is finish

    }

    IEnumerator WaitToFinishAnimation()
    {
        // Waits until layer 0's current state has played once through (normalizedTime 1).
        while (bikeAimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            Debug.Log(bikeAimator.GetCurrentAnimatorStateInfo(0).normalizedTime);
            yield return null;
        }

        if (OnTransformed != null)
        {
            OnTransformed("T");
        }

        DemoTransformation.SetActive(false);
        currentController.SetActive(true);
        UITypes[activeControllerIndex].SetActive(true);
        if(change == true)
        {
            UITypes[1].SetActive(true);
            Cam.ChangeState("Normal", false, true);
        }
        else
        {
            UITypes[0].SetActive(true);
            currentController = controllers[0];
            Cam.ChangeState("Normal", false, false);
        }
       

        // Camera and minimap move from the transformation model back to the active form.
        Cam.target = currentController.transform;
        map.m_Target = currentController;
        StopCoroutine(WaitToFinishAnimation());
    }
    void OnRevive()
    {
        myHealth.isDead = false;
        myHealth.CurrentHealth = myHealth.StartingHealth;


        // Each controller needs an IKillable component, or GetComponent returns null here.
        foreach (GameObject controller in controllers)
        {
            IKillable robot = controller.GetComponent<IKillable>();
            robot.Revive();
        }
    }
}
