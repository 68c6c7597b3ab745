/*
 * Builds the level on Awake. It spawns each non-null prefab, one random entry from randomSpawn,
 * and one random location prefab. It then removes this component, leaving its GameObject in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldInit : MonoBehaviour {

    public GameObject[] prefabs;
    public GameObject[] randomSpawn;

    public GameObject[] locationsPrefabs;
    public Object[] locationsScene;


	void Awake () {
        for (int i = 0; i < prefabs.Length; i++)
        {
            if (prefabs[i] != null)
            {
                Instantiate(prefabs[i]);
            }
        }

        // A null entry picked at random means nothing is spawned from this list.
        if(randomSpawn != null && randomSpawn.Length > 0)
        {
            var prefab = randomSpawn[Random.Range(0, randomSpawn.Length)];
            if(prefab != null)
            {
                Instantiate(prefab);
            }
        }

        // The location is picked from locationsPrefabs, and only when locationsScene has entries
        // too.
        if (locationsScene.Length > 0 && locationsPrefabs.Length > 0)
        {
            var index = Random.Range(0, locationsPrefabs.Length);
            Instantiate(locationsPrefabs[index]);
        }

        // Removes only this component, so Awake's spawning runs once.
        Destroy(this);
    }

    /// <summary>
    /// Linear search that returns true on the first match and false for an empty array.
    /// </summary>
    bool Contains(int[] array, int number)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == number)
            {
                return true;
            }
        }

        return false;
    }
}
