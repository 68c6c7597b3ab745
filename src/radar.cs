/*
 * Keeps an orthographic camera hovering at a fixed height above a followed object and mirrors the
 * camera's size into radarSize each frame. SetTarget switches between the player and a location's
 * center, and SetSice changes the zoom.
 */
using UnityEngine;

public class radar : MonoBehaviour {

	private static radar _instance;
	public static radar Instance{
		get{
			if (_instance == null) {
				_instance = FindObjectOfType<radar> ();
			}
			return _instance;
		}
	}
	
	public GameObject player;
	public float radarSize;
	Camera cam;
	playerControl pl;
	// Use this for initialization
	void Start () {
		pl = playerControl.Instance;
		player = pl.gameObject;
		cam = GetComponent<Camera> ();
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3 (player.transform.position.x, player.transform.position.y + 6.377497f, player.transform.position.z);
		// radarSize reflects a SetSice call from the next Update on.
		radarSize = cam.orthographicSize;
	}

	public void SetSice(float size)
	{
		cam.orthographicSize = size;
	}

	public void SetTarget (bool isPlayer)
	{
		if (isPlayer) {
			player = pl.gameObject;
		} else {
			player = FindObjectOfType<LocationInfo> ().center;
		}
	}
}
