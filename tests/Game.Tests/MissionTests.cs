/*
 * Checks the mission. Its tasks come from the seeded Random and the stored difficulty, the UI
 * shows a title and a progress text, stealing treasures and killing police move it on, and
 * reaching the leave point wins it. Seed 3 gives a mission whose first task is a steal, so the
 * player walks to the treasure at (-5,0,0) before going for the police.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// Reads the UI Text on the named object.
    /// </summary>
    static string Text(string name) { return Play.Find(name).GetComponent<Text>().text; }

    [Fact]
    public void AMissionIsStolenFoughtAndLeftToWin()
    {
        Play.Load(1, 3);
        Assert.Equal("0/1", Text("MissionProgress"));
        Play.Walk(new Vector3(-5, 0, 0));
        Play.Frames(150);
        Assert.Equal("KILL THE POLICE", Text("Mission"));
        // The leave point stays hidden until the last task is reached.
        Assert.False(Play.Find("LeavePoint").activeInHierarchy);
        Play.Walk(new Vector3(5, 0, 5));
        Play.Frames(2);
        // From (5,0,5) a shuriken kills the police and finishes the kill task, so the leave task
        // begins and shows the leave point.
        Play.Click("Player", "ThrowShuriken");
        Assert.Equal("LEAVE THE PLACE", Text("Mission"));
        Assert.True(Play.Find("LeavePoint").activeInHierarchy);
        Play.Walk(new Vector3(0, 0, -10));
        Play.Frames(2);
        Assert.True(Play.Find("WinWindow").activeSelf);
        Assert.True(GameManager.Instance.isWin);
        Assert.Equal("1/1", Text("MissionProgress"));
        // After a win that started from an empty store, the stored difficulty reads 2.
        Assert.Equal(2, PlayerPrefs.GetInt("difficulty"));
    }

    [Fact]
    public void GenerationMakesTwoToFourTasksEndingInLeave()
    {
        // counts[k] marks that some seed gave k tasks. A mission of more than four tasks would
        // overflow the array and fail the test.
        var counts = new bool[5];
        for (int seed = 1; seed <= 12; seed++)
        {
            Play.Load(1, seed);
            Task[] tasks = Mission.Instance.tasks;
            counts[tasks.Length] = true;
            Assert.Equal(TaskType.Leave, tasks.Last().type);
            // Every task before the last is either Steal or KillPolice, and no two neighbouring
            // tasks share a type.
            for (int i = 0; i < tasks.Length - 1; i++)
            {
                Assert.Contains(tasks[i].type, new[] { TaskType.Steal, TaskType.KillPolice });
                if (i > 0) Assert.NotEqual(tasks[i - 1].type, tasks[i].type);
            }
        }
        // Across seeds 1 to 12 the missions have 2, 3 and 4 tasks and no other length.
        Assert.Equal(new[] { false, false, true, true, true }, counts);
        // A stored difficulty of 9 reads 10 once the scene has loaded. At that level the first
        // task asks for 3 and the leave task holds 9.
        PlayerPrefs.SetInt("difficulty", 9);
        SceneManager.LoadScene(1);
        Play.Frames(1);
        Assert.Equal(10, PlayerPrefs.GetInt("difficulty"));
        Assert.Equal(3, Mission.Instance.tasks[0].amount);
        Assert.Equal(9, Mission.Instance.tasks.Last().amount);
        // Each task's index equals its place in the array.
        Assert.Equal(Enumerable.Range(0, Mission.Instance.tasks.Length), Mission.Instance.tasks.Select(t => t.index));
    }

    /// <summary>Walks to the revealed treasure and waits out the theft.</summary>
    static void Steal()
    {
        // Takes the first treasure still present and active. The null check comes first because a
        // stolen treasure is destroyed.
        GameObject treasure = Array.Find(UnityEngine.Object.FindObjectOfType<MissionContainer>().thievePositions, t => t != null && t.activeSelf);
        Play.Walk(treasure.transform.position);
        // One hundred fifty frames outlast a theft, which the player test sees pay out within 160.
        Play.Frames(150);
    }

    [Fact]
    public void AStealTaskOfTwoRevealsTheOtherTreasureAndIsWonByStealingBoth()
    {
        Play.Load(0, 3);
        // Scene 0 loads with the store cleared and seed 3. Difficulty 4 is then stored before
        // scene 1 is built, which gives a steal task for two treasures.
        PlayerPrefs.SetInt("difficulty", 4);
        SceneManager.LoadScene(1);
        Steal();
        // Each treasure pays 15, so the shop holds 15 after the first and 30 after the second.
        Assert.Equal(15, Play.Shop.money);
        Assert.Equal("1/2", Text("MissionProgress"));
        // One stolen treasure out of two leaves currentTask at 0. Only the second moves it on to
        // 1.
        Assert.Equal(0, Mission.Instance.currentTask);
        Assert.True(Play.Player.isThieved);
        Steal();
        Assert.Equal(30, Play.Shop.money);
        Assert.Equal(1, Mission.Instance.currentTask);
    }

    [Fact]
    public void ATaskCountsOnlyItsOwnType()
    {
        // With seed 3 the first task is a steal, so killing the police first counts for nothing:
        // the task stays at 0 and the progress at 0/1.
        Play.Load(1, 3);
        Play.Walk(new Vector3(5, 0, 5));
        Play.Frames(2);
        Play.Click("Player", "ThrowShuriken");
        Assert.Equal(0, Mission.Instance.currentTask);
        Assert.Equal("0/1", Text("MissionProgress"));
    }
}
