/*
 * Moves a map icon so it never sits farther than iconDistance from the player, on the line toward
 * the target, which defaults to the icon's parent. Closer targets keep the icon at the parent's
 * origin. The icon is disabled in the Menu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Класс для перемещения иконки относительно позиции игрока, 
/// для навигации по указываемой на карте позиции
/// </summary>
public class MapNavigator : MonoBehaviour
{
    public Transform player;
    Transform target;
    public Transform arrow;
    private NavMeshPath path;

    public float iconDistance = 15f;

    public Transform Target
    {
        get
        {
            return target;
        }

        set
        {
            target = value;
        }
    }

    private void Start()
    {
        target = transform.parent;
        player = playerControl.Instance.transform;
        if (Application.loadedLevelName == "Menu")
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        

        Vector3 targetPosition = target.position - player.position;
        float distance = targetPosition.magnitude;

        // For example, a target 30 units away with a radius of 15 puts the icon 15 units from the
        // player toward the target.
        if (distance > iconDistance)
        {
            transform.position = player.position + targetPosition.normalized * iconDistance;
        }
        else
        {
            transform.localPosition = Vector3.zero;
        }
        // The radius comes from the radar after placement, so a new radar size takes effect on the
        // next frame.
        iconDistance = radar.Instance.radarSize;
    }

    
    IEnumerator CalculatePath()
    {
        while (true)
        {
            if (target != null)
                NavMesh.CalculatePath(player.position, target.position, 8, path);
            yield return new WaitForSeconds(1);
        }
    }
}
