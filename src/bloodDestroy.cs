using UnityEngine;
using UnityEngine.AI;

public class bloodDestroy : MonoBehaviour {

    public ParticleSystem part;

    // Use this for initialization
    void Start () {

        part = GetComponent<ParticleSystem>();

    }
	
	// Update is called once per frame
	void Update () {

        // Removes the effect once its particles have stopped.
        if (part.isStopped)
        {
            Destroy(gameObject);
        } 	
	}
}
