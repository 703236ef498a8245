// Stand-in for Unity's Animator, StateMachineBehaviour and NavMeshAgent, not Unity's code.
// Every clip lasts 1 s. The controller asset's part (which bool enters which state, and the
// behaviours of a state) is given by whoever builds the scene through AddBoolState and
// AddBehaviour. The agent walks straight to its destination.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string state;

        public AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, string> boolStates = new Dictionary<string, string>();
        readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        string state = "";
        float time;

        /// <summary>Host side: the bool parameter that, set true, enters the state.</summary>
        public void AddBoolState(string parameter, string stateName)
        {
            boolStates[parameter] = stateName;
        }

        /// <summary>Host side: a behaviour of the state.</summary>
        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            if (!behaviours.ContainsKey(stateName))
            {
                behaviours[stateName] = new List<StateMachineBehaviour>();
            }
            behaviours[stateName].Add(behaviour);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            // The trigger stays set until SetBool clears it, unlike Unity, where a transition that
            // uses a trigger resets it.
            bools[name] = true;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            floats[name] = current + (value - current) * (dampTime > 0 ? Mathf.Clamp01(deltaTime / dampTime) : 1);
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float value) ? value : 0;
        }

        public void Play(string stateName)
        {
            Enter(stateName);
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            // transitionDuration is ignored and the state switches at once, whereas Unity blends
            // over that time.
            Enter(stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state, time);
        }

        List<StateMachineBehaviour> Behaviours()
        {
            return behaviours.TryGetValue(state, out var list) ? new List<StateMachineBehaviour>(list) : new List<StateMachineBehaviour>();
        }

        void Enter(string stateName)
        {
            foreach (StateMachineBehaviour b in Behaviours())
            {
                b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
            }
            state = stateName;
            time = 0;
            foreach (StateMachineBehaviour b in Behaviours())
            {
                b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
            }
        }

        internal void Step(float dt)
        {
            foreach (var entry in boolStates)
            {
                if (GetBool(entry.Key) && state != entry.Value)
                {
                    Enter(entry.Value);
                }
            }
            time += dt;
            foreach (StateMachineBehaviour b in Behaviours())
            {
                b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
            }
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;

        public float speed = 3.5f;
        public float stoppingDistance;
        public bool autoBraking = true;
        /// <summary>
        /// pathPending is a plain field that nothing here sets, while Unity's is read-only and true
        /// while a path is being computed.
        /// </summary>
        public bool pathPending;

        public Vector3 destination
        {
            get { return target ?? transform.position; }
            set { target = value; }
        }

        public float remainingDistance
        {
            get { return Vector3.Distance(destination, transform.position); }
        }

        /// <summary>Walks straight toward the destination, facing it, until within stoppingDistance.</summary>
        internal void Step(float dt)
        {
            Vector3 way = destination - transform.position;
            if (way.magnitude <= stoppingDistance || way.magnitude < 1e-4f)
            {
                return;
            }
            // The agent faces its way at once and ignores autoBraking, whereas Unity turns at the
            // agent's angular speed.
            transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
            transform.position += way.normalized * System.Math.Min(speed * dt, way.magnitude);
        }
    }
}
