/*
 * Holds spawn points and thief positions for other code to read.
 */
using UnityEngine;

public class MissionContainer : MonoBehaviour
{
    public GameObject[] spawnPoints;
    public GameObject[] thievePositions;
}
