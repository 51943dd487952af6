/*
 * Moves a pedestrian, animal or car along waypoints, or idles, follows a target or wanders near
 * its spawn point, as Update chooses by npcState. Agent-driven types move through a NavMeshAgent,
 * while cars push their Rigidbody forward toward each waypoint. The first hit doubles speed and
 * sends agent-driven types to the nearest ambulance point, where humans disable themselves;
 * OnEnable later halves the speed back and resets the hit flag, colour and animator.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Linq;

public class NPCController : MonoBehaviour, ICanHited
{
    public NPCGender gender;
    public NPCType npcType = NPCType.Car;
    public NPCState npcState = NPCState.Move;
    public Transform[] waypoints;
    private NavMeshAgent agent;
    private Animator animator;
    private Rigidbody rigidbody;
    private Transform transform;
    [HideInInspector] public new Collider collider;
    /// <summary>
    /// Per-renderer material instances, so tinting one NPC leaves others that share the asset
    /// unchanged.
    /// </summary>
    Material[] mainMaterials;
    /// <summary>
    /// Only the first material's colour is stored, and every material is restored to it.
    /// </summary>
    Color startColor;
    public float walkAroundRange = 7;
    /// <summary>
    /// Centre of the LookAroundPoint wandering, taken from the position at each enable.
    /// </summary>
    Vector3 walkAroundPoint;
    public bool isCanReversWay;
    public bool isHited;
    public bool isImmortal;
    private int curWaypointId;
    [HideInInspector] public Transform target;
    Transform tempTargetTransform;
    public float speed = 10;
    public float stopDistance = 2f;
    void Awake()
    {
        // The agent is looked up on the parent; the animator and collider are looked up among
        // children.
        agent = GetComponentInParent<NavMeshAgent>();
        animator = GetComponentInChildren<Animator>();
        rigidbody = GetComponent<Rigidbody>();
        transform = GetComponent<Transform>();
        collider = GetComponentInChildren<Collider>();
        Renderer[] renderers;
        if (GetComponentInChildren<SkinnedMeshRenderer>())
        {
            renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
        }
        else
        {
            renderers = GetComponentsInChildren<MeshRenderer>();
        }
        mainMaterials = new Material[renderers.Length];

        for (int i = 0; i < renderers.Length; i++)
        {
            mainMaterials[i] = renderers[i].material;
        }
        startColor = mainMaterials[0].color;

        // Any attached obstacle takes the BoxCollider's size and centre.
        if (GetComponent<NavMeshObstacle>())
        {
            GetComponent<NavMeshObstacle>().size = GetComponent<BoxCollider>().size;
            GetComponent<NavMeshObstacle>().center = GetComponent<BoxCollider>().center;
        }
    }
    private void OnEnable()
    {
        // Undoes the doubling from GetHit: a speed of 10 becomes 20 when hit and returns to 10 on
        // the next enable.
        if (isHited)
        {
            speed /= 2f;
        }
        
        isHited = false;
        if (agent)
        {
            agent.speed = speed;
            agent.stoppingDistance = stopDistance;
        }
        SetStartColor();
        if (animator)
        {
            animator.SetBool("isRun", false);
            if (npcState == NPCState.Idle)
            {
                animator.SetBool("isWalk", false);
            }
            else if (npcState == NPCState.Attack)
            {
                animator.SetBool("isWalk", false);
                animator.SetBool("isAttack", true);
            }
            else if (npcState == NPCState.LookAroundPoint)
            {
                animator.SetBool("isWalk", true);
                animator.SetBool("isAttack", false);
            }
        }

        //Setting walk aroundpoint position
        walkAroundPoint = transform.position;
    }

    /// <summary>
    /// With isCanReversWay, about half the calls reverse the route, so A, B, C becomes C, B, A in a
    /// new array and the caller's array is untouched. The NPC then starts from its closest
    /// waypoint.
    /// </summary>
    public void SetWaypoints(Transform[] waypoints)
    {
        if (isCanReversWay)
        {
            bool isReversWaypoints = Random.value > 0.5f;
            if (isReversWaypoints)
            {
                this.waypoints = new Transform[waypoints.Length];
                for (int i = 0; i < waypoints.Length; i++)
                {
                    this.waypoints[i] = waypoints[waypoints.Length - 1 - i];
                }
            }
            else
            {
                this.waypoints = waypoints;
            }
        }
        else
        {
            this.waypoints = waypoints;
        }
        if (animator)
        {
            animator.SetBool("isWalk", true);
        }
        GetClosesdWaypoint();
        SetNextWaypoint(this.waypoints[curWaypointId]);
    }
    /// <summary>
    /// The strict comparison keeps the earlier index on ties; waypoints 3 and 4 units away give 9
    /// and 16, so the first one wins.
    /// </summary>
    private void GetClosesdWaypoint()
    {
        // Squared distances are compared.
        float minRange = float.MaxValue;
        for (int i = 0; i < waypoints.Length; i++)
        {
            if ((transform.position - waypoints[i].position).sqrMagnitude < minRange)
            {
                minRange = (transform.position - waypoints[i].position).sqrMagnitude;
                curWaypointId = i;
            }
        }
    }

    /// <summary>
    /// Agent-driven types get a NavMesh destination only when the agent is enabled and on the mesh;
    /// cars turn to face waypoints[curWaypointId].
    /// </summary>
    private void SetNextWaypoint(Transform nextWaypointTransform)
    {
        if (npcType == NPCType.Human || npcType == NPCType.Animal || npcType == NPCType.GrandParent || npcType == NPCType.DestroyObject)
        {
            if (agent && agent.isActiveAndEnabled && agent.isOnNavMesh)
            {
                agent.SetDestination(nextWaypointTransform.position);
            }
        }
        else if (npcType == NPCType.Car)
        {
            transform.LookAt(waypoints[curWaypointId]);
        }
    }

    void Update()
    {
        // Without waypoints, only Follow and LookAroundPoint continue; any other state falls back
        // to Idle each frame.
        if (waypoints.Length == 0 && npcState != NPCState.Follow && npcState != NPCState.LookAroundPoint)
        {
            npcState = NPCState.Idle;
        }
        switch (npcState)
        {
            case NPCState.Idle:
                if (target != null)
                {
                    npcState = NPCState.Follow;
                }
                break;
            case NPCState.Move:
                GetMove();
                break;
            case NPCState.Attack:
                break;
            case NPCState.Follow:
                GetFollow();
                break;
            case NPCState.LookAroundPoint:
                // Once near its destination, the agent picks a random point within walkAroundRange
                // of walkAroundPoint and snaps it to the NavMesh within 1 unit. If no point is
                // found, it keeps the old destination and retries next frame.
                if (agent.remainingDistance <= agent.stoppingDistance)
                {
                    NavMeshHit navMeshHit = new NavMeshHit();
                    if (NavMesh.SamplePosition(walkAroundPoint + Random.insideUnitSphere * walkAroundRange, out navMeshHit, 1f, NavMesh.AllAreas))
                    {
                        agent.SetDestination(navMeshHit.position);
                    }
                    Debug.DrawRay(navMeshHit.position, Vector3.up, Color.red, 1.0f);
                    
                }
                break;
                      
        }
    }
    
    /// <summary>
    /// Wraps around so routes loop; with three waypoints, index 2 goes to 0.
    /// </summary>
    void IncrementedWaypointId()
    {
        curWaypointId++;
        if (curWaypointId >= waypoints.Length)
        {
            curWaypointId = 0;
        }
    }

    private void GetMove()
    {
        switch (npcType)
        {
            case NPCType.Human:
                // Unhit humans advance when the agent reaches its stopping distance. Hit humans
                // ignore waypoints and disable themselves on reaching the ambulance point.
                if (!isHited)
                {
                    if (agent.remainingDistance <= agent.stoppingDistance)
                    {
                        IncrementedWaypointId();
                        SetNextWaypoint(waypoints[curWaypointId]);
                    }
                }
                else
                {
                    if ((tempTargetTransform.position - transform.position).magnitude<= agent.stoppingDistance)
                    {
                        gameObject.SetActive(false);
                    }
                }
                break;
            case NPCType.Car:
                // Cars move at speed units per second along their facing and switch waypoint
                // within stopDistance; a stopDistance of 2 is checked against the squared distance
                // as 4.
                rigidbody.MovePosition(transform.position + transform.forward * speed * Time.deltaTime);
                if ((transform.position - waypoints[curWaypointId].position).sqrMagnitude <= stopDistance * stopDistance)
                {
                    IncrementedWaypointId();
                    SetNextWaypoint(waypoints[curWaypointId]);
                }
                break;
            default:
                break;
        }
    }

    private void GoToAmbulanse()
    {
        // Takes the first city place of type Ambulance and its position closest to this NPC.
        tempTargetTransform = GameController.instance.cityPlaces.First(x => x.type == PlaceType.Ambulance).GetClosesdPositionTransform(transform.position);
        SetNextWaypoint(tempTargetTransform);
    }

    public void GetHit()
    {
        // The state change happens only on the first hit; the red flash and the sound below run on
        // every hit.
        if (!isImmortal && !isHited)
        {
            isHited = true;
            speed *= 2f;
            // The agent is enabled first so that SetNextWaypoint's enabled check lets the
            // ambulance destination through.
            if (agent != null && !agent.enabled)
            {
                agent.enabled = true;
            }
            switch (npcType)
            {
                case NPCType.Human:
                    GoToAmbulanse();
                    agent.speed = speed;
                    animator.SetBool("isRun", true);
                    break;
                case NPCType.Car:
                    // Cars keep only the doubled speed, which GetMove uses for their forward
                    // motion.
                    break;
                case NPCType.Animal:
                case NPCType.GrandParent:
                case NPCType.DestroyObject:
                    GoToAmbulanse();
                    agent.speed = speed;
                    animator.SetBool("isRun", true);
                    break;
                default:
                    break;
            }
            GameController.instance.botController.OnBotHited?.Invoke(this);
        }
        ColoredAtHit();
        if (npcType == NPCType.Human)
        {
            switch (gender)
            {
                case NPCGender.Male:
                    AudioManager.instance.PlayManOuchSound();
                    break;
                case NPCGender.Female:
                    AudioManager.instance.PlayWomanOuchSound();
                    break;
                default:
                    break;
            }
        }
        else
        {
            AudioManager.instance.PlayObjectHitSound();
        }
        

    }
    private void GetFollow()
    {
        switch (npcType)
        {
            case NPCType.Human:
                // Humans chase the target each frame at twice speed. On arrival they go Idle, and
                // Idle switches back to Follow while the target stays set.
                if (target && agent.isActiveAndEnabled && agent.isOnNavMesh)
                {
                    agent.SetDestination(target.position);
                    agent.speed = speed * 2f;
                    animator.SetBool("isRun", true);
                }
                if (agent.remainingDistance <= agent.stoppingDistance)
                {
                    animator.SetBool("isRun", false);
                    npcState = NPCState.Idle;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Tints red for 0.2 seconds. Invoke finds the reset by its method name, so renaming
    /// SetStartColor breaks the reset.
    /// </summary>
    private void ColoredAtHit()
    {
        SetColorToMaterials(Color.red);
        Invoke("SetStartColor", 0.2f);
    }
    void SetStartColor()
    {
        SetColorToMaterials(startColor);
    }
    private void SetColorToMaterials(Color color)
    {
        for (int i = 0; i < mainMaterials.Length; i++)
        {
            mainMaterials[i].color = color;
        }
    }


}
