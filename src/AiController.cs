/*
 * Drives one NavMesh bot: it picks a random model and weapon, colours its radar dot by side, and
 * each physics step either chases and attacks the player, wanders between waypoints or flees to a
 * runaway point. The waypoint arrays are static, so all bots share them, and they are reloaded by
 * tag when empty or when the first entry has been destroyed. Damage arrives through Hit or, for
 * allies, through enemy weapon triggers. At zero health Die runs its work once: it strips
 * colliders and the agent and reports mission progress. Bots that are not standing add one to the
 * BotSpawner count in Awake and may remove it in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.AI;

public class AiController : MonoBehaviour
{

    private static GameObject[] wayPoints;
    private static GameObject[] runawayPoints;
    public static GameObject[] WayPoints
    {
        get
        {

            // Unity's overloaded == treats a destroyed object as null, so a stale cache is
            // refetched by tag.
            if ( wayPoints == null || wayPoints[0] == null)
            {
                wayPoints = GameObject.FindGameObjectsWithTag("botWayPoint");
            }
            return wayPoints;
        }
    }
    public static GameObject[] RunawayPoints
    {
        get
        {

            if (runawayPoints == null || runawayPoints[0] == null)
            {
                runawayPoints = GameObject.FindGameObjectsWithTag("runawayPoint");
            }
            return runawayPoints;
        }
    }



    public GameObject[] models;

    public float healthCurrent = 100.0f;
    public float healthMaximum = 100.0f;
    public int damage;

    NavMeshAgent agent;

    bool playerIsAlive = true;
    GameObject player;
    public Animator anim;
    public GameObject blood;
    Vector3 bloodPos;

    Vector3 randomPos;
    float t;
    float tForAttack;

    CapsuleCollider caps;

    public GameObject weapon;

    float randomAttack;

    public StatBar healthBar;
    public Transform canvasBot;

    private void Awake()
    {
        // Standing bots are kept out of the spawner count. wasStanding keeps the starting state,
        // because Update can set isStanding later when the bot leaves the NavMesh.
        if (isStanding)
        {
            wasStanding = true;
        }
        else if (BotSpawner.Instance != null)
        {
            // Instantiate runs Awake at once, so BotSpawner's loops see this increment straight
            // away. The setter clamps the count to maxBots.
            BotSpawner.Instance.CurrentBots += 1;
        }
        if (models != null && models.Length > 0)
        {
           // Random.Range with ints excludes the upper bound, so every model index from 0 to
           // Length-1 can be picked. The model is centred on the bot, and its Animator replaces
           // anim.
           var  obj = Instantiate(models[Random.Range(0, models.Length)]);
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            anim = obj.GetComponent<Animator>();
        }
        // In build index 0 the bot's health canvas is hidden.
        if(Application.loadedLevel == 0)
        {
            canvasBot.gameObject.SetActive(false);
        }
    }
    private void OnDestroy()
    {
        // Lowers the spawner count only if the bot is not standing at the time it is destroyed.
        if(!isStanding && BotSpawner.Instance != null)
        BotSpawner.Instance.CurrentBots -= 1;
    }

    void Start()
    {
        player = FindObjectOfType<playerControl>().gameObject;
        // The first attack waits between 0.8 and 1.0 seconds. Later delays are drawn again in
        // FixedUpdate.
        randomAttack = Random.Range(0.8f, 1.0f);


        caps = GetComponent<CapsuleCollider>();
        agent = GetComponent<NavMeshAgent>();

        // Any health set in the inspector is overwritten, so every bot starts at full health.
        healthCurrent = healthMaximum;

        transform.parent = GameObject.FindGameObjectWithTag("enemyBox").transform;
        
        // Radar colours: yellow for allied or peaceful bots that started standing, green for other
        // allied or peaceful bots, red for hostile ones.
        if(isAlly || isPeaceful)
        {
            if (wasStanding)
                radarPoint.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 0);
            else
                radarPoint.GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0);
        }
        else
        {
            radarPoint.GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0);
        }
        
        // Peaceful bots that walk are moved to a random waypoint and start RandomWalk. Standing
        // ones stay where they were placed.
        if (isPeaceful && !isStanding)
        {
            transform.position = WayPoints[Random.Range(0, WayPoints.Length)].transform.position;

            StartCoroutine(RandomWalk());
        }

        if(playerControl.Instance != null)
        blood = playerControl.Instance.blood;

        // Turns on one random weapon from the weapons array.
        weapons[Random.Range(0, weapons.Length)].SetActive(true);
    }

    void Update()
    {
        
        if (healthCurrent > 0.0f)
        {
            // The fill is a ratio, for example 40 of 100 health gives 0.4. At zero or below, Die
            // is called every frame, and the died flag keeps its work from repeating.
            healthBar.fillAmount = healthCurrent / healthMaximum;
        }
        else
        {
            Die();
        }

        // Hit turns the capsule collider off and resets t. Once it has been off for more than 0.5
        // s it is turned back on, so during that window the bot gets no trigger hits.
        if (caps && healthCurrent > 0.0f && !died)
        {
            if (!caps.enabled)
            {
                t += Time.deltaTime;
            }

            if (t > 0.5f)
            {
                caps.enabled = true;
                t = 0f;
            }
        }
        // Leaving the NavMesh makes the bot standing, and nothing shown here clears that flag.
        // From then on FixedUpdate stops updating the Speed parameter.
        if (!agent.isOnNavMesh)
        {
            isStanding = true;
        }
        // Keeps the health bar turned toward the main camera.
        healthBarTransform.LookAt(Camera.main.transform);
    }


    #region MOVE

    void FixedUpdate()
    {
        if (!died)
        {
            if (!isStanding)
            {
                // Speed is the agent's velocity divided by its top speed, for example 1.5 / 3 =
                // 0.5. A peaceful bot that is not fleeing has this scaled by 0.4, which gives 0.2.
                if (!isPeaceful || runawayPoint != null)
                    anim.SetFloat("Speed", agent.velocity.magnitude / agent.speed);
                else
                    anim.SetFloat("Speed", agent.velocity.magnitude / agent.speed * 0.4f);
            }

            // Only hostile bots that are aggressive take part in fights. Peaceful bots that are
            // aggressive run away instead.
            if (!isAlly && isAgressive)
            {
                if (!isPeaceful)
                {
                    // The bot chases only while the player is alive, not immune and has health
                    // left.
                    if (playerIsAlive && !player.GetComponent<playerControl>().isImmunity && player.GetComponent<playerControl>().healthCurrent > 0.0f)
                    {
                        // Bosses engage only when the player is within 5 units. Other bots chase
                        // from any distance.
                        if (!isBoss || Vector3.Distance(transform.position, player.transform.position) < 5)
                        {
                            // Beyond 2 units the bot paths to the player, and the attack timer
                            // restarts. Within 2 units it turns toward the player and counts time
                            // toward the next attack.
                            if (Vector3.Distance(transform.position, player.transform.position) > 2)
                            {
                                agent.SetDestination(player.transform.position);
                                tForAttack = 0.0f;
                            }
                            else
                            {
                                Vector3 targetDirection = player.transform.position - transform.position;
                                // The height difference is removed so the bot only turns around
                                // the vertical axis.
                                targetDirection.y = 0;
                                Quaternion targetRotation = Quaternion.LookRotation(targetDirection);
                                transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 10.0f);
                                tForAttack += Time.deltaTime;
                                // When the timer reaches randomAttack, the Attack trigger fires
                                // and the next delay is drawn from 0.8 to 2.0 seconds.
                                if (tForAttack >= randomAttack)
                                {
                                    anim.SetTrigger("Attack");
                                    tForAttack = 0.0f;
                                    randomAttack = Random.Range(0.8f, 2.0f);
                                }
                            }
                        }

                    }
                }
                else
                {
                    RunAway();
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Plays sound index 6, 7 or 8, since the upper bound is excluded. Being hit makes the bot
    /// aggressive, so a hostile bot starts chasing and a peaceful one flees.
    /// </summary>
    public void Hit(float d)
    {
        player.GetComponent<playerControl>().gc.PlaySound(Random.Range(6,9), 0.7f);
        isAgressive = true;
        anim.SetTrigger("Hit");
        // The blood effect spawns 1.25 units above the bot's pivot and is destroyed after 5
        // seconds.
        bloodPos = new Vector3(transform.position.x, transform.position.y + 1.25f, transform.position.z);
        GameObject bloodSplosion = Instantiate(blood, bloodPos, Quaternion.identity);
        Destroy(bloodSplosion, 5.0f);
        healthCurrent -= d;

        if (healthCurrent <= 0.0f)
        {
            Die();
            // A blood pool where the bot lies, and the body thrown from the player by the hit.
            if (bloodPref != null)
            {
                Instantiate(bloodPref, transform.position, Quaternion.identity);
            }
            RagdollLoader ragdoll = GetComponentInChildren<RagdollLoader>();
            if (ragdoll != null)
            {
                ragdoll.PunchLoad(player.transform.position, d);
            }

            // The payout is half of reward plus five times rand, truncated. For example, reward 30
            // and rand 2 give (30 + 10) * 0.5 = 20.
            playerControl.Instance.AddMoney((int)((reward + rand * 5)*0.5f));
            playerControl.Instance.target = null;
            anim.SetBool("isDeath", true);
            caps.enabled = false;
            canvasBot.gameObject.SetActive(false);
            radarPoint.SetActive(false);
            FindObjectOfType<ShopManager>().SavePlayerPrefs();
            // Disabling the component stops Update and FixedUpdate. The body stays for 5 seconds
            // and is then destroyed.
            enabled = false;
            Destroy(gameObject, 5f);
        }

        // Runs after every hit, lethal or not, and starts the 0.5 s window that Update checks.
        caps.enabled = false;
        t = 0f;
    }

    private float bloodTime;
    private int rand;
    public GameObject bloodPref;

    void OnTriggerEnter(Collider coll)
    {
        // Bots that are not allies open any door trigger they enter. Allies take damage instead
        // from enemy weapons, and the amount is read from the weapon's policeBaton owner.
        if (!isAlly)
        {
            if (coll.CompareTag("door"))
            {
                coll.GetComponent<Animator>().SetBool("isOpen", true);
                player.GetComponent<playerControl>().gc.PlaySound(2, 1f);
            }
        }
        else
        {
            if (coll.CompareTag("enemyWeapon"))
            {
                anim.SetTrigger("Hit");
                bloodPos = new Vector3(transform.position.x, transform.position.y + 1.25f, transform.position.z);

                Instantiate(blood, bloodPos, Quaternion.identity);

                healthCurrent -= coll.GetComponent<policeBaton>().Papa.damage;

                if (healthCurrent <= 0.0f)
                {
                    Die();
                    
                    anim.SetBool("isDeath", true);
                    agent.enabled = false;
                    caps.enabled = false;
                    canvasBot.gameObject.SetActive(false);
                    enabled = false;
                    
                }

                caps.enabled = false;
                t = 0f;
            }
        }

        // A peaceful bot that enters a fightNearby zone flees.
        if (isPeaceful && coll.CompareTag("fightNearby"))
        {
            RunAway();
        }
    }

    public Transform healthBarTransform;

    /// <summary>
    /// Only the first call does anything, because runawayPoint is then set. The agent's speed
    /// doubles once and it heads to a random runaway point.
    /// </summary>
    void RunAway()
    {
        if (runawayPoint == null)
        {
            agent.speed *= 2f;
            runawayPoint = RunawayPoints[Random.Range(0, RunawayPoints.Length)].transform;
            agent.SetDestination(runawayPoint.position);
        }
    }

    /// <summary>
    /// On each pass of 5 to 10 seconds there is a 10% chance to head to a runaway point and end the
    /// walk. That path leaves runawayPoint unset and the speed unchanged. Otherwise the bot picks a
    /// new waypoint once it is within 2 units of its destination. While off the mesh it checks
    /// again every 1 to 2 seconds.
    /// </summary>
    IEnumerator RandomWalk()
    {
        while(runawayPoint == null)
        {
            if (agent.isOnNavMesh)
            {
                if (Random.value < 0.1f)
                {
                    agent.SetDestination(RunawayPoints[Random.Range(0, RunawayPoints.Length)].transform.position);
                    yield break;
                }
                if (agent.remainingDistance < 2)
                {
                    agent.SetDestination(WayPoints[Random.Range(0, WayPoints.Length)].transform.position);
                }
                yield return new WaitForSeconds(5 + Random.value * 5);
            }
            else
            {
                yield return new WaitForSeconds(1 + Random.value);
            }
        }
    }
    public bool died;
    /// <summary>
    /// Its work runs only once, guarded by died. It destroys every child collider and the
    /// NavMeshAgent, then reports progress: KnockoutCustomer for peaceful walkers, Rob for peaceful
    /// bots that started standing, KillPolice for other bots and Boss for bosses.
    /// </summary>
    void Die()
    {
        if (!died)
        {
            foreach (var col in GetComponentsInChildren<Collider>())
            {
                Destroy(col);
            }

            Destroy(GetComponent<NavMeshAgent>());
            died = true;
            if (isPeaceful)
            {
                if (!wasStanding)
                {
                    Mission.Progress(TaskType.KnockoutCustomer, 1);
                }
                else
                {
                    Mission.Progress(TaskType.Rob, 1);
                }
            }
            else
            if (!isBoss)
            {
                Mission.Progress(TaskType.KillPolice, 1);
            }
            else
            {
                Mission.Progress(TaskType.Boss, 1);
            }
        }
    }

    [Header("Weapons")]
    public GameObject[] weapons;
    public bool isAlly = false;
    public bool isAgressive;
    public bool isPeaceful;
    /// <summary>
    /// Can be set from the inspector, or by Update when the bot leaves the NavMesh.
    /// </summary>
    public bool isStanding;
    /// <summary>
    /// Set in Awake from isStanding. It decides the radar colour and whether a peaceful death
    /// counts as Rob or KnockoutCustomer.
    /// </summary>
    public bool wasStanding;

    public bool isBoss;

    /// <summary>
    /// Non-null means the bot is fleeing. This ends RandomWalk, blocks further RunAway calls and
    /// removes the 0.4 speed scale.
    /// </summary>
    public Transform runawayPoint;

    public int reward;
    public GameObject radarPoint;
}
