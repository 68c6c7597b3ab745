using UnityEngine;

/// <summary>
/// Its only behaviour is a log line from EnableBoxCollider.
/// </summary>
public class weaponBoxControl : MonoBehaviour {


	// Update is called once per frame
	void Update () {
		
	}

	public void EnableBoxCollider()
	{
		Debug.Log ("enebled");
	}
}
