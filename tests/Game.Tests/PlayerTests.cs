/*
 * Drives the player through the stick, attacks and combos, targeting, police calls, wearing and
 * breaking weapons, smoke bombs, shurikens, potions, theft, death and the HUD bars. Each test
 * starts with Play.Load on scene 1, so the guard order and positions are the same on every run.
 * The asserted numbers follow from the scene's starting values, traced in the comments below:
 * health 40, energy 100, and one smoke bomb, two shurikens and one potion of each kind.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Reads the fill of the named StatBar.
    /// </summary>
    static float Fill(string name) { return Play.Find(name).GetComponent<StatBar>().fillAmount; }

    /// <summary>
    /// Guards and police are the bots that are neither peaceful nor allies. The tests index them in
    /// find order.
    /// </summary>
    static AiController[] Guards() { return System.Array.FindAll(UnityEngine.Object.FindObjectsOfType<AiController>(), ai => !ai.isPeaceful && !ai.isAlly); }

    [Fact]
    public void TheStickMovesAndTurnsThePlayer()
    {
        Play.Load(1);
        // Thirty frames of stick to the right and ten at rest leave the player at (2,0,0). It then
        // faces +x: its forward (0,0,1), turned by its rotation, is (1,0,0).
        Play.Stick(1, 0);
        Play.Frames(30);
        Play.Stick(0, 0);
        Play.Frames(10);
        Play.Near(new Vector3(2, 0, 0), Play.Player.transform.position);
        Play.Near(new Vector3(1, 0, 0), Play.Player.transform.rotation * new Vector3(0, 0, 1));
    }

    [Fact]
    public void AttacksCostEnergyAndChainCombos()
    {
        Play.Load(1);
        Animator anim = Play.Player.anim;
        // A fist attack costs 10 of 100 energy. The attack button stays disabled until the Model's
        // endAttack event.
        Play.Click("Player", "AttackF");
        Assert.Equal(90, Play.Player.energyCurrent);
        Assert.False(Play.Find("AttackButton").GetComponent<Button>().interactable);
        Play.Click("Model", "endAttack");
        Assert.True(Play.Find("AttackButton").GetComponent<Button>().interactable);
        Assert.False(Play.Player.isAttack);
        Play.Shop.money = 100;
        // ChangeWeapon 1 followed by BuyWeapon buys weapon 1 with the 100 money set above.
        Play.Click("GameManager", "ChangeWeapon", 1);
        Play.Click("GameManager", "BuyWeapon");
        int[] combos = new int[4];
        for (int i = 0; i < 4; i++)
        {
            Play.Click("Player", "AttackF");
            combos[i] = anim.GetInteger("combo");
        }
        // The combo runs 1, 2, then back to 0, so the fourth attack starts again at 1.
        Assert.Equal(new[] { 1, 2, 0, 1 }, combos);
        Assert.Equal(1, anim.GetInteger("attackId"));
        // Weapon 1 attacks cost 15, so four of them take 90 down to 30 and two more reach 0.
        Assert.Equal(30, Play.Player.energyCurrent);
        Play.Click("Player", "AttackF");
        Play.Click("Player", "AttackF");
        Assert.Equal(0, Play.Player.energyCurrent);
        // An attack at 0 energy is refused: the energy stays 0 and the combo resets to 0.
        Play.Click("Player", "AttackF");
        Assert.Equal(0, Play.Player.energyCurrent);
        Assert.Equal(0, anim.GetInteger("combo"));
    }

    [Fact]
    public void TheNearestEnemyIsTargetedAndACustomerCallsThePolice()
    {
        Play.Load(1);
        Play.Walk(new Vector3(0, 0, 2));
        Play.Frames(2);
        // At (0,0,2) the nearest enemy is the second guard in find order.
        Assert.Equal(Guards()[1].transform, Play.Player.target);
        Play.Walk(new Vector3(-7, 0, -7));
        Play.Frames(2);
        // Near (-7,0,-7) a customer calls the police. The third guard turns aggressive and does
        // not stand where the first guard stands.
        AiController police = Guards()[2];
        Assert.True(police.isAgressive);
        Assert.NotEqual(Guards()[0].transform.position, police.transform.position);
    }

    [Fact]
    public void ThePoliceAreCalledAgainOnlyOnceTheCalledGuardIsGone()
    {
        Play.Load(1);
        Play.Walk(new Vector3(-7, 0, -7));
        Play.Walk(new Vector3(0, 0, 0));
        Play.Walk(new Vector3(-7, 0, -7));
        // Leaving and coming back while the called guard lives calls no one new, so there are
        // still three guards.
        Assert.Equal(3, Guards().Length);
        Play.Frames(250);
        // After 250 frames the called police have come, and seven attack events kill it. Two
        // hundred sixty frames later it is gone, leaving two guards, and the next visit calls a
        // new one, making three again.
        for (int i = 0; i < 7; i++) Play.Click("Model", "Attack");
        Play.Frames(260);
        Assert.Equal(2, Guards().Length);
        Play.Walk(new Vector3(0, 0, 0));
        Play.Walk(new Vector3(-7, 0, -7));
        Assert.Equal(3, Guards().Length);
    }

    [Fact]
    public void AWornWeaponBreaksAndTheThiefFallsBackToTheFists()
    {
        Play.Load(1);
        Play.Shop.money = 100;
        Play.Click("GameManager", "ChangeWeapon", 1);
        Play.Click("GameManager", "BuyWeapon");
        // Each landed hit costs the weapon 1 health, so with 2 the first hit leaves 1 and the
        // second breaks it.
        Play.Player.weapons[1].healthCurrent = 2;
        Play.Walk(new Vector3(9, 0, 9));
        Play.Frames(2);
        Play.Click("Model", "Attack");
        Assert.Equal(1, Play.Player.weapons[1].healthCurrent);
        Play.Frames(1);
        // A weapon health of 1 shows as a 0.05 fill on the wear bar.
        Assert.Equal(0.05f, Play.Find("WeaponWear").GetComponent<Image>().fillAmount);
        Play.Click("Model", "Attack");
        // Breaking the weapon unbuys it and switches the player to the fists, weapon 0, storing
        // that id in PlayerPrefs as well.
        Assert.False(Play.Shop.weaponsBought[1]);
        Assert.Equal(0, Play.Player.weaponID);
        Assert.Equal(0, PlayerPrefs.GetInt("weaponID"));
        Assert.True(Play.Find("Fists").activeSelf);
        Play.Frames(1);
        // One frame after the break, the WeaponBroken text has faded in to nearly full alpha.
        Assert.InRange(Play.Find("WeaponBroken").GetComponent<Text>().color.a, 0.9f, 1);
    }

    [Fact]
    public void ABrokenWeaponFallsBackToTheNearestOwnedOne()
    {
        Play.Load(1);
        Play.Shop.money = 350;
        for (int id = 1; id <= 2; id++)
        {
            // ChangeWeapon 1 moves the selection on by one, so the two passes buy weapons 1 and 2
            // out of the 350 money. The loop variable itself is not read.
            Play.Click("GameManager", "ChangeWeapon", 1);
            Play.Click("GameManager", "BuyWeapon");
        }
        Play.Player.weapons[2].healthCurrent = 1;
        Play.Player.weapons[2].DamageWeapon();
        // Breaking weapon 2 falls back to weapon 1, the nearest owned one, and breaking weapon 1
        // then falls back to 0.
        Assert.Equal(1, Play.Player.weaponID);
        Play.Player.weapons[1].healthCurrent = 1;
        Play.Player.weapons[1].DamageWeapon();
        Assert.Equal(0, Play.Player.weaponID);
        Play.Player.weapons[0].DamageWeapon();
        // The fists wear down to 0 health but stay bought.
        Assert.Equal(0, Play.Player.weapons[0].healthCurrent);
        Assert.True(Play.Shop.weaponsBought[0]);
    }

    [Fact]
    public void ASmokeBombHidesTheThiefForSixSeconds()
    {
        Play.Load(1);
        Play.Shop.money = 150;
        // ChangeModel 1 and BuyOrSelectModel buy the second model with the 150 money. Its smoke
        // bomb swaps the material to the one named invisible.
        Play.Click("GameManager", "ChangeModel", 1);
        Play.Click("GameManager", "BuyOrSelectModel");
        Play.Click("Player", "throwSmoke");
        Play.Frames(1);
        // One frame after the throw, the only bomb is used, the player is immune and the cloud is
        // in the scene.
        Assert.Equal(0, Play.Shop.smokeBombAmount);
        Assert.True(Play.Player.isImmunity);
        Assert.Equal("invisible", Play.Player.model.material.name);
        Assert.NotNull(Play.Find("SmokeCloud(Clone)"));
        // After 310 more frames the immunity has ended, the ninja material is back and the cloud
        // has been destroyed.
        Play.Frames(310);
        Assert.False(Play.Player.isImmunity);
        Assert.Equal("ninja", Play.Player.model.material.name);
        Assert.Null(Play.Find("SmokeCloud(Clone)"));
    }

    [Fact]
    public void ImmunityRefusesASecondSmokeAndBlocksHits()
    {
        Play.Load(1);
        Play.Shop.smokeBombAmount = 2;
        Play.Click("Player", "throwSmoke");
        Play.Frames(1);
        // The second bomb is refused while the player is immune, so one of the two stays. Hit(10)
        // leaves health at its full 40.
        Play.Click("Player", "throwSmoke");
        Play.Player.Hit(10);
        Assert.Equal(1, Play.Shop.smokeBombAmount);
        Assert.Equal(40, Play.Player.healthCurrent);
    }

    [Fact]
    public void AShurikenHitsTheTargetFromAfar()
    {
        Play.Load(1);
        Play.Walk(new Vector3(5, 0, 5));
        // From (5,0,5) the targeted guard can be hit: the throw uses one of the two shurikens and
        // kills it, and the count of 1 is saved to PlayerPrefs.
        Play.Frames(2);
        AiController guard = Play.Player.target.GetComponent<AiController>();
        Play.Click("Player", "ThrowShuriken");
        Assert.Equal(1, Play.Shop.shurikenAmount);
        Assert.True(guard.died);
        Assert.Equal(1, PlayerPrefs.GetInt("shurikenAmount"));
    }

    [Fact]
    public void AShurikenIsKeptWhenSomethingStandsInTheWay()
    {
        Play.Load(1);
        Play.Walk(new Vector3(0, 0, 2));
        Play.Frames(2);
        // At (0,0,2) the throw is not made: both shurikens are kept and the target lives.
        Play.Click("Player", "ThrowShuriken");
        Assert.Equal(2, Play.Shop.shurikenAmount);
        Assert.False(Play.Player.target.GetComponent<AiController>().died);
    }

    [Fact]
    public void PotionsRestoreHealthAndEnergyAndArePickedUp()
    {
        Play.Load(1);
        // Hit(30) leaves 10 of 40. The potion pauses the game (timeScale 0) and shows its screen
        // while the frames keep stepping.
        Play.Player.Hit(30);
        Play.Click("Player", "drinkPotion");
        Play.Frames(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Find("HealthPackScreen").activeSelf);
        Assert.True(Play.Find("HealthIcon").activeSelf);
        Assert.False(Play.Find("GameWindow").activeSelf);
        Play.Frames(160);
        // The potion adds 20, so health goes from 10 to 30. The game is unpaused and the potion
        // count falls from 1 to 0.
        Assert.Equal(30, Play.Player.healthCurrent, 1);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Find("HealthPackScreen").activeSelf);
        Assert.Equal(0, Play.Shop.healthPotionAmount);
        Play.Click("Player", "AttackF");
        // One attack takes energy to 90, and the energy potion brings it back to 100.
        Play.Click("Player", "drinkPotionEnergy");
        Play.Frames(160);
        Assert.Equal(100, Play.Player.energyCurrent, 1);
        Assert.Equal(0, Play.Shop.energyPotionAmount);
        // The potion lying at (8,0,8) is picked up, so the count goes from 0 back to 1.
        Play.Walk(new Vector3(8, 0, 8));
        Play.Frames(2);
        Assert.Null(Play.Find("HealthPotion(Clone)"));
        Assert.Equal(1, Play.Shop.healthPotionAmount);
    }

    [Fact]
    public void APotionIsRefusedWhenTheStatIsFull()
    {
        Play.Load(1);
        // With health and energy full, both potions are refused. The counts stay at 1 and the game
        // is not paused.
        Play.Click("Player", "drinkPotion");
        Play.Click("Player", "drinkPotionEnergy");
        Assert.Equal(1, Play.Shop.healthPotionAmount);
        Assert.Equal(1, Play.Shop.energyPotionAmount);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StealingTheTreasurePaysAndCountsForTheMission()
    {
        Play.Load(1, 3);
        Play.Walk(new Vector3(-5, 0, 0));
        // With seed 3 the treasure is at (-5,0,0). After 60 frames the theft bar is 40 to 70
        // percent full, and within 100 more frames it pays 15 with a coin sound.
        Play.Frames(60);
        Assert.True(Play.Find("Theft").activeSelf);
        Assert.InRange(Fill("ThieveBar"), 0.4f, 0.7f);
        string sounds = Play.Output(() => Play.Frames(100));
        Assert.Contains("sound coins 1", sounds);
        Assert.Equal(15, Play.Shop.money);
        Assert.Equal(15, PlayerPrefs.GetInt("money"));
        // The stolen treasure in slot 1 is destroyed, and the mission moves on to killing the
        // police.
        Assert.True(UnityEngine.Object.FindObjectOfType<MissionContainer>().thievePositions[1] == null);
        Assert.Equal("KILL THE POLICE", Play.Find("Mission").GetComponent<Text>().text);
    }

    [Fact]
    public void DeathOpensTheLoseWindowAndANewLifeClosesIt()
    {
        Play.Load(1);
        Play.Walk(new Vector3(9, 0, 9));
        for (int i = 0; i < 4; i++) Play.Click("Guard(Clone)", "Attack");
        // Four guard attack events at 10.4 each take 41.6 from 40, leaving -1.6, so the player
        // dies.
        Assert.Equal(40 - 4 * 10.4f, Play.Player.healthCurrent, 3);
        Play.Frames(1);
        Assert.True(Play.Find("LoseWindow").activeSelf);
        Assert.False(Play.Find("GameWindow").activeSelf);
        Assert.False(Play.Player.enabled);
        Play.Click("Player", "NewLife");
        Play.Frames(1);
        // NewLife brings the player back with 20 health, closes the lose window and enables the
        // player again.
        Assert.Equal(20, Play.Player.healthCurrent);
        Assert.False(Play.Find("LoseWindow").activeSelf);
        Assert.True(Play.Player.enabled);
    }

    [Fact]
    public void HudBarsShowHealthEnergyAndImmunity()
    {
        Play.Load(1);
        Play.Player.Hit(10);
        Play.Click("Player", "AttackF");
        Play.Click("Player", "throwSmoke");
        Play.Frames(1);
        // Health 30 of 40 fills 0.75. Energy 90 of 100, after a frame of regaining, fills 0.9 to
        // 0.91. The immunity has only just begun, and the single smoke bomb is spent.
        Assert.Equal(0.75f, Fill("HealthBar"));
        Assert.InRange(Fill("EnergyBar"), 0.9f, 0.91f);
        Assert.InRange(Fill("ImmunityBar"), 0.99f, 1);
        Assert.Equal("0", Play.Find("SmokeBombs").GetComponent<Text>().text);
    }

    [Fact]
    public void AStatBarBlinksBelowAQuarter()
    {
        Play.Load(1);
        // Samples the fader's alpha over 15 frames and counts it as a blink when the alpha dips
        // below 0.2 and rises above 0.8.
        bool Blinks(string bar)
        {
            Image fader = Play.Find(bar + "Fader").GetComponent<Image>();
            float least = 1, most = 0;
            for (int i = 0; i < 15; i++)
            {
                Play.Frames(1);
                least = System.Math.Min(least, fader.color.a);
                most = System.Math.Max(most, fader.color.a);
            }
            return least < 0.2f && most > 0.8f;
        }
        // Hit(35) leaves 5 of 40, under a quarter, which is 10.
        Play.Player.Hit(35);
        Assert.True(Blinks("HealthBar"));
        // The potion hides the HUD mid-blink; the next drop blinks again.
        Play.Click("Player", "drinkPotion");
        // After 200 frames the potion has taken health from 5 to 25 and the fader sits at full
        // alpha. Hit(20) then takes health back to 5.
        Play.Frames(200);
        Assert.Equal(1, Play.Find("HealthBarFader").GetComponent<Image>().color.a);
        Play.Player.Hit(20);
        Assert.True(Blinks("HealthBar"));
        // Energy climbs back above a quarter, ending the blink; the next drop blinks again.
        for (int i = 0; i < 8; i++)
        {
            // Eight fist attacks at 10 each take energy from 100 to about 20, under a quarter,
            // which is 25.
            Play.Click("Player", "AttackF");
            Play.Click("Model", "endAttack");
        }
        Assert.True(Blinks("EnergyBar"));
        // Energy regained over 300 frames climbs back above a quarter, ending the blink. One more
        // attack then takes it under a quarter again.
        Play.Frames(300);
        Assert.Equal(1, Play.Find("EnergyBarFader").GetComponent<Image>().color.a);
        Play.Click("Player", "AttackF");
        Assert.True(Blinks("EnergyBar"));
    }
}
