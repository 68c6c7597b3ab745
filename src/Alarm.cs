/*
 * Keeps a list of live enemy bots inside this trigger and each frame writes the nearest one to the
 * player's target. Enter and Stay add enemies that are alive and not yet listed, and Exit removes
 * them. A peaceful character entering the trigger calls the police through MissionManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;




public class Alarm : MonoBehaviour
{
    public playerControl pl;

    public LayerMask characterMask;

    public List<GameObject> targetsCharacters;
    public Transform closestTarget;


    void Update()
    {



        // closestTarget carries over between frames, so it is only replaced when a closer live
        // entry turns up.
        for (int i = 0; i < targetsCharacters.Count; i++)
        {
            // At the first destroyed or dead entry, the target is cleared, that entry is removed
            // and the scan stops. Each frame removes at most one stale entry.
            if (targetsCharacters[i] == null || targetsCharacters[i].GetComponent<AiController>().died)
            {
                closestTarget = null;
                pl.target = closestTarget;
                 targetsCharacters.Remove(targetsCharacters[i]);
                break;
            }
            if (!targetsCharacters[i].GetComponent<AiController>().died)
            {
                if (closestTarget != null)
                {
                    // Distances are measured from this trigger's position, not from the player.
                    if (Vector3.Distance(targetsCharacters[i].transform.position, transform.position) < Vector3.Distance(closestTarget.position, transform.position))
                    {
                        closestTarget = targetsCharacters[i].transform;
                    }
                }
                else
                {
                    closestTarget = targetsCharacters[i].transform;
                }
            }
            else
            {
                closestTarget = null;
            }
        }

        pl.target = closestTarget;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("peaceful"))
        {
            MissionManager.Instance.CallForPolice();
        }
        if (col.gameObject.CompareTag("enemy"))
        {
            if (!col.GetComponent<AiController>().died && !targetsCharacters.Contains(col.gameObject))
            {
                targetsCharacters.Add(col.gameObject);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("enemy"))
        {
            if (targetsCharacters.Contains(col.gameObject))
            {
                targetsCharacters.Remove(col.gameObject);
                if (col.transform == closestTarget)
                {
                    closestTarget = null;
                }
            }
        }
    }
    /// <summary>
    /// Adds enemies still overlapping that are not in the list, so an entry removed elsewhere comes
    /// back while the enemy stays inside.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.CompareTag("enemy"))
        {
            if (!targetsCharacters.Contains(col.gameObject))
            {
                if (!col.GetComponent<AiController>().died  && !targetsCharacters.Contains(col.gameObject))
                {
                    targetsCharacters.Add(col.gameObject);
                }
            }
        }
    }


}
