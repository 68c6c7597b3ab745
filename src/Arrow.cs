/*
 * Makes a single arrow turn toward its target every frame. It hides itself when the target is null
 * or destroyed, and setting Target shows it again.
 */
using UnityEngine;

/// <summary>
/// Class to make an arrow pointing towards an object
/// </summary>
public class Arrow : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The static Target accessors assume an instance already exists.
    /// </summary>
    public static Arrow instance;
    public static Transform Target 
    {
        get 
        { 
            return instance.target; 
        }
        set 
        { 
            instance.target = value;
            instance.gameObject.SetActive(true);
        }
    }

    private Transform target;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if(target != null)
            transform.LookAt(target);
        else
            gameObject.SetActive(false);
    }
}
