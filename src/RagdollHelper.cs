/*
 * Wraps a ragdoll hierarchy so it can be held frozen and later released as physics bodies. The
 * constructor caches the joints, rigidbodies and colliders under the root and freezes every body.
 * The TurnOn overloads release the bodies and push them with an explosion force.
 */
using UnityEngine;

[System.Serializable]
public class RagdollHelper
{
    public GameObject rootObject;
    public CharacterJoint[] joints;
    public Rigidbody[] rbs;
    public Collider[] colliders;

    public RagdollHelper(GameObject _rootObject)
    {
        rootObject = _rootObject;
        joints = rootObject.GetComponentsInChildren<CharacterJoint>();
        rbs = rootObject.GetComponentsInChildren<Rigidbody>();
        colliders = rootObject.GetComponentsInChildren<Collider>();

        // Kinematic bodies with all constraints frozen and no gravity keep the pose still until
        // TurnOn is called.
        foreach (var rb in rbs)
        {
            rb.isKinematic = true;
            rb.constraints = RigidbodyConstraints.FreezeAll;
            rb.useGravity = false;
        }
    }

    public void TurnOn()
    {
        TurnOn(0);
    }

    public void TurnOn(Vector3 explosionPosition, float explosionForce)
    {
        foreach (var rb in rbs)
        {
            rb.constraints = RigidbodyConstraints.None;
            rb.isKinematic = false;
            rb.useGravity = true;
            // Velocity is cleared so each body starts from rest before the explosion force is
            // added.
            rb.velocity = Vector3.zero; 
        }
        foreach (var rb in rbs)
        {
            // The radius of 100 means bodies more than 100 units from the position get no force.
            rb.AddExplosionForce(explosionForce, explosionPosition, 100);
        }
    }

    public void TurnOn(float explosionForce)
    {
        // Centring the force on the root means TurnOn() with force 0 only releases the bodies.
        TurnOn(rootObject.transform.position, explosionForce);
    }
}
