/*
 * Holds the level's chain of tasks and moves through it. StartMission can generate random tasks,
 * spawns guards and activates the first task. Progress passes events from bots, breakables and
 * leave points to the current task, and NextTask moves on or calls Win after the last one. During
 * KnockoutCustomer, Update points the Arrow at steal objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class Mission : MonoBehaviour
{

    #region instance

    static Mission instance;
    static public Mission Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<Mission>();
            return instance;
        }
    }

    #endregion

    [HideInInspector]
    public TaskType taskMask;

    public bool generate = false;

    public Task[] tasks;
    public int currentTask;

    public Doors[] doorsToLock;
    public GameObject[] obstaclesPoints;

    public Transform[] spawnGuards;

    GamePrefabs gamePrefabs;

    public List<GameObject> stealObj;


    

    /// <summary>
    /// Every progress event asks MissionManager for a random potion first, whatever its type.
    /// </summary>
    public static void Progress(TaskType progressType, int count)
    {
        MissionManager.Instance.CreateRandPotion();
        // Once the index passes the last task, events are ignored.
        if (Instance.currentTask < Instance.tasks.Length)
            Instance.tasks[Instance.currentTask].SetProgress(progressType, count);
    }

    public void StartMission()
    {
        gamePrefabs = GamePrefabs.Instance;

        if (generate)
        {
            Generate();
        }

        foreach (var spawnGuard in spawnGuards)
        {
            Instantiate(gamePrefabs.guards[Random.Range(0, gamePrefabs.guards.Length)], spawnGuard.position, Quaternion.identity);
        }

        currentTask = 0;
        tasks[currentTask].Activate();
    }

    void Update()
    {
        if (currentTask < tasks.Length)
        {
            // During KnockoutCustomer the arrow points at the first steal object. Destroyed
            // entries are dropped first.
            if (tasks[currentTask].type == TaskType.KnockoutCustomer)
            {
                if (stealObj.Count > 0)
                {
                    while (stealObj.Count > 0 && stealObj[0] == null)
                    {
                        stealObj.RemoveAt(0);
                    }
                    if(stealObj.Count > 0)
                        Arrow.Target = stealObj[0].transform;
                }
            }
        }
    }

    void Generate()
    {
        // Difficulty defaults to 1 and is saved plus one afterward, so each generated mission is
        // one step harder than the last.
        int diffLevel = PlayerPrefs.GetInt("difficulty", 1);
        // Random.Range with ints excludes the upper bound, so there are 2, 3 or 4 tasks.
        int numberOfTasks = Random.Range(2, 5);

        tasks = new Task[numberOfTasks];
        TaskType currentTaskType = TaskType.None;
        TaskType prevTaskType = TaskType.None;

        bool activatedBoss = false;

        int taskNum = 0;
        int ind = 0;

        // The random slots reject, in a retry loop, KnockoutCustomer, Rob, Break, Leave and None.
        // They also reject a repeat of the previous type, a second Boss and a Boss before j
        // reaches 3.
        for (int j = 0; j < numberOfTasks - 1; j++)
        {
            while (true)
            {


                currentTaskType = (TaskType)Random.Range(0, Enum.GetValues(typeof(TaskType)).Length);
                if (currentTaskType == TaskType.KnockoutCustomer || currentTaskType == TaskType.Rob
                    || currentTaskType == TaskType.Break || currentTaskType == TaskType.Leave
                    || currentTaskType == TaskType.None || (activatedBoss && currentTaskType ==  TaskType.Boss)
                    || (currentTaskType == TaskType.Boss && j < 3)
                    || prevTaskType == currentTaskType)
                    continue;
                if (currentTaskType == TaskType.Boss)
                {
                    activatedBoss = true;
                }
                // Task strength is the truncated square root of difficulty, for example 5 gives 2.
                // ind is passed from one Task constructor to the next.
                tasks[taskNum] = new Task(currentTaskType, (int)Mathf.Sqrt(diffLevel), out ind, ind);
                prevTaskType = currentTaskType;
                taskNum++;
                break;
            }
        }

        // The final task is always Leave, at full difficulty.
        tasks[tasks.Length - 1] = new Task(TaskType.Leave, diffLevel, out ind, ind);

        PlayerPrefs.SetInt("difficulty", diffLevel + 1);
    }

    public void NextTask()
    {
        currentTask++;
        // Moving past the last task wins the game instead of activating another one.
        if (currentTask >= tasks.Length)
        {
            GameManager.Instance.Win();
        }
        else
            tasks[currentTask].Activate();
    }
}
