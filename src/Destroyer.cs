/*
 * Counts Life down each frame, by real or scaled frame time, and destroys its game object once
 * Life drops below zero.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    public bool IsUnscaledTimer;
    public float Life = 1;

	void Update ()
	{
        if (IsUnscaledTimer)
        {
            Life -= Time.unscaledDeltaTime;
        }
        else
        {
            Life -= Time.deltaTime;
        }
        if (Life < 0)
        {
            Destroy(gameObject);
        }
	}
}
