/*
 * Xunit tests that drive the shop by invoking its methods by name on the Shop object in the menu
 * scene or on GameManager in the game scene, then read money, owned flags, counts, UI texts, bars
 * and PlayerPrefs. Each test reloads a scene and sets money first, so results do not depend on
 * other tests. Later tests also set the expected catalogue sizes: browsing wraps after three
 * weapons and two skins. The restart test relies on SaveStats and a scene reload to show what is
 * written to and read back from storage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Reads the label text of a named object; it assumes the object carries a Text component.
    /// </summary>
    static string Text(string name) { return Play.Find(name).GetComponent<Text>().text; }

    /// <summary>
    /// Reads the whole-number Fill of a named object's Bar component.
    /// </summary>
    static int Fill(string name) { return Play.Find(name).GetComponent<Bar>().Fill; }

    [Fact]
    public void WeaponsAreBrowsedBoughtAndSelected()
    {
        Play.Load(0);
        Play.Shop.money = 300;
        Play.Click("Shop", "ActiveShop");
        Play.Click("Shop", "ChangeWeapon", 1);
        Play.Frames(1);
        Assert.Equal("PRICE: 100", Text("WeaponPrice"));
        Assert.Equal("BUY", Text("BuyWeaponText"));
        Play.Click("Shop", "BuyWeapon");
        Play.Frames(1);
        // Buying weapon 1 for 100 leaves 300 - 100 = 200, equips it, and stores its starting
        // health of 20 under a per-weapon PlayerPrefs key.
        Assert.Equal(200, Play.Shop.money);
        Assert.Equal(1, Play.Player.weaponID);
        Assert.Equal(20, PlayerPrefs.GetInt("weaponHealth1"));
        Assert.True(Play.Find("Bat").activeSelf);
        Assert.False(Play.Find("Fists").activeSelf);
        Assert.Equal("SELECTED", Text("BuyWeaponText"));
        // Stepping back to weapon 0 shows SELECT rather than BUY, so weapon 0 counts as owned;
        // selecting it must not change money.
        Play.Click("Shop", "ChangeWeapon", -1);
        Play.Frames(1);
        Assert.Equal("SELECT", Text("BuyWeaponText"));
        Play.Click("Shop", "BuyWeapon");
        Assert.Equal(200, Play.Shop.money);
        Assert.Equal(0, Play.Player.weaponID);
        Assert.True(Play.Find("Fists").activeSelf);
    }

    [Fact]
    public void SkinsAreBrowsedBoughtAndSelected()
    {
        Play.Load(0);
        Play.Shop.money = 200;
        Play.Click("Shop", "ActiveShop");
        Play.Click("Shop", "ChangeModel", 1);
        Play.Frames(1);
        Assert.Equal("ninja", Play.Find("SkinImage").GetComponent<Image>().sprite.name);
        Assert.Equal("PRICE: 150", Text("SkinPrice"));
        // Weapon health is set by hand here so the next check can prove that buying a skin does
        // not reset weapon state.
        Play.Player.weapons[1].healthCurrent = 5;
        Play.Click("Shop", "BuyOrSelectModel");
        Assert.Equal(50, Play.Shop.money);
        Assert.Equal(5, Play.Player.weapons[1].healthCurrent);
        Assert.Equal(1, Play.Player.modelId);
        Assert.Equal("ninja", Play.Player.model.material.name);
        // With two skins, stepping forward from index 1 wraps to 0, which is already owned, so
        // selecting it costs nothing and money stays at 50.
        Play.Click("Shop", "ChangeModel", 1);
        Play.Click("Shop", "BuyOrSelectModel");
        Assert.Equal(50, Play.Shop.money);
        Assert.Equal("thief", Play.Player.model.material.name);
    }

    [Fact]
    public void ItemsAreBoughtAndSaved()
    {
        Play.Load(0);
        Play.Shop.money = 110;
        // Output captures what the four purchases print, so the analytics event text can be
        // checked after all of them.
        string events = Play.Output(() =>
        {
            for (int id = 0; id < 4; id++) Play.Click("Shop", "BuyItem", id);
        });
        Assert.Equal(0, Play.Shop.money);
        // The 110 starting money must be spent exactly to 0 over items 0 to 3; each count ends one
        // or more above its start, and the shuriken count is also saved to PlayerPrefs.
        Assert.Equal(new[] { 2, 2, 2, 3 }, new[] { Play.Shop.healthPotionAmount, Play.Shop.smokeBombAmount, Play.Shop.energyPotionAmount, Play.Shop.shurikenAmount });
        Assert.Equal(3, PlayerPrefs.GetInt("shurikenAmount"));
        Assert.Contains("event buySmokeBomb", events);
    }

    [Fact]
    public void UpgradesRaiseThePlayerUpToMax()
    {
        Play.Load(1);
        Play.Shop.money = 2000;
        Play.Click("GameManager", "UpgradeStat", 2);
        // The third argument is a precision of three decimal places, since damage is compared as a
        // floating-point value.
        Assert.Equal(11, Play.Player.damage, 3);
        Play.Click("GameManager", "UpgradeStat", 1);
        Assert.Equal(110, Play.Player.energyMaximum);
        // Six health clicks but level stops at 5: the sixth is refused at max and takes no money.
        for (int i = 0; i < 6; i++) Play.Click("GameManager", "UpgradeStat", 0);
        Assert.Equal(5, Play.Shop.healthLvl);
        Assert.Equal(140, Play.Player.healthMaximum);
        Assert.Equal(140, Play.Player.healthCurrent);
        // Worked spend: 50 for damage, 50 for energy, and 750 over five health levels, leaving
        // 1150.
        Assert.Equal(2000 - 50 - 50 - 750, Play.Shop.money);
        Play.Click("GameManager", "ActiveShop");
        Play.Frames(1);
        Assert.Equal("MAX", Text("UpgradeHealthText"));
        Assert.Equal("PRICE: 100", Text("StaminaPrice"));
    }

    [Fact]
    public void ShopScreenPausesTheGameShowsPricesAndBarsAndSetsTheMode()
    {
        Play.Load(1);
        Assert.Contains("ad shop", Play.Output(() => Play.Click("GameManager", "ButtonShop")));
        Play.Click("GameManager", "OpenShop");
        Play.Click("GameManager", "ActiveShop");
        // The panel is forced active so the bars and prices below are refreshed on the next
        // frames.
        Play.Find("ShopPanel").SetActive(true);
        Play.Stick(1, 0);
        Play.Frames(10);
        Assert.Equal(0, Time.timeScale);
        // With timeScale at 0, stick input held for ten frames must not move the player along x.
        Assert.Equal(0, Play.Player.transform.position.x);
        Assert.Equal("PRICE: 50", Text("HealthPrice"));
        Assert.Equal(5, Fill("WeaponDamageBar"));
        // The weapon health bar stays hidden for weapon 0 and appears only once a weapon with
        // health, such as weapon 2, is browsed to.
        Assert.False(Play.Find("WeaponHealthBar").activeSelf);
        Play.Click("GameManager", "ChangeWeapon", 2);
        Play.Frames(1);
        Assert.Equal(20, Fill("WeaponDamageBar"));
        Assert.Equal(6, Fill("WeaponHealthBar"));
        Assert.Contains("sound mode 1", Play.Output(() => Play.Click("GameManager", "SelectMod", 1)));
        Play.Click("GameManager", "ActiveShop");
        Assert.Equal(1, Time.timeScale);
        // Reloading the scene shows that the mode chosen with SelectMod outlives the reload.
        SceneManager.LoadScene(1);
        Play.Frames(1);
        Assert.Equal(1, Play.Shop.gameMode);
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        Play.Load(1);
        Play.Shop.money = 400;
        Play.Click("GameManager", "ChangeWeapon", 1);
        Play.Click("GameManager", "BuyWeapon");
        Play.Click("GameManager", "ChangeModel", 1);
        Play.Click("GameManager", "BuyOrSelectModel");
        Play.Click("GameManager", "BuyItem", 3);
        Play.Click("GameManager", "UpgradeStat", 0);
        Play.Player.Hit(15);
        Play.Player.weapons[1].DamageWeapon();
        Play.Player.SaveStats();
        SceneManager.LoadScene(1);
        Play.Frames(1);
        // Worked spend: 400 minus 100 for the weapon, 150 for the skin, 40 for item 3 and 50 for a
        // health level leaves 60.
        Assert.Equal(400 - 100 - 150 - 40 - 50, Play.Shop.money);
        Assert.Equal(3, Play.Shop.shurikenAmount);
        Assert.Equal(1, Play.Shop.healthLvl);
        Assert.True(Play.Shop.weaponsBought[1]);
        Assert.Equal(1, Play.Player.weaponID);
        Assert.Equal("ninja", Play.Player.model.material.name);
        Assert.Equal(45, Play.Player.healthCurrent);
        // DamageWeapon takes one point off the 20 stored at purchase, and the 19 must be restored
        // after the reload.
        Assert.Equal(19, Play.Player.weapons[1].healthCurrent);
    }

    [Fact]
    public void ShopRefusesWithTooLittleMoneyOrAnUnknownItem()
    {
        Play.Load(0);
        Play.Shop.money = 10;
        Play.Click("Shop", "ChangeWeapon", 1);
        Play.Click("Shop", "BuyWeapon");
        Play.Click("Shop", "ChangeModel", 1);
        Play.Click("Shop", "BuyOrSelectModel");
        Play.Click("Shop", "BuyItem", 0);
        // Index 9 is not a known item and must be ignored without throwing or charging.
        Play.Click("Shop", "BuyItem", 9);
        Play.Click("Shop", "UpgradeStat", 0);
        // With only 10 money every purchase above is refused, so money, owned flags, the potion
        // count of 1 and the health level all keep their starting values.
        Assert.Equal(10, Play.Shop.money);
        Assert.False(Play.Shop.weaponsBought[1]);
        Assert.False(Play.Shop.modelsBought[1]);
        Assert.Equal(1, Play.Shop.healthPotionAmount);
        Assert.Equal(0, Play.Shop.healthLvl);
        Assert.Equal(0, Play.Player.weaponID);
    }

    [Fact]
    public void BrowsingWrapsAtBothEnds()
    {
        Play.Load(0);
        // Stepping back from weapon 0 wraps to the last index, 2, and stepping forward from there
        // wraps back to 0; skins wrap the same way between 0 and 1.
        Play.Click("Shop", "ChangeWeapon", -1);
        Assert.Equal(2, Play.Shop.weaponIdInShop);
        Play.Click("Shop", "ChangeWeapon", 1);
        Assert.Equal(0, Play.Shop.weaponIdInShop);
        Play.Click("Shop", "ChangeModel", -1);
        Assert.Equal(1, Play.Shop.modelId);
        Play.Click("Shop", "ChangeModel", 1);
        Assert.Equal(0, Play.Shop.modelId);
    }
}
