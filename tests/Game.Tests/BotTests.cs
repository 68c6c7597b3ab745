/*
 * Plays scene 1 and checks the bots. Guards chase the player, hit back and die for a reward,
 * customers walk off and run from the thief, and the spawner keeps its count. Each test starts
 * with Play.Load, which clears PlayerPrefs and seeds Random, so the bots' find order and places
 * are the same on every run. The tests share the engine's static state, which is why Play turns
 * off parallel test runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class BotTests
{
    /// <summary>
    /// Picks every AiController with the given peaceful flag, leaving out standing ones. The tests
    /// pass true for customers and false for guards and police, and index the result in find order.
    /// </summary>
    static AiController[] Bots(bool peaceful) { return Array.FindAll(UnityEngine.Object.FindObjectsOfType<AiController>(), ai => ai.isPeaceful == peaceful && !ai.isStanding); }

    [Fact]
    public void GuardsChaseAttackAndDiePayingTheReward()
    {
        Play.Load(1);
        AiController guard = Bots(false)[0];
        Play.Walk(new Vector3(9, 0, 9));
        // The two frames after the walk let the game take in the new position before the attack
        // event is sent to the Model.
        Play.Frames(2);
        Play.Click("Model", "Attack");
        // One hit leaves the guard at 85 and turns it aggressive.
        Assert.Equal(85, guard.healthCurrent);
        Assert.True(guard.isAgressive);
        Play.Walk(new Vector3(0, 0, 0));
        Play.Frames(20);
        // With the player walked back to the origin, 20 frames are enough for the guard to close
        // within 2.5 units.
        Assert.True(Vector3.Distance(guard.transform.position, Play.Player.transform.position) < 2.5f);
        // Output catches Console text, where the stub AudioSource prints each sound as "sound
        // <clip> <volume>".
        Assert.Contains("sound punch", Play.Output(() => Play.Click("Model", "Attack")));
        // Seven hits in all, counting the two above, kill the guard, and its reward of 7 goes both
        // to the shop and to PlayerPrefs.
        for (int i = 0; i < 5; i++) Play.Click("Model", "Attack");
        Assert.True(guard.died);
        Assert.Equal(7, Play.Shop.money);
        Assert.Equal(7, PlayerPrefs.GetInt("money"));
        // After 260 frames the body has been destroyed, so the guard compares equal to null under
        // Unity's overloaded equality.
        Play.Frames(260);
        Assert.True(guard == null);
    }

    [Fact]
    public void CustomersWalkAndRunAwayAlliesTakeBatonHitsBotsOpenDoors()
    {
        Play.Load(1);
        AiController[] customers = Bots(true);
        Vector3[] start = customers.Select(c => c.transform.position).ToArray();
        AiController prisoner = Play.Find("Prisoner(Clone)").GetComponent<AiController>();
        // Beside the prisoner the shopkeeper sees the thief; the police come and swing at both.
        Play.Walk(new Vector3(-8, 0, -8), 0.1f);
        // Three hundred frames beside the prisoner leave it hit but alive: its health is somewhere
        // from 10 to 90.
        Play.Frames(300);
        Assert.InRange(prisoner.healthCurrent, 10, 90);
        Play.Frames(2700);
        // Three thousand frames in all are long enough for some customer to have left its starting
        // place and for another to have been removed.
        Assert.Contains(customers, c => c.transform.position != start[Array.IndexOf(customers, c)]);
        Assert.Contains(customers, c => c == null);
        AiController customer = Bots(true)[0];
        // A customer set 2.5 units from the player gets a runaway point within two frames and
        // stays peaceful, not aggressive.
        customer.transform.position = Play.Player.transform.position + new Vector3(2.5f, 0, 0);
        Play.Frames(2);
        Assert.NotNull(customer.runawayPoint);
        Assert.False(customer.isAgressive);
        AiController guard = Bots(false)[0];
        string sounds = Play.Output(() =>
        {
            // A guard put on the door makes the door print its sound at volume 1.
            guard.transform.position = Play.Find("Door").transform.position;
            Play.Frames(2);
        });
        Assert.Contains("sound door 1", sounds);
    }

    [Fact]
    public void TheSpawnerKeepsItsCountAndTheRunawayPointRemovesBots()
    {
        Play.Load(1);
        Play.Frames(1);
        // After one frame the spawner counts three customers, matching the three peaceful bots
        // found.
        Assert.Equal(3, BotSpawner.Instance.CurrentBots);
        Assert.Equal(3, Bots(true).Length);
        // The thief hits a customer, who runs to the runaway point and is removed there.
        AiController customer = Bots(true)[0];
        customer.transform.position = new Vector3(0, 0, 1);
        Play.Frames(2);
        Play.Click("Model", "Attack");
        Assert.Equal(85, customer.healthCurrent);
        // In 350 frames the hit customer flees and is destroyed, and the spawner puts a new one in
        // its place, so both counts are back at three.
        Play.Frames(350);
        Assert.True(customer == null);
        Assert.Equal(3, Bots(true).Length);
        Assert.Equal(3, BotSpawner.Instance.CurrentBots);
    }
}
