/*
 * On Start, spawns one random prefab one unit above this object, as its child.
 */
using UnityEngine;

public class GeneratePrefabs : MonoBehaviour
{
    public GameObject[] prefabs;
    // Use this for initialization
    void Start()
    {
        Instantiate(prefabs[Random.Range(0, prefabs.Length)], transform.position + Vector3.up, Quaternion.identity, transform);
    }
}
