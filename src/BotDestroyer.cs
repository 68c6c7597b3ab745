/*
 * Destroys any enemy-tagged object whose collider enters this trigger.
 */
using UnityEngine;

public class BotDestroyer : MonoBehaviour
{

	void Start ()
	{
		
	}
	
	
	void Update () {
		
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("enemy"))
		{
			Destroy(col.gameObject);
		}
	}
}
