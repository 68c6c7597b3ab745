/*
 * Swaps this model for a ragdoll copy of it. Load spawns the ragdoll with the same transform and
 * parent, copies the pose bone by bone, and hides this object. ExplosionLoad and PunchLoad call
 * Load and then push the new ragdoll's rigidbodies.
 */
using UnityEngine;

public class RagdollLoader : MonoBehaviour
{
    public GameObject ragdoll;
    public GameObject newModel;
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {

    }

    public Transform Load()
    {
        // The new instance is kept in newModel, which ExplosionLoad reads after calling Load.
        newModel = Instantiate(ragdoll, transform.position, transform.rotation);

        newModel.transform.parent = transform.parent;

        var boneTransforms = GetComponentsInChildren<Transform>();
        var ragdollBoneTransforms = newModel.GetComponentsInChildren<Transform>();

        Transform root = null;

        // Bones are matched by index. Both hierarchies must list their transforms in the same
        // order, and the ragdoll needs at least as many transforms as this object.
        for (int i = 0; i < boneTransforms.Length; i++)
        {
            ragdollBoneTransforms[i].position = boneTransforms[i].position;
            ragdollBoneTransforms[i].rotation = boneTransforms[i].rotation;
            ragdollBoneTransforms[i].localScale = boneTransforms[i].localScale;

            // If several names match, the last one wins. If none match, root stays null.
            if (ragdollBoneTransforms[i].name.Contains("Hips") || ragdollBoneTransforms[i].name.Contains("hips"))
            {
                root = ragdollBoneTransforms[i];
            }
        }

        // Deactivated after copying, so the pose is read while this model is still active.
        gameObject.SetActive(false);

        return root;
    }

    public void ExplosionLoad(Vector3 explosionPosition, float explosionForce)
    {
        Load();

        var rbs = newModel.GetComponentsInChildren<Rigidbody>();

        foreach (var rb in rbs)
        {
            rb.AddExplosionForce(explosionForce, explosionPosition, 100);
        }
    }

    public void PunchLoad(Vector3 explosionPosition, float explosionForce)
    {
        var root = Load();

        if (root != null)
        {
            var rb = root.GetComponent<Rigidbody>();
            if (rb != null)
            {
                // Velocity is set directly rather than added. Example: root (0,1,0), point
                // (0,1,-2), force 5 gives a velocity of (0,0,5).
                rb.velocity = (root.position - explosionPosition).normalized * explosionForce;
            }
        }
    }


}
