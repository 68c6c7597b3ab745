/*
 * When the player enters the trigger, it saves the player's stats and reports one Leave progress.
 */
using UnityEngine;

public class LeavePoint : MonoBehaviour 
{
    public GameObject[] doors;
    private Rigidbody rb;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            playerControl.Instance.SaveStats();
            Mission.Progress(TaskType.Leave, 1);
        }
    }
}
