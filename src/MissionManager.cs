/*
 * Holds the scene's mission state through a lazily found singleton. FindAll gathers the leave
 * points, treasure targets and spawn points, hides them, starts the mission and may drop a health
 * potion. ChangeTarget later reveals one unstolen treasure at random, and Update turns the arrow
 * toward it each frame. CallForPolice keeps at most one aggressive guard in calledPolice, spawned
 * at a random spawn point. FindAll fills the arrays and list that the other methods index, so it
 * is expected to run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class MissionManager : MonoBehaviour
{
    private static MissionManager instance;    
    /// <summary>
    /// Caches the first MissionManager found in the scene on first access. Later reads return the
    /// cached one until it is destroyed, and then it is searched for again.
    /// </summary>
    public static MissionManager Instance 
    {
        get 
        {
            if(instance==null)
            {
                instance = FindObjectOfType(typeof(MissionManager)) as MissionManager;
            }
            return instance;
        }
    }
	
	public Mission mission;
	public Task[] generationTasks;
	public GameObject[] leavePoints;	
	public GameObject[] surviveTargetObjs;
	public Transform[] spawnPoints;
	public int spawnAmountMax;
	public GameObject prisonerPrefab;
	
	public Text missionName;
	public Text anountKilledText;
	public bool needRun = false;
	public GameObject arrow;
	private int randTarget;

	public GameObject story;
	public GameObject survive;
		
	private ShopManager shp;
	
	public List<AiController> calledPolice;
	
	public GameObject healthPotion;
	
	public bool sceneIsLoaded = false;
	
	/// <summary>
	/// Leave points are found by their LeavePoint component, and spawn points and treasures come
	/// from the caller. Every leave point and treasure starts hidden, and sceneIsLoaded is set only
	/// after the mission has started and any potion has been placed.
	/// </summary>
	public void FindAll(GameObject[] spawnPointsObj, GameObject[] targetPoints)
	{
		LeavePoint[] leavePointScripts = FindObjectsOfType<LeavePoint>();
		leavePoints = new GameObject[leavePointScripts.Length];
		for(int i = 0; i < leavePoints.Length; i++)
		{
			leavePoints[i] = leavePointScripts[i].gameObject;
		}
		foreach(var item in leavePoints)
		{
			item.SetActive(false);
		}

		calledPolice = new List<AiController>();
		
		Transform[] points = new Transform[spawnPointsObj.Length];
		for (int k = 0; k < points.Length; k++)
		{
			points[k] = spawnPointsObj[k].transform;
		}

		surviveTargetObjs = targetPoints;
		foreach (var item in surviveTargetObjs)
		{
			item.SetActive(false);
		}

	    spawnPoints = points;

		shp = ShopManager.Instance;
	
		mission.StartMission();
		
		CreateRandPotion();
		
		sceneIsLoaded = true;
	}
	
	#region Missions
	
	void Update()
	{ 
		// Until ChangeTarget picks a treasure, randTarget is 0, so the arrow faces the first
		// treasure.
		arrow.transform.LookAt(surviveTargetObjs[randTarget].transform); 
	}

	public void SetProgress(string _missionName, string _progress)
	{
		missionName.text = _missionName;
		
		anountKilledText.text = _progress;
	}

    public void ChangeTarget() 
	{
		// Reveals only a treasure not yet stolen, or none. Each call after the first reveal follows
		// the theft of the one revealed last, which is hidden now and destroyed 0.1 s later.
		GameObject stolen = needRun ? surviveTargetObjs[randTarget] : null;
		// Example: with four treasures, index 1 already destroyed and index 2 the one just stolen,
		// left is {0, 3}, and one of those two is revealed.
		int[] left = Enumerable.Range(0, surviveTargetObjs.Length).Where(i => surviveTargetObjs[i] != null && surviveTargetObjs[i] != stolen).ToArray();
		if (left.Length == 0)
		{
			return;
		}
        GetComponent<GameManager>().pl.thieveTimer = 8;
		GetComponent<GameManager>().pl.isThieved = true;
		arrow.SetActive(true);
		randTarget = left[Random.Range(0, left.Length)];
		needRun = true;
		missionName.text = "THIEVE THE \nTREASURE";
		surviveTargetObjs[randTarget].SetActive(true);
		missionName.alignment = TextAnchor.MiddleCenter;
	}
	
	public void CallForPolice()
	{
	  calledPolice.CheckEmptyItems();
	  // Only one called guard is kept at a time, so further calls spawn nothing while one is still
	  // counted in calledPolice.
	  if(calledPolice.Count < 1)
	  {
		GameObject go = Instantiate(GamePrefabs.Instance.guards[Random.Range(0, GamePrefabs.Instance.guards.Length)], spawnPoints[Random.Range(0, spawnPoints.Length)].position, Quaternion.identity);
        AiController ai = go.GetComponent<AiController>();
		ai.isAgressive = true;
        calledPolice.Add(ai);
	  }
	}
	
	public void CreateRandPotion()
	{
		// The int overload of Random.Range excludes its maximum, so amount is 0 or 1, giving at
		// most one potion at a random spawn point.
		int amount = Random.Range(0,2);
		for(int i = 0; i < amount; i++)
		{
		  int rand = Random.Range(0, spawnPoints.Length);
		  Instantiate(healthPotion, spawnPoints[rand].position, Quaternion.identity);
		}
	}	
	
	#endregion
}
