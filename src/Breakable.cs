/*
 * Breaks an object once its health reaches zero from weapon trigger hits. It reports Break
 * progress, can disable its own colliders, throws the chosen pieces away from the player and
 * schedules them for destruction.
 */
using System.Collections.Generic;
using UnityEngine;

public class Breakable : MonoBehaviour {

    public Collider[] innerObjects;

    /// <summary>
    /// Protected so subclasses can use the components cached in Awake.
    /// </summary>
    protected Animator anim;
    protected Collider[] colliders;
    protected Rigidbody rb;

    [SerializeField]
    private int health = 3;

    public int Health
    {
        get
        {
            return health;
        }

        set
        {
            // Changes within 0.2 s of the last accepted one are ignored. For example, hits at 1.0
            // s and 1.1 s count once. Die runs before the new value is stored.
            if (lastDamage + 0.2f < Time.time)
            {
                if (value <= 0)
                {
                    Die();
                }
                health = value;
                lastDamage = Time.time;
            }
        }
    }

    public bool destroyMainObject = true;
    public bool disableMainCollider = true;

    float lastDamage;

    protected void Awake()
    {
        anim = GetComponent<Animator>();
        colliders = GetComponents<Collider>();
        rb = GetComponent<Rigidbody>();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Die()
    {
        Mission.Progress(TaskType.Break, 1);
        if (disableMainCollider)
        {
            foreach (var col in colliders)
            {
                col.enabled = false;
            }
        }

        List<Collider> cols;
        // The pieces are innerObjects plus the main collider when it stays enabled. Without
        // innerObjects, every collider in the children is used, the object's own included.
        if (innerObjects != null && innerObjects.Length > 0)
        {
            cols = new List<Collider>(innerObjects);
            if(!disableMainCollider)
            {
                Collider mainCollider = GetComponent<Collider>();
                if (!cols.Contains(mainCollider))
                {
                    cols.Add(mainCollider);
                }
            }
            
        }
        else
        {
            cols = new List<Collider>(GetComponentsInChildren<Collider>());
            
        }
        if (cols.Count > 0)
        {
            foreach (var col in cols)
            {
                // A piece without a Rigidbody gets one, then is pushed with force 150 from the
                // player's position within radius 100.
                Rigidbody rb = col.GetComponent<Rigidbody>();
                if (rb == null)
                {
                    rb = col.gameObject.AddComponent<Rigidbody>();
                }
                rb.AddExplosionForce(150, playerControl.Instance.transform.position, 100);
                // When the main object is kept, only the other pieces are removed after 3 s.
                // Otherwise the pieces go at 2.9 s, just before the object itself at 3 s.
                if(!destroyMainObject && col.transform != transform)
                Destroy(col.gameObject, 3);
                else if (destroyMainObject)
                Destroy(col.gameObject, 2.9f);
            }
            if (destroyMainObject)
            {
                Destroy(gameObject, 3);
            }
        }
        else if(destroyMainObject)
            Destroy(gameObject);
        // Disabling the component stops further updates.
        enabled = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (Health > 0)
        {
            if (col.CompareTag("weapon"))
            {
                Health -= 1;
            }
        }
    }
}
