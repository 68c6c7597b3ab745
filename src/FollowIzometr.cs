/*
 * Each LateUpdate puts this object at the target's position plus the offset (-height, distance,
 * widht).
 */
using UnityEngine;

public class FollowIzometr : MonoBehaviour
{
	public Transform transformtomove;
	public Vector3 follow;
	private Transform otkl;

	public float height;
	public float distance;
	public float widht;

	void Start()
	{
		otkl = transform;
	}

	void LateUpdate()
	{
		follow = transformtomove.position;
		follow = follow + new Vector3(-height, distance, widht);
		transform.position = follow;
	}
}
