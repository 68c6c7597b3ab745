using UnityEngine;

/// <summary>
/// Data only: the point the radar can track instead of the player.
/// </summary>
public class LocationInfo : MonoBehaviour
{
    public GameObject center;
}
