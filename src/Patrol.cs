/*
 * Enemy robot steered by a NavMeshAgent through a state machine in FixedUpdate. Idle becomes Run,
 * which patrols the waypoints in a loop; Run turns to Chase when the player's current form is
 * within StartChaseDistance, Chase drops back to Run beyond LoseDistance and becomes Attack inside
 * the stopping distance, and Attack returns to Chase beyond AttackRange plus one unit. FindState
 * then moves the agent for the resulting state. A weapon trigger ends it through OnHit, and Die is
 * the IKillable path.
 */
using UnityEngine;
using UnityEngine.AI;

public class Patrol : AIRobotCharacter, IKillable
{
    public delegate void EnemyDeath();
    public static event EnemyDeath OnEnemyDeath;
    public enum EnemyType
    {
        Melee,
        Range
    }
    public enum State
    {
        Idle,
        walk,
        Run,
        Attack,
        Die,
        Chase,
        Retrieve
    }
    public Transform[] points;
    public GameObject bips;
    /// <summary>
    /// Index of the next waypoint to head for.
    /// </summary>
    public int destPoint = 0;
    private NavMeshAgent agent;
    /// <summary>
    /// OnHit subtracts 100, so a single hit from full health is fatal.
    /// </summary>
    public int health = 100;
    public float StartChaseDistance;
    public float LoseDistance;
    public float AttackRange;
    public EnemyType enemytype;
    public State AIState = State.Idle;
    private Animator anim;
    private bool isDead = false;
    public Color RayColor = Color.white;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        // Without auto-braking the agent keeps its speed through waypoints instead of slowing at
        // each one.
        agent.autoBraking = false;
        agent.speed = 5;
    }
    void GotoNextPoint()
    {
        if (points.Length == 0)
        {
            return;
        }
        agent.destination = points[destPoint].position;

        // Wraps around: with three points the order is 0, 1, 2, 0.
        destPoint = (destPoint + 1) % points.Length;
    }
    private void FixedUpdate()
    {
        if (isDead)
        {
            return;
        }
        if (Character.Instance.currentController == null)
        {
            return;
        }
        if (AIState == State.Idle)
        {
            AIState = State.Run;
        }
        else if (AIState == State.Run)
        {
            if (Vector3.Distance(transform.position, Character.Instance.currentController.transform.position) < StartChaseDistance)
            {
                AIState = State.Chase;
                // Stopping at AttackRange lets the agent halt where the Attack check below can
                // take over.
                agent.stoppingDistance = AttackRange;
                agent.speed = 5;
            }
        }

        if (AIState == State.Chase)
        {
            if (Vector3.Distance(transform.position, Character.Instance.currentController.transform.position) > LoseDistance)
            {
                agent.stoppingDistance = 0;
                GotoNextPoint();

                AIState = State.Run;
            }
            else if (Vector3.Distance(transform.position, Character.Instance.currentController.transform.position) < agent.stoppingDistance
                && !Character.Instance.myHealth.isDead)
            {
                AIState = State.Attack;
                anim.SetBool("Shoot", true);
                agent.speed = 0;
                GetComponent<Rigidbody>().drag = 5f;
                anim.SetBool("Run", false);
                anim.SetBool("Walk", false);

                Debug.Log("Heyyyyyaaaahhhhhhh");
            }
        }

        if (AIState == State.Attack)
        {
            // Melee robots attack at any time in range; ranged robots only fire while the animator
            // is in the Shoot state.
            if (Vector3.Distance(transform.position, Character.Instance.currentController.transform.position) < AttackRange)
            {
                if (enemytype == EnemyType.Melee)
                {
                    MeleeAttacks();
                }
                else if (anim.GetCurrentAnimatorStateInfo(0).IsName("Shoot"))
                {
                    RangeAttacks();
                }
            }
            else if (Vector3.Distance(transform.position, Character.Instance.currentController.transform.position) > AttackRange + 1f)
            {
                AIState = State.Chase;
                anim.SetBool("Shoot", false);
                anim.SetBool("Run", true);
                GetComponent<Rigidbody>().drag = 5f;
                agent.speed = 5;
                Chase();
            }

        }
        // Runs after the transitions so movement follows the state chosen in this step.
        FindState();

    }

    public void FindState()
    {
        switch (AIState)
        {
            #region Run
            case State.Run:
                // Choose the next destination point when the agent gets
                // close to the current one.
                if (!agent.pathPending && agent.remainingDistance < 0.5f)
                {
                    agent.speed = 5;
                    GetComponent<Animator>().SetBool("Walk", true);
                    GetComponent<Animator>().SetBool("Run", false);
                    transform.LookAt(null);
                    GotoNextPoint();
                }
                break;
            #endregion
            #region Chase
            case State.Chase:
                Chase();
                break;
            #endregion
            #region Retrieve
            case State.Retrieve:
                Retrieve();
                break;
                #endregion
        }
    }

    public void Chase()
    {

        GetComponent<Animator>().SetBool("Walk", false);
        GetComponent<Animator>().SetBool("Run", true);
        // Chase targets LevelManager.PlayerMain, while the range checks above measure to
        // Character's currentController.
        agent.destination = LevelManager.Instance.PlayerMain.transform.position;
    }

    public void Retrieve()
    {
        GotoNextPoint();
    }
    public void MeleeAttacks()
    {
    }
    public void RangeAttacks()
    {
        transform.LookAt(Character.Instance.currentController.transform);
        GetComponent<GunScript>().Shoot();
    }
    public void OnHit()
    {
        health -= 100;

        if (health <= 0)
        {
            // The gun is removed first so the dying robot cannot fire again.
            Destroy(GetComponent<GunScript>());
            GetComponent<Animator>().Play("Death");
            GameObject.Find("DeathSound").GetComponent<AudioSource>().Play();
            if (isObjective)
            {
                LevelManager.Instance.Objectives--;
                LevelManager.Instance.OnLevelCheck();
            }
            Debug.LogError("hideeee");
            Destroy(gameObject, 5f);
            isDead = true;
            // Removing this component stops its FixedUpdate at once; the whole object is destroyed
            // 5 seconds later so the death animation can play.
            Destroy(GetComponent<Patrol>());
        }
    }
    public void OnTriggerEnter(Collider Collide)
    {
        // Only weapon colliders whose parent is not tagged Enemy cause a hit; the collider must
        // have a parent.
        if (Collide.tag == "Weapon" && Collide.transform.parent.tag != "Enemy" && health >= 0)
        {
            OnHit();
        }


    }
    public void OnCollisionEnter(Collision Collide)
    {
        if (Collide.collider.tag == "Car")
        {
        }

    }
    public void Die()
    {
        Character.Instance.enemyHealthSlider.gameObject.SetActive(false);
        SoundManager.Instance.PlayEffect(SoundManager.Instance.targetNutralized);
        GetComponent<bl_MiniMapItem>().DestroyItem(false);
        bips.SetActive(false);

        if (deathEffectt.isPlaying)
        {
            deathEffectt.Stop();
        }
        deathEffectt.Play();

        if (isObjective)
        {
            LevelManager.Instance.Objectives--;
            LevelManager.Instance.OnLevelCheck();
        }
        GetComponent<Animator>().CrossFade("Death", 0);

        // Removing the agent stops path following so the death animation plays in place.
        Destroy(agent);
        enabled = false;
        GetComponent<GunScript>().enabled = false;

        if (OnEnemyDeath != null)
        {
            OnEnemyDeath();
        }
        // Detached from its parent so the robot no longer moves with it.
        transform.parent = null;
        

    }
    public void Revive()
    {

    }
    private void OnDrawGizmos()
    {
        Gizmos.color = RayColor;
        // Lines join consecutive waypoints, and a sphere marks each waypoint except the first.
        for (int j = 0; j < points.Length; j++)
        {
            Vector3 pos = points[j].position;
            if (j > 0)
            {
                Vector3 prev = points[j - 1].position;
                Gizmos.DrawLine(prev, pos);
                Gizmos.DrawWireSphere(pos, 0.5f);
            }
        }
    }
}
