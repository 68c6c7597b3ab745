/*
 * Keeps the player's money, consumables, stat levels, and owned weapons and models. It loads them
 * from PlayerPrefs at Start and writes them all back after each purchase, selection or browse
 * step. Shop buttons call BuyItem, UpgradeStat, BuyWeapon, BuyOrSelectModel and the ChangeWeapon
 * and ChangeModel browsers, each of which spends money only when it covers the price and then
 * pushes the change to the Player-tagged object's playerControl. While ShopIsActive is set, Update
 * redraws the shop's labels and bars from these fields every frame, so the handlers change state
 * and leave the display to Update. ButtonShop pauses time, and ActiveShop toggles the flag and
 * restores time when the shop closes.
 */
using UnityEngine;
using UI = UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
	private static ShopManager instance;    
    public static ShopManager Instance 
    {
        get 
        {
            if(instance==null)
            {
                instance = FindObjectOfType(typeof(ShopManager)) as ShopManager;
            }
            return instance;
        }
    }

    /// <summary>
    /// Coin balance, read from the "money" key with a default of 0. Every purchase here checks
    /// money &gt;= price before subtracting.
    /// </summary>
    public int money;
	
	/// <summary>
	/// Cost of each stat level: level n costs priceUpgrades[n], and a stat whose level equals
	/// priceUpgrades.Length is at its maximum. Example: with 5 entries, a stat at level 2 pays
	/// entry 2 to reach level 3.
	/// </summary>
	public int[] priceUpgrades;
	
	/// <summary>
	/// Indexed by weapon id in parallel with weaponsPrice and weaponsImage. SavePlayerPrefs loops
	/// over weaponsPrice.Length, so this array needs at least that many entries. Index 0 is true
	/// after LoadPlayerPrefs.
	/// </summary>
	public bool[] weaponsBought; 
	public int[] weaponsPrice;
	
	public int healthLvl;
	public int damageLvl;
	public int staminaLvl;
	
	/// <summary>
	/// Weapon being browsed in the shop. It can differ from the equipped playerControl.weaponID
	/// until BuyWeapon equips it.
	/// </summary>
	public int weaponIdInShop;
	
	public bool ShopIsActive = false;
	
	[Header("Items")]
	public int healthPotionAmount;
	public int energyPotionAmount;
	public int smokeBombAmount;
	public int shurikenAmount;
	public UI.Text healthPotionAmountText;
	public UI.Text energyPotionAmountText;
	public UI.Text smokeBombAmountText;
	public UI.Text shurikenAmountText;

	public int healthPotionPrice;
	public int energyPotionPrice;
	public int smokeBombPrice;
	public int shurikenPrice;
	
	[Header("Models")]
	public int modelId;
	/// <summary>
	/// Parallel to modelPrice and modelsSprite, and saved over modelPrice.Length entries. Model 0
	/// is true after LoadPlayerPrefs.
	/// </summary>
	public bool[] modelsBought; 
	public int[] modelPrice;
	public Sprite[] modelsSprite;
	public UI.Image modelImage;
	public UI.Text modelButtonText;	
	public UI.Text modelPriceText;
	public UI.Image modelMoneyIcon;	

	[Header("-----=Image=-----")]
	public Sprite[] weaponsImage;	
	public UI.Image wpImage;
    /// <summary>
    /// These three StatBars receive each stat's level as a fraction of priceUpgrades.Length in
    /// Update.
    /// </summary>
    public StatBar hpImageBar; 
    public StatBar stImageBar; 
    public StatBar dmImageBar; 
	public UI.Image moneyIcon;
	
	[Header("-----=Text=-----")]
	public UI.Text shopMoneyText; 
	public UI.Text gameMoneyText;
    public UI.Text wpPriceText;
	public UI.Text hpPriceText;
	public UI.Text stPriceText;
	public UI.Text dmPriceText;
	public UI.Text btnUpgradeHeath;
	public UI.Text btnUpgradeStamina;
	public UI.Text btnUpgradeDamage;
	public UI.Text btnBuy;
	public UI.Text damageInfo;
	/// <summary>
	/// Filled in Update from the browsed weapon's damage and from its health scaled to 0..10.
	/// </summary>
	public Bar damageBar;
	public Bar healthBar;

	private GameObject player;

	private GameManager gm;
	
	public MissionManager mm;
	
	public Animator anim;
	public GameObject smoke;
	
	public AudioClip ss;
	public AudioClip ss2;
	
	[HideInInspector]
	public int gameMode;
	
	/// <summary>
	/// Opening only raises the flag that makes Update draw the shop; timeScale is left as it is.
	/// </summary>
	public void ActiveShop()
	{
       ShopIsActive = !ShopIsActive;
       // Closing the shop resumes the game that ButtonShop paused.
       if(!ShopIsActive)
       {
          Time.timeScale = 1;
       }
	}

	
	/// <summary>
	/// The mode is written and flushed at once, so it persists even if nothing else saves, but
	/// gameMode itself changes only on the next LoadPlayerPrefs.
	/// </summary>
	public void SelectMod(int mod)
	{
	  PlayerPrefs.SetInt("mode", mod);
	  PlayerPrefs.Save();
	  GetComponent<AudioSource>().PlayOneShot(ss, 0.1f);
	  GetComponent<AudioSource>().PlayOneShot(ss2, 1f);
	}

	/// <summary>
	/// The player has to be found before LoadPlayerPrefs, which reads and drives its playerControl.
	/// </summary>
	void Start()
	{
		gm = GameManager.Instance;
		mm = MissionManager.Instance;
		player = GameObject.FindGameObjectWithTag("Player");
		LoadPlayerPrefs();
	}

	/// <summary>
	/// Restores the saved state and applies the weapon, model and stats to the player. Missing keys
	/// fall back to 0 money, 1 health potion, 1 energy potion, 1 smoke bomb, 2 shurikens, weapon 0,
	/// model 0, mode 0 and level 0 for each stat.
	/// </summary>
	public void LoadPlayerPrefs()
	{
	  money = PlayerPrefs.GetInt("money");
	  gameMode = PlayerPrefs.GetInt("mode", 0);
	  
	  healthPotionAmount = PlayerPrefs.GetInt("healthPotionAmount", 1);
	  energyPotionAmount = PlayerPrefs.GetInt("energyPotionAmount", 1);
	  smokeBombAmount = PlayerPrefs.GetInt("smokeBombAmount", 1);
	  shurikenAmount = PlayerPrefs.GetInt("shurikenAmount", 2);
	   
	  player.GetComponent<playerControl>().weaponID = PlayerPrefs.GetInt("weaponID", 0);
	  player.GetComponent<playerControl>().ChangeWeapon();	

  	  player.GetComponent<playerControl>().modelId = PlayerPrefs.GetInt("modelId", 0);
	  player.GetComponent<playerControl>().ChangeModel();
	  
	  // Ownership flags are stored as 0 or 1 ints under the indexed keys. Index 0 is then forced
	  // true, so the first weapon and the first model count as owned even with no save.
	  for(int i = 0; i < weaponsBought .Length; i++)
	  {
		weaponsBought[i] = PlayerPrefs.GetInt("boughtWeapon" + i) != 0;
	  }
	  weaponsBought[0] = true;
	  
	  for(int i = 0; i < modelsBought .Length; i++)
	  {
		modelsBought[i] = PlayerPrefs.GetInt("modelsBought" + i) != 0;
	  }
	  modelsBought[0] = true;
	  
	  healthLvl = PlayerPrefs.GetInt("healthLvl", 0);
	  damageLvl = PlayerPrefs.GetInt("damageLvl", 0);
	  staminaLvl = PlayerPrefs.GetInt("staminaLvl", 0);
	  playerControl.Instance.LoadStat();
	}
	
	/// <summary>
	/// Writes every persisted field back and flushes to disk. Potion counts, levels and money go
	/// out as plain ints, and ownership goes out as 0 or 1 per index.
	/// </summary>
	public void SavePlayerPrefs()
	{
	  PlayerPrefs.SetInt("money", money);
	  
	  PlayerPrefs.SetInt("healthPotionAmount", healthPotionAmount);
	  PlayerPrefs.SetInt("energyPotionAmount", energyPotionAmount);
	  PlayerPrefs.SetInt("smokeBombAmount", smokeBombAmount);
	  PlayerPrefs.SetInt("shurikenAmount", shurikenAmount);
	  
	  // The saved weapon and model are the ones equipped on playerControl, not the shop's browsing
	  // indices.
	  PlayerPrefs.SetInt("weaponID", player.GetComponent<playerControl>().weaponID);

  	  PlayerPrefs.SetInt("modelId", player.GetComponent<playerControl>().modelId);
	  
  	  for(int i=0; i<weaponsPrice.Length; i++)
  	  {
	    PlayerPrefs.SetInt("boughtWeapon" + i, (weaponsBought[i])? 1 : 0);
      }
  	  for(int i=0; i<modelPrice.Length; i++)
  	  {
	    PlayerPrefs.SetInt("modelsBought" + i, (modelsBought[i])? 1 : 0);
      }
	  
	  PlayerPrefs.SetInt("healthLvl", healthLvl);
	  PlayerPrefs.SetInt("damageLvl", damageLvl);
	  PlayerPrefs.SetInt("staminaLvl", staminaLvl);
	  
	  PlayerPrefs.Save();
	}
	
	public void ButtonShop()
	{
		// The "shop" show call is skipped when no GameManager exists or the level is already won;
		// the pause below still applies.
		if(FindObjectOfType<GameManager>() != null && !GameManager.Instance.isWin)
		{
            GBNHZshow.Instance.Show("shop");
		}
	  // Pauses the game only outside scene 0; ActiveShop restores timeScale when the shop closes.
	  if(Application.loadedLevel > 0)
	  {
	     Time.timeScale = 0;
	  }
	}

	void Update()
	{
	  // The in-game money label is updated only when the loaded scene index is above 0, whether or
	  // not the shop is open.
	  if(Application.loadedLevel > 0)
	  {
	    gameMoneyText.text = money.ToString();
	  }
	
      if(ShopIsActive == true)
	  {
		healthPotionAmountText.text = healthPotionAmount.ToString();
		energyPotionAmountText.text = energyPotionAmount.ToString();
		smokeBombAmountText.text = smokeBombAmount.ToString();
		shurikenAmountText.text = shurikenAmount.ToString();
		
		// These stats come from the weapon being browsed, not the equipped one.
		int damage = player.GetComponent<playerControl>().weapons[weaponIdInShop].damage;
		int health = player.GetComponent<playerControl>().weapons[weaponIdInShop].healthMax;
			
		damageInfo.text = "DAMAGE: " + damage;
		damageBar.Fill = damage;
		
		// A weapon flagged with immunity hides the health bar completely.
		if(player.GetComponent<playerControl>().weapons[weaponIdInShop].immunity)
		{
	       healthBar.gameObject.SetActive(false);
	    }
	    else
	    {
		   healthBar.gameObject.SetActive(true);
		   // Scales weapon health to a 0..10 fill and rounds up. Example: health 51 gives 10, and
		   // health 20 gives ceil(3.92) = 4.
		   healthBar.Fill = Mathf.CeilToInt(health / 51f * 10f);
	    }

	    shopMoneyText.text = money.ToString();
	    // The int level is cast to float before dividing. Example: healthLvl 3 with 5 prices gives
	    // 0.6, not 0.
	    hpImageBar.fillAmount = ((float)healthLvl / priceUpgrades.Length);
	    stImageBar.fillAmount = ((float)staminaLvl / priceUpgrades.Length);
	    dmImageBar.fillAmount = ((float)damageLvl / priceUpgrades.Length);
	    
	    // Below the top level the next price shows and the button reads UPGRADE; at the top the
	    // price hides and the button reads MAX. Stamina and damage repeat this pattern.
	    if(healthLvl < priceUpgrades.Length)
	    {
	      hpPriceText.gameObject.SetActive(true);		
	      hpPriceText.text = "PRICE: " + priceUpgrades[healthLvl];
		  btnUpgradeHeath.text = "UPGRADE";
        }
        else
        {
		  hpPriceText.gameObject.SetActive(false);		
	      hpPriceText.text = " ";
		  btnUpgradeHeath.text = "MAX";
		}
       
        if(staminaLvl < priceUpgrades.Length)
	    {
	      stPriceText.gameObject.SetActive(true);		
	      stPriceText.text = "PRICE: " + priceUpgrades[staminaLvl];
		  btnUpgradeStamina.text = "UPGRADE";
        }
        else
        {
		  stPriceText.gameObject.SetActive(false);		
	      stPriceText.text = " ";
		  btnUpgradeStamina.text = "MAX";
		}
       
        if(damageLvl < priceUpgrades.Length)
	    {
	      dmPriceText.gameObject.SetActive(true);		
	      dmPriceText.text = "PRICE: " + priceUpgrades[damageLvl];	
		  btnUpgradeDamage.text = "UPGRADE";
        }
        else
        {
		  dmPriceText.gameObject.SetActive(false);		
	      dmPriceText.text = " ";
		  btnUpgradeDamage.text = "MAX";
		}
	    
	    
	    // Three button states: an unowned weapon shows its price and BUY; an owned one that is not
	    // equipped shows SELECT; the equipped one shows SELECTED at half alpha on a button that
	    // cannot be pressed.
	    if(!weaponsBought[weaponIdInShop])
	    { 
	      wpPriceText.text = "PRICE: " + weaponsPrice[weaponIdInShop];
		  moneyIcon.gameObject.SetActive(true);
		  btnBuy.text = "BUY";
		  btnBuy.transform.parent.GetComponent<UI.Button>().interactable = true;
		  btnBuy.color = new Color(btnBuy.color.r, btnBuy.color.g, btnBuy.color.b, 1f);
		}
	    else
		{
		  wpPriceText.text = "BOUGHT";
		  moneyIcon.gameObject.SetActive(false);
		  if(weaponIdInShop != player.GetComponent<playerControl>().weaponID)
		  {
		    btnBuy.text = "SELECT";
		    btnBuy.color = new Color(btnBuy.color.r, btnBuy.color.g, btnBuy.color.b, 1f);
		    btnBuy.transform.parent.GetComponent<UI.Button>().interactable = true;
		  }
		  else
		  {
		    btnBuy.text = "SELECTED";
			btnBuy.color = new Color(btnBuy.color.r, btnBuy.color.g, btnBuy.color.b, 0.5f);
		    btnBuy.transform.parent.GetComponent<UI.Button>().interactable = false;
		  }
		}
		
	    // The model button follows the same three states, comparing the browsed modelId against
	    // playerControl.modelId.
	    if(!modelsBought[modelId])
	    { 
	      modelPriceText.text = "PRICE: " + modelPrice[modelId];
		  modelMoneyIcon.gameObject.SetActive(true);
		  modelButtonText.text = "BUY";
		  modelButtonText.transform.parent.GetComponent<UI.Button>().interactable = true;
		  modelButtonText.color = new Color(btnBuy.color.r, btnBuy.color.g, btnBuy.color.b, 1f);
		}
	    else
		{
		  modelPriceText.text = "BOUGHT";
		  modelMoneyIcon.gameObject.SetActive(false);
		  if(modelId != player.GetComponent<playerControl>().modelId)
		  {
		    modelButtonText.text = "SELECT";
		    modelButtonText.color = new Color(btnBuy.color.r, btnBuy.color.g, btnBuy.color.b, 1f);
		    modelButtonText.transform.parent.GetComponent<UI.Button>().interactable = true;
		  }
		  else
		  {
		    modelButtonText.text = "SELECTED";
			modelButtonText.color = new Color(btnBuy.color.r, btnBuy.color.g, btnBuy.color.b, 0.5f);
		    modelButtonText.transform.parent.GetComponent<UI.Button>().interactable = false;
		  }
		}
	  }
	}

	/// <summary>
	/// Ids map to 0 health potion, 1 smoke bomb, 2 energy potion and 3 shuriken, which is not the
	/// order the fields are declared in. Unknown ids and unaffordable buys change nothing. Each
	/// success subtracts the price, adds one item, saves, sends an event string through
	/// LANRIDORFlurry and calls the buy-item show.
	/// </summary>
	public void BuyItem(int id) 
	{
	   switch(id)
	   {
	     case 0: 
	       // Example: with money 30 and a price of 25, money becomes 5 and the count rises by 1;
	       // with money 20, nothing changes.
	       if(money >= healthPotionPrice)
	       {
		     money = money - healthPotionPrice;
	  	     healthPotionAmount = healthPotionAmount + 1;
	  	     SavePlayerPrefs();
			 LANRIDORFlurry.Instance.pSetEventStr("buyHealthPotion");
             GBNHZshow.Instance.Show("buyitem");
		   }
	       break;
	   
	     case 1: 
	       if(money >= smokeBombPrice)
	       {
		     money = money - smokeBombPrice;
	  	     smokeBombAmount = smokeBombAmount + 1;
	  	     SavePlayerPrefs();
			 LANRIDORFlurry.Instance.pSetEventStr("buySmokeBomb");
             GBNHZshow.Instance.Show("buyitem");
		   }
	       break;
	   
	     case 2: 
	       if(money >= energyPotionPrice)
	       {
		     money = money - energyPotionPrice;
	  	     energyPotionAmount = energyPotionAmount + 1;
	  	     SavePlayerPrefs();
			 LANRIDORFlurry.Instance.pSetEventStr("buyEnergyPotion");
             GBNHZshow.Instance.Show("buyitem");
		   }
	       break;
	   
	     case 3: 
	       if(money >= shurikenPrice)
	       {
		     money = money - shurikenPrice;
	  	     shurikenAmount = shurikenAmount + 1;
	  	     SavePlayerPrefs();
			 LANRIDORFlurry.Instance.pSetEventStr("buyShuriken");
             GBNHZshow.Instance.Show("buyitem");
		   }
	       break;
	   }
	}
	
	/// <summary>
	/// Steps the browsed model by side and wraps around the list: with 4 models, 3 + 1 gives 0 and
	/// 0 - 1 gives 3. A step past an end resets to 0 or to the last index, so 3 + 2 also gives 0.
	/// Only the preview sprite changes; the equipped model stays as it is.
	/// </summary>
	public void ChangeModel(int side) 
	{
	    modelId = modelId + side;
		if(modelId >= modelPrice.Length)
		{
		  modelId = 0;
		}
		if(modelId < 0)
		{
		  modelId = modelPrice.Length - 1;
		}
		modelImage.sprite = modelsSprite[modelId];
		SavePlayerPrefs();
	}
	
	/// <summary>
	/// An unowned model is bought and equipped in one step if money covers its price, and an owned
	/// one is only equipped. Both paths save, and too little money does nothing.
	/// </summary>
	public void BuyOrSelectModel() 
	{
	  if(!modelsBought[modelId])
	  {
	    if(money >= modelPrice[modelId])
        {
	      money = money - modelPrice[modelId];
		  playerControl.Instance.modelId = modelId;
		  playerControl.Instance.ChangeModel();
	      modelsBought[modelId] = true;
	      LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Model", "id = " + modelId.ToString());
          GBNHZshow.Instance.Show("buyitem");
	      SavePlayerPrefs();
		}
	  }
	  else
	  {
	    playerControl.Instance.modelId = modelId;
  		playerControl.Instance.ChangeModel();
	    LANRIDORFlurry.Instance.pSetEventKeyVal("Select Model", "id = " + modelId.ToString());
	    SavePlayerPrefs();
	  }
	}
	
	/// <summary>
	/// Starts browsing at the saved "weaponID" (default 0), so weaponsImage and weaponsBought must
	/// cover that id. It sets the first labels; while ShopIsActive is set, Update then replaces
	/// them each frame with its own three-state text.
	/// </summary>
	public void OpenShop() 
	{
	  weaponIdInShop = PlayerPrefs.GetInt("weaponID");
      wpImage.sprite = weaponsImage[weaponIdInShop];
	  
	  if(!weaponsBought[weaponIdInShop])
	  { 
	    wpPriceText.text = "PRICE: " + weaponsPrice[weaponIdInShop];
		moneyIcon.gameObject.SetActive(true);
		btnBuy.text = "BUY";
	  }
	  else
  	  {
	    btnBuy.text = "SELECT";
		wpPriceText.text = "SELECT";
		moneyIcon.gameObject.SetActive(false);
	  }
	  
	  modelImage.sprite = modelsSprite[modelId];
	  
	  if(!modelsBought[modelId])
	  { 
	    modelPriceText.text = "PRICE: " + modelPrice[modelId];
		modelMoneyIcon.gameObject.SetActive(true);
		modelButtonText.text = "BUY";
	  }
	  else
  	  {
	    modelButtonText.text = "SELECT";
		modelPriceText.text = "SELECT";
		modelMoneyIcon.gameObject.SetActive(false);
	  }
	}
	
	/// <summary>
	/// Id 0 is health, 1 is stamina and 2 is damage; other ids do nothing. A stat rises only while
	/// it is below the top level and money covers priceUpgrades at its current level. After
	/// UpdateStats, the health and stamina upgrades also set the current value to healthMaximum or
	/// energyMaximum; damage has no such reset.
	/// </summary>
	public void UpgradeStat(int id)
	{
	  if(id == 0) //health
	  {
	    if(healthLvl < priceUpgrades.Length)
	    {
		  // Example: with priceUpgrades {100, 200, 300}, healthLvl 1 and money 250, the upgrade
		  // pays 200, the level becomes 2 and money drops to 50.
		  if(money >= priceUpgrades[healthLvl])
		  {
		    money = money - priceUpgrades[healthLvl];
		    healthLvl = healthLvl + 1;
  		    SavePlayerPrefs();
	  	    player.GetComponent<playerControl>().UpdateStats();
		    player.GetComponent<playerControl>().healthCurrent = player.GetComponent<playerControl>().healthMaximum;
	        LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade Health", " lvl = " + healthLvl.ToString());
            GBNHZshow.Instance.Show("upgrade");
		  }
		}
	  }
	  else if(id == 1) //stamina
	  {
	    if(staminaLvl < priceUpgrades.Length)
	    {
		  if(money >= priceUpgrades[staminaLvl])
		  {
		    money = money - priceUpgrades[staminaLvl];
		    staminaLvl = staminaLvl + 1;
  		    SavePlayerPrefs();
	  	    player.GetComponent<playerControl>().UpdateStats();
		    player.GetComponent<playerControl>().energyCurrent = player.GetComponent<playerControl>().energyMaximum;
	        LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade Stamina", " lvl = " + staminaLvl.ToString());
            GBNHZshow.Instance.Show("upgrade");
		  }
		}
	  }
	  else if(id == 2) //damage
	  {
	    if(damageLvl < priceUpgrades.Length)
	    {
		  if(money >= priceUpgrades[damageLvl])
		  {
		    money = money - priceUpgrades[damageLvl];
		    damageLvl = damageLvl + 1;
  		    SavePlayerPrefs();
	  	    player.GetComponent<playerControl>().UpdateStats();
	        LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade Damage", " lvl = " + damageLvl.ToString());
            GBNHZshow.Instance.Show("upgrade");
		  }
		}
	  }
	}
	
	/// <summary>
	/// Uses the same wrap-around browsing as ChangeModel, over weaponsPrice.Length entries; only
	/// the preview image changes.
	/// </summary>
	public void ChangeWeapon(int side) 
	{
	    weaponIdInShop = weaponIdInShop + side;
		if(weaponIdInShop >= weaponsPrice.Length)
		{
		  weaponIdInShop = 0;
		}
		if(weaponIdInShop < 0)
		{
		  weaponIdInShop = weaponsPrice.Length - 1;
		}
		wpImage.sprite = weaponsImage[weaponIdInShop];
		SavePlayerPrefs();
	}
	
	/// <summary>
	/// Buying equips the weapon at full health and marks it owned, while an owned weapon is only
	/// equipped. Both paths save, and too little money does nothing.
	/// </summary>
	public void BuyWeapon() 
	{
	  if(!weaponsBought[weaponIdInShop])
	  {
	    if(money >= weaponsPrice[weaponIdInShop])
        {
	      money = money - weaponsPrice[weaponIdInShop];
		  playerControl.Instance.weaponID = weaponIdInShop;
	      // The purchased weapon starts at healthMax before playerControl switches to it.
	      playerControl.Instance.weapons[weaponIdInShop].healthCurrent = playerControl.Instance.weapons[weaponIdInShop].healthMax;
	      // The Game's player loads its wear from this key, so the new weapon's wear is saved too.
	      PlayerPrefs.SetInt("weaponHealth" + weaponIdInShop, playerControl.Instance.weapons[weaponIdInShop].healthMax);
		  playerControl.Instance.ChangeWeapon();
	      // The ownership flag is set before SavePlayerPrefs, so the saved 0 or 1 for this id
	      // includes the purchase.
	      weaponsBought[weaponIdInShop] = true;
	      LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Weapon", "id = " + weaponIdInShop.ToString());
          GBNHZshow.Instance.Show("buyitem");
	      SavePlayerPrefs();
		}
	  }
	  else
	  {
	    playerControl.Instance.weaponID = weaponIdInShop;
		playerControl.Instance.ChangeWeapon();
	    LANRIDORFlurry.Instance.pSetEventKeyVal("Select Weapon", "id = " + weaponIdInShop.ToString());
	    SavePlayerPrefs();
	  }
	}
}
