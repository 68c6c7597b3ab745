using UnityEngine;

/// <summary>
/// A Breakable that can also be locked shut.
/// </summary>
public class Doors : Breakable
{
    [SerializeField]
    private bool isLocked;

    public bool IsLocked
    {
        get
        {
            return isLocked;
        }

        set
        {
            // Locking disables the animator and colliders and freezes the body. Unlocking only
            // clears the flag and restores none of these.
            if(value)// lock the door
            {
                anim.enabled = false;
                foreach (var col in colliders)
                {
                    col.enabled = false;
                }
                if (rb == null)
                {
                    rb = gameObject.AddComponent<Rigidbody>();
                }
                rb.constraints = RigidbodyConstraints.FreezeAll;
            }
            isLocked = value;
        }
    }

    /// <summary>
    /// Reapplies the lock whenever the field is edited in the inspector. The editor can call this
    /// before Awake, so the components are fetched first.
    /// </summary>
    private void OnValidate()
    {
        Awake();
        IsLocked = isLocked;
    }
}
