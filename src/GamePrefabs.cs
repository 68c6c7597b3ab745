/*
 * Holds the scene's prefab arrays and is found lazily through Instance. Mission draws its guards
 * from here.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
    private static GamePrefabs instance;
    public static GamePrefabs Instance
    {
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<GamePrefabs>();
            }
            return instance;
        }
    }

    public GameObject[] obstacles;
    public GameObject[] goodies;
    public GameObject[] guards;
    public GameObject[] bosses;
}
