/*
 * Keeps random bot prefabs at random waypoints topped up to maxBots, and places fixed NPCs at
 * their points once.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class NPC
{
    public GameObject prefab;
    public Transform[] points;
}

public class BotSpawner : MonoBehaviour
{
    /// <summary>
    /// Found lazily, so AiController.Awake can reach the spawner even before this Awake has run.
    /// </summary>
    private static BotSpawner instance;
    public static BotSpawner Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<BotSpawner>();
            }
            return instance;
        }
    }
    public GameObject[] prefabs;
    public NPC[] npcs;

    private int currentBots;
    public int maxBots = 10;

    public int CurrentBots
    {
        get
        {
            return currentBots;
        }
        set
        {
            // The count is clamped, for example maxBots 10 and a value of 11 give 10.
            if(value > maxBots)
            {
                currentBots = maxBots;
            }
            else
            {
                currentBots = value;
            }
            
        }
    }
    // Use this for initialization
    void Awake()
    {
        currentBots = 0;
        // The loop relies on each new bot's Awake raising CurrentBots during Instantiate. SpawnBot
        // itself never changes the count.
        while (currentBots < maxBots)
        {
            SpawnBot();
        }
        SpawnNPCs();
    }

    // Update is called once per frame
    void Update()
    {
        // Spawns at most one bot per frame to replace destroyed ones.
        if (currentBots < maxBots)
        {
            SpawnBot();
        }
    }

    void SpawnBot()
    {
        if (prefabs != null)
            Instantiate(prefabs[UnityEngine.Random.Range(0, prefabs.Length)], AiController.WayPoints[Random.Range(0, AiController.WayPoints.Length)].transform.position, Quaternion.identity);
    }

    void SpawnNPCs()
    {
        foreach (var npc in npcs)
        {
            foreach (var point in npc.points)
            {
                Instantiate(npc.prefab, point.position, point.rotation);
            }
        }
    }
}
