using UnityEngine;

/// <summary>
/// Holds the owning AI and the damage this baton deals. It has no behaviour of its own.
/// </summary>
public class policeBaton : MonoBehaviour {

	public AiController Papa;
	public int DamageWeapon;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
