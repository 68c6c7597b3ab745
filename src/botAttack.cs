/*
 * Damages the player if within 2 units. Difficulty adds its full value for bosses, otherwise a
 * fifth of it (difficulty 3 adds 0.6).
 */
using UnityEngine;

public class botAttack : MonoBehaviour {

    public bool isBoss;
    public float Damage;

    public void Attack()
    {
        if(Vector3.Distance(transform.position, FindObjectOfType<playerControl>().transform.position) < 2)
        {
            FindObjectOfType<playerControl>().Hit(Damage + PlayerPrefs.GetInt("difficulty") / (isBoss ? 1.0f : 5.0f));
        }
    }
}
