/*
 * Xunit tests of the game scene's world objects: breakables and doors, the performance grade,
 * objects that follow a target, the random world setup, timed effects, the ragdoll swap, and the
 * balance-table and Vector3 helpers. Most tests load build index 1 and then step frames or walk
 * the player through the Play helper before reading positions, health, components or PlayerPrefs.
 * Engine.Step is used where frame timing itself matters. The last test builds its objects directly
 * and needs no scene.
 */
using System;
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void TheCrateBreaksAfterThreeHitsAndTheLockedDoorTakesNone()
    {
        Play.Load(1);
        Breakable crate = Play.Find("Crate").GetComponent<Breakable>();
        // Each pass walks into the crate, holds for two frames and steps back, so the crate takes
        // one hit per pass and reaches 0 after three.
        for (int i = 0; i < 3; i++)
        {
            Play.Walk(new Vector3(0, 0, 2.5f));
            Play.Frames(2);
            Play.Walk(new Vector3(0, 0, 0));
        }
        Assert.Equal(0, crate.Health);
        Assert.False(crate.GetComponent<Collider>().enabled);
        // Walking on and waiting 150 frames gives the broken crate time to be destroyed; the
        // locked door must still have all 3 health.
        Play.Walk(new Vector3(3, 0, 2));
        Play.Frames(150);
        Assert.True(crate == null);
        Assert.Equal(3, Play.Find("LockedDoor").GetComponent<Doors>().Health);
    }

    [Fact]
    public void ABreakableThatKeepsItsMainObjectOutlivesTheBreak()
    {
        Play.Load(1);
        Breakable crate = Play.Find("Crate").GetComponent<Breakable>();
        // With destroyMainObject off, breaking only disables the component and the object survives
        // 200 frames.
        crate.destroyMainObject = false;
        crate.Health = 0;
        Play.Frames(200);
        Assert.False(crate == null);
        Assert.False(crate.enabled);
    }

    [Fact]
    public void ABreakableTakesOnePointPerFifthOfASecond()
    {
        Play.Load(1);
        Play.Frames(10);
        Breakable crate = Play.Find("Crate").GetComponent<Breakable>();
        // Of two hits in the same moment only one counts, so 3 drops to 2; after 11 more frames
        // the next hit lands and gives 1.
        crate.Health -= 1;
        crate.Health -= 1;
        Assert.Equal(2, crate.Health);
        Play.Frames(11);
        crate.Health -= 1;
        Assert.Equal(1, crate.Health);
    }

    [Fact]
    public void TheGradeRisesWhenFramesComeSlowly()
    {
        Play.Load(1);
        // 700 steps at the default frame time keep grade 0 and a fixed step of 0.02; 400 slow
        // steps of 0.05 raise the grade to 1 and the fixed step to 0.03.
        Engine.Step(700);
        Assert.Equal(0, PlayerPrefs.GetInt("PerfomanceGrade"));
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Engine.Step(400, 0.05f);
        Assert.Equal(1, PlayerPrefs.GetInt("PerfomanceGrade"));
        Assert.Equal(0.03f, Time.fixedDeltaTime);
        // Reloading the scene must put the fixed step back to 0.02.
        Play.Load(1);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    [Fact]
    public void RadarMapIconCameraAndPropsFollowTheirTargets()
    {
        Play.Load(1);
        Play.Walk(new Vector3(3, 0, 0));
        Play.Frames(1);
        Vector3 player = Play.Player.transform.position;
        Play.Near(player + new Vector3(0, 6.377497f, 0), Play.Find("Radar").transform.position);
        Play.Near(player + new Vector3(-10, 12, 0), Play.Find("Main Camera").transform.position);
        Assert.Equal(15, Vector3.Distance(player, Play.Find("MapIcon").transform.position), 3);
        // With target following switched off, the radar must move to a fixed point rather than
        // stay over the player.
        Play.Click("Radar", "SetTarget", false);
        Play.Frames(1);
        Play.Near(new Vector3(0, 6.377497f, 5), Play.Find("Radar").transform.position);
        Quaternion before = Play.Find("Sign").transform.rotation;
        Play.Frames(50);
        // Over 50 frames the sign's forward vector must turn by 20 degrees about the vertical
        // axis.
        Play.Near(Quaternion.Euler(new Vector3(0, 20, 0)) * (before * new Vector3(0, 0, 1)), Play.Find("Sign").transform.rotation * new Vector3(0, 0, 1));
    }

    [Fact]
    public void TheWorldSpawnsItsPrefabsOneCargoSetAndATexture()
    {
        Play.Load(1);
        Assert.True(Play.Find("Lamp(Clone)"));
        // XOR checks that exactly one of the two vehicles, and below exactly one cargo set, was
        // chosen.
        Assert.True(Play.Find("Car(Clone)") ^ Play.Find("Van(Clone)"));
        Assert.True(Play.Find("Location(Clone)"));
        Assert.True(Play.Find("Boxes").activeInHierarchy ^ Play.Find("Barrels").activeInHierarchy);
        Play.Near(Play.Find("Generator").transform.position + Vector3.up, Play.Find("Barrel(Clone)").transform.position);
        Assert.Equal(Play.Find("Generator").transform, Play.Find("Barrel(Clone)").transform.parent);
        Assert.Contains(Play.Find("Floor").GetComponent<MeshRenderer>().material.name, new[] { "tiles", "planks" });
        // The setup object is expected to remove itself once the world is built.
        Assert.True(UnityEngine.Object.FindObjectOfType<WorldInit>() == null);
    }

    [Fact]
    public void EffectsCleanUpAfterThemselves()
    {
        Play.Load(1);
        Play.Walk(new Vector3(5, 0, 5));
        Play.Frames(2);
        Vector3 lies = Play.Player.target.position;
        Play.Click("Player", "throwSmoke");
        Play.Click("Player", "ThrowShuriken");
        // Killing the target leaves a blood pool where it was standing before the throw.
        Play.Near(lies, Play.Find("BloodPool(Clone)").transform.position);
        Play.Frames(240);
        Assert.True(Play.Find("Blood(Clone)"));
        // Blood outlives 240 frames but is gone by 302, the smoke cloud is gone too, and the pool
        // lasts until 512.
        Play.Frames(62);
        Assert.Null(Play.Find("Blood(Clone)"));
        Assert.True(Play.Find("SmokeCloud(Clone)") == null);
        Assert.True(Play.Find("BloodPool(Clone)"));
        Play.Frames(210);
        Assert.Null(Play.Find("BloodPool(Clone)"));
    }

    [Fact]
    public void ARagdollTakesThePoseOfTheBodyAndFlies()
    {
        Play.Load(1);
        Play.Walk(new Vector3(5, 0, 5));
        Play.Frames(2);
        RagdollLoader body = Play.Player.target.GetComponentInChildren<RagdollLoader>();
        Play.Click("Player", "ThrowShuriken");
        Assert.False(body.gameObject.activeSelf);
        // Index 1 of the ragdoll's transforms is its Hips, the first child below the root; index 2
        // is compared with the body's own to prove the pose was copied.
        Transform hips = body.newModel.GetComponentsInChildren<Transform>()[1];
        Assert.Equal("Hips", hips.name);
        Play.Near(body.transform.GetComponentsInChildren<Transform>()[2].position, body.newModel.GetComponentsInChildren<Transform>()[2].position);
        // The hips are launched at speed 155, checked to three decimal places.
        Assert.Equal(155, hips.GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.Equal(body.transform.parent, body.newModel.transform.parent);
        var ragdoll = new RagdollHelper(body.newModel);
        // A fresh ragdoll is frozen and kinematic without gravity until TurnOn, which must free
        // every body and push it upward from a point below the hips.
        Assert.All(ragdoll.rbs, rb => Assert.True(rb.isKinematic && !rb.useGravity && rb.constraints == RigidbodyConstraints.FreezeAll));
        ragdoll.TurnOn(hips.position - Vector3.up, 100);
        Assert.All(ragdoll.rbs, rb => Assert.True(!rb.isKinematic && rb.useGravity && rb.velocity.y > 0));
    }

    [Fact]
    public void BalanceTablesAndVectorHelpers()
    {
        var shop = new ShopBalance(new[]
        {
            new ShopItemBalance { name = "potion", price = 20, value = 0.5f },
            new ShopItemBalance { name = "potion", price = 99 }
        });
        // When two entries share a name, GetItem returns the first one, price 20, not 99; an
        // unknown name gives null.
        Assert.Equal(20, shop.GetItem("potion").price);
        Assert.Null(shop.GetItem("sword"));
        Assert.Contains("Price:<color=yellow>20</color>", shop.GetItem("potion").ToString());
        Assert.Contains("score:<color=yellow>7</color>", new LevelBalance { index = 1, score = 7 }.ToString());
        var v = new Vector3(1, 2, 3);
        // Each helper keeps only the named components and zeroes the rest, so XZ of (1, 2, 3) is
        // (1, 0, 3).
        Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(0, 2, 0), new Vector3(0, 0, 3), new Vector3(1, 2, 0), new Vector3(1, 0, 3), new Vector3(0, 2, 3), v },
            new[] { v.X(), v.Y(), v.Z(), v.XY(), v.XZ(), v.YZ(), v.XYZ() });
    }
}
