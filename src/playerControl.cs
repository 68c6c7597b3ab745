/*
 * Drives the player character: joystick movement in FixedUpdate, and per-frame theft progress,
 * smoke immunity, death checks and HUD refresh in Update. Stat maxima come from ShopManager
 * upgrade levels, while current health and weapon durability persist through PlayerPrefs via
 * SaveStats and LoadStat. UI buttons call the attack, shuriken, smoke and potion methods, which
 * spend ShopManager stock and save it at once. Trigger colliders start thefts, open doors and
 * collect potions. Death disables the component, which stops its Update and FixedUpdate until
 * NewLife enables it again.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using FyberPlugin;
using Analytics;

public class playerControl : MonoBehaviour {

	private static playerControl instance;
	/// <summary>
	/// Found lazily on first access and cached; stays null if no playerControl exists in the scene.
	/// </summary>
	public static playerControl Instance{
		get{
			if (instance == null) {
				instance = FindObjectOfType<playerControl>();
			}
			return instance;
		}
	}

	public GameManager gc;
	public Joystick joy;

	public LayerMask raycastMask;
	
	private CharacterController controller;

	private Vector3 moveDirection;
	private Quaternion playerRot;
	private float joyXsin;
	private float joyYsin;

	/// <summary>
	/// Unused by the shown code.
	/// </summary>
	private int focusY = 0;

	public bool isImmunity = false;

	[Header ("-----=Stats=-----")]
	public float healthCurrent;
	public float healthMaximum;
	public float energyCurrent;
	public float energyMaximum;
	public float damage;
	[Header ("-----=Weapon=-----")]
	public int weaponID = 0;
	public WeaponInfo[] weapons;

	public Animator anim;
	public HumanBodyBones weaponHand;
	public Transform target;
	public UnityEngine.UI.Image weaponHealthBar;
	public UnityEngine.UI.Text weaponBreakText;
	public UnityEngine.UI.Button buttonShuriken;
	public bool isThrow = false;
	[Header ("Models")]
	public int modelId;
	public Material[] modelsSprite;
	[Header ("-----=Game UI=-----")]
	public StatBar healthBar;
	public StatBar enegryBar, immunityBar, thieveBar;
	public GameObject loseWindow;
	public GameObject gameWindow;
	public UnityEngine.UI.Text smokeAmountText;
	public UnityEngine.UI.Text healthPotionAmountText;
	public UnityEngine.UI.Text energyPotionAmountText;
	public UnityEngine.UI.Text shurikenAmountText;

	public bool isAttack = false;

	private float attackTimer;

	public ShopManager shp;
	private Vector3 bloodPos;

	public GameObject blood, smoke, heal, nLife;

	/// <summary>
	/// Seconds of theft work left, counting down at 3 per second. The full value of 8 therefore
	/// takes about 2.7 seconds, and UpdateUI divides by 8 for the bar.
	/// </summary>
	public float thieveTimer = 8;
	public GameObject thieveObj;
	public bool isThieved = false;

	/// <summary>
	/// Set to 6 by throwSmoke and counted down in Update; UpdateUI divides by 6 for the bar.
	/// </summary>
	public float immunityTimer;
	public UnityEngine.UI.Text addedMoney;
	private Coroutine addedMoneyCoroutine;
	public ParticleSystem smokeEffect;
	public SkinnedMeshRenderer model;
	public Material dif, invs;
	public attackCollider atCol;
	public Transform shadow;

	public GameObject fightNearby;

	/// <summary>
	/// The theft spot entered last, set in OnTriggerEnter and cleared once its theft completes.
	/// </summary>
	private GameObject targObj;
	private float y;
	private float ta;

	void Start () {
		gc = GameManager.Instance;
		shp = ShopManager.Instance;
		controller = GetComponent<CharacterController> ();
		anim = GetComponentInChildren<Animator> ();
		atCol = anim.GetComponent<attackCollider>();
		// Maxima must be set before LoadStat, because LoadStat falls back to the current values
		// when nothing is saved. For example, healthLvl 0 gives 40 and staminaLvl 3 gives 130.
		healthMaximum = 40 + 20 * shp.healthLvl;
		energyMaximum = 100 + 10 * shp.staminaLvl;
		damage = 10 * (1 + (float)shp.damageLvl/10);
		healthCurrent = healthMaximum;
		energyCurrent = energyMaximum;
		y = transform.position.y;
		LoadStat ();
	}

	public void UpdateStats ()
	{
		// The same formulas as Start: healthLvl 2 gives 80 and damageLvl 5 gives 15. Current health
		// and energy are not changed or clamped here.
		healthMaximum = 40 + 20 * shp.healthLvl;
		energyMaximum = 100 + 10 * shp.staminaLvl;
		damage = 10 * (1 + (float)shp.damageLvl / 10);
	}

	void Update () 
	{

		// Shurikens need a target and are blocked while a melee attack runs.
		buttonShuriken.interactable = target && !isAttack;

		// Theft only progresses within 2 units of the spot, so stepping away pauses the countdown
		// without resetting it.
		if (thieveTimer > 0 && targObj != null) {
			if (Vector3.Distance (transform.position, targObj.transform.position) < 2) {
				thieveObj.SetActive (true);
				thieveTimer -= (Time.deltaTime * 3);
			} else {
				thieveObj.SetActive (false);
			}
		} else if (targObj != null) {
			targObj.SetActive (false);
			Destroy (targObj, 0.1f);
			targObj = null;
			thieveObj.SetActive (false);
			isThieved = false;
			AddMoney (15);
			shp.SavePlayerPrefs ();
			gc.PlaySound (11, 1);
			Mission.Progress (TaskType.Steal, 1);
		} else {
			// With no spot held, the timer is kept full for the next theft.
			thieveTimer = 8;
		}

		// immunityTimer counts down in seconds. When it ends, the chosen skin and smoke state are
		// restored exactly once.
		if (immunityTimer > 0) {
			immunityTimer -= Time.deltaTime;
			isImmunity = true;
		} else if (isImmunity){
			isImmunity = false;
			ChangeModel ();
			smokeEffect.enableEmission = false;
		}

		UpdateAnimation ();
		UpdateUI ();


		// While attacking, the player turns toward the target on the horizontal plane only,
		// because the look point uses the player's own height.
		if (isAttack && target != null) {
			Vector3 lookPos = new Vector3 (target.transform.position.x, transform.position.y, target.transform.position.z);
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (lookPos - transform.position), Time.deltaTime * 8);
		}

	}

	void FixedUpdate ()
	{
		UpdateMove ();
	}

	public void AddMoney (int count)
	{
		// Money is added through a fresh ShopManager lookup, not through shp.
		FindObjectOfType<ShopManager> ().money += count;
		// Only one fade runs at a time, so a new gain restarts the label instead of two coroutines
		// fighting over its colour.
		if (addedMoneyCoroutine != null) {
			StopCoroutine (addedMoneyCoroutine);
		}
		addedMoneyCoroutine = StartCoroutine (ShowAddedMoney (count));
	}

	IEnumerator ShowAddedMoney (int count)
	{
		addedMoney.text = "+" + count;
		Color color = Color.white;
		addedMoney.color = color;
		// Alpha drops by 0.3 per second from 1, so the label fades in about 3.3 seconds.
		while (addedMoney.color.a > 0) {
			yield return 0;
			color.a -= Time.deltaTime * 0.3f;
			addedMoney.color = color;
		}
	}

	void UpdateMove ()
	{
		// Input axes are scaled down to at most 1/15 unit per axis for each FixedUpdate step.
		moveDirection = new Vector3 (CrossPlatformInputManager.GetAxis ("Horizontal"), 0, CrossPlatformInputManager.GetAxis ("Vertical")) / 15;

		if(controller != null)
			controller.Move(moveDirection);
		else Move(moveDirection);
		// Skipping a zero direction avoids a LookRotation of a zero vector and keeps the last
		// facing when the stick is released.
		if (moveDirection != Vector3.zero) {
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (moveDirection), Time.deltaTime * 10);
		}
	}

	void Move(Vector3 direction)
	{

	}

	void UpdateUI()
	{
		healthBar.fillAmount = healthCurrent / healthMaximum;
		enegryBar.fillAmount = energyCurrent / energyMaximum;
		// Shows durability as a ratio of the selected weapon only, for example 30 of 60 gives 0.5.
		weaponHealthBar.fillAmount = (float)weapons [weaponID].healthCurrent / weapons [weaponID].healthMax;
		immunityBar.fillAmount = immunityTimer / 6;
		thieveBar.fillAmount = thieveTimer / 8;
		healthPotionAmountText.text = shp.healthPotionAmount.ToString ();
		smokeAmountText.text = shp.smokeBombAmount.ToString ();
		energyPotionAmountText.text = shp.energyPotionAmount.ToString ();
		shurikenAmountText.text = shp.shurikenAmount.ToString ();

		// Energy regenerates at 2 points per second and is clamped to the maximum once reached.
		if (energyCurrent < energyMaximum) {
			energyCurrent += Time.deltaTime * 2;
		} else {
			energyCurrent = energyMaximum;
		}
	}

	public void AttackF()
	{
		// Nothing happens unless there is enough energy for the weapon's cost, which is deducted
		// only when the attack starts.
		if (energyCurrent >= weapons [weaponID].enegryCount) {
			anim.SetInteger ("attackId", (int)weapons [weaponID].weaponClass);
			isAttack = true;
			atCol.btnAttack.interactable = false;
			anim.SetTrigger ("isAttack");
			energyCurrent -= weapons [weaponID].enegryCount;
			// Weapon class sets how many combo steps cycle. Class 1 steps 0, 1, 2, 0; class 2
			// steps 0, 1, 0; class 0 stays at 0. An unlisted class leaves comboMax at 0, so combo
			// resets to 0.
			int comboMax = 0;
			switch (anim.GetInteger ("attackId")) {
			case 0:
				comboMax = 1;
				break;
			case 1:
				comboMax = 3;
				break;
			case 2:
				comboMax = 2;
				break;
			}
			int cmb = anim.GetInteger ("combo");
			if (cmb + 1 >= comboMax) {
				cmb = 0;
			} else {
				cmb++;
			}
			anim.SetInteger ("combo", cmb);
		}
	}	

	public void throwSmoke()
	{
		// A bomb can't be used while already immune, so the 6 second window is not extended.
		if (!isImmunity && shp.smokeBombAmount > 0) {
			smokeEffect.enableEmission = true;
			// The invisible material stays until Update sees immunity end and ChangeModel restores
			// the chosen skin.
			model.material = invs;
			GameObject smoke2 = Instantiate (smoke, transform.position, Quaternion.identity);
			gc.PlaySound (4, 1);
			gc.PlaySound (5, 0.2f);
			Destroy (smoke2, 8);
			anim.SetTrigger ("isDrop");
			immunityTimer = 6;
			shp.smokeBombAmount--;
			shp.SavePlayerPrefs ();
		}
	}

	public void ThrowShuriken()
	{
		if (shp.shurikenAmount > 0 && target) {
			Debug.DrawRay (transform.position + Vector3.up, target.transform.position - transform.position + Vector3.up, Color.magenta, 0.1f);
			RaycastHit hit;
			// The ray starts 1 unit above the player, and the throw happens only if the first
			// collider hit is the target itself, so anything in between blocks it.
			if(Physics.Raycast (transform.position + Vector3.up, target.transform.position - transform.position + Vector3.up, out hit, Mathf.Infinity))
			{
				Debug.Log(hit.collider.gameObject.name);
				if (hit.collider.transform == target) {
					Vector3 lookPos = new Vector3 (target.transform.position.x, transform.position.y, target.transform.position.z);
					transform.rotation = Quaternion.LookRotation (lookPos - transform.position);
					anim.SetInteger ("attackId", 1);
					isThrow = true;
					anim.SetTrigger ("isAttack");
					shp.shurikenAmount--;
					// Damage swaps the weapon's damage for a flat 150. For example, weapon damage
					// 20 and player damage 15 give 145.
					target.GetComponent<AiController> ().Hit (150-weapons[weaponID].damage+damage);
					shp.SavePlayerPrefs ();

				}
			}
		}
	}

	public void drinkPotion()
	{
		// A potion is only used when health is below maximum, so a full bar never wastes one.
		if (shp.healthPotionAmount > 0 && healthCurrent < healthMaximum) {
			StartCoroutine (DrinkCoroutine (true, true));
			shp.healthPotionAmount--;
			gc.PlaySound (9, 1);
			gc.PlaySound (10, 3);
			anim.SetTrigger ("isDrink");
			shp.SavePlayerPrefs ();
		}
	}
	public void drinkPotionEnergy()
	{
		if (shp.energyPotionAmount > 0 && energyCurrent < energyMaximum) {
			StartCoroutine (DrinkCoroutine (false, false));
			shp.energyPotionAmount--;
			gc.PlaySound (9, 1);
			gc.PlaySound (10, 3);
			anim.SetTrigger ("isDrink");
			shp.SavePlayerPrefs ();
		}
	}

	/// <summary>
	/// isHealth selects which stat is restored and hp selects which panel HealthPackScreen shows.
	/// Both energy calls pass false for both.
	/// </summary>
	IEnumerator DrinkCoroutine(bool isHealth, bool hp)
	{
		// The game is paused while drinking, so timing uses realtimeSinceStartup, which keeps
		// advancing when timeScale is 0.
		Time.timeScale = 0;
		UIController.Instance.HealthPackScreen (true, hp);
		BlurOptimized blur = Camera.main.GetComponent<BlurOptimized> ();
		if (blur != null) {
			blur.enabled = true;
			blur.blurSize = 2;
		}
		if (isHealth) {
			// Restores half the maximum, capped. For example, 30 of 80 aims at 70, while 60 of 80
			// aims at 80 instead of 100.
			float target = healthCurrent + 50 * healthMaximum / 100;
			if (target > healthMaximum) {
				target = healthMaximum;
			}
			// Over 3 real seconds the Lerp factor grows from 0 toward 1, so the value eases toward
			// the target each frame.
			for (float t = Time.realtimeSinceStartup + 3; t > Time.realtimeSinceStartup;) {
				healthCurrent = Mathf.Lerp (healthCurrent, target, 1 - (t - Time.realtimeSinceStartup) / 3);
				UIController.Instance.HealthPackBar (healthCurrent / healthMaximum);
				yield return 0;
			}
			if (blur != null) {
				blur.enabled = false;
			}
			UIController.Instance.HealthPackScreen (false, true);
			Time.timeScale = 1;
		} else {
			float target = energyCurrent + 50 * energyMaximum / 100;
			if (target > energyMaximum) {
				target = energyMaximum;
			}
			for (float t = Time.realtimeSinceStartup + 3; t > Time.realtimeSinceStartup;) {
				energyCurrent = Mathf.Lerp (energyCurrent, target, 1 - (t - Time.realtimeSinceStartup) / 3);
				UIController.Instance.HealthPackBar (energyCurrent / energyMaximum);
				yield return 0;
			}
			if (blur != null) {
				blur.enabled = false;
			}
			UIController.Instance.HealthPackScreen (false, false);
			Time.timeScale = 1;
		}
	}

	private void UpdateAnimation ()
	{
		anim.SetFloat ("walk", joy.DistanceJoy); 
		// On death the saved health and weapon durability keys are deleted so the next LoadStat
		// falls back to full values. The component is then disabled to stop further updates.
		if (healthCurrent <= 0) {
			PlayerPrefs.DeleteKey ("PlayerHealth");
			for (int i = 0; i < weapons.Length; i++) {
				PlayerPrefs.DeleteKey ("weaponHealth" + i.ToString ());
			}
			gameWindow.SetActive (false);
			GameManager.Instance.isLose = true;
			anim.SetBool ("isDeath", true);
			LANRIDORFlurry.Instance.pEndTimedEvent ("Game started");
			enabled = false;
		}
	}
	public void ChangeWeapon()
	{
		// All weapons are hidden first so that exactly the selected one stays active, and the
		// animator's attackId is kept in step with its class.
		foreach (WeaponInfo w in weapons) {
			w.gameObject.SetActive (false);
		}
		weapons [weaponID].gameObject.SetActive (true);
		anim.SetInteger ("attackId", (int)weapons [weaponID].weaponClass);
	}

	public void ChangeModel()
	{
		model.material = modelsSprite [modelId];
	}

	public void NewLife ()
	{
		// Revives at half the maximum, for example 40 of 80. Enabling the component restarts
		// Update and FixedUpdate.
		healthCurrent = 50 * healthMaximum / 100;
		loseWindow.SetActive (false);
		gameWindow.SetActive (true);
		anim.SetBool ("isDeath", false);
		enabled = true;
	}

	public void Hit (float d) 
	{
		// While immune, hits are ignored entirely. Otherwise each hit also resets theft progress
		// to the full 8.
		if (!isImmunity) {
			bloodPos = new Vector3 (transform.position.x, transform.position.y + 1.25f, transform.position.z);
			GameObject b = Instantiate (blood, bloodPos, Quaternion.identity);
			Destroy (b, 5);
			healthCurrent -= d;
			thieveTimer = 8;
		}
	}

	#region THEFT

	void OnTriggerEnter(Collider coll)
	{
		if (coll.CompareTag ("targetPos")) {
			thieveObj.SetActive (true);
			// The entered spot becomes the theft target that Update counts down against.
			targObj = coll.gameObject;
		} else if (coll.CompareTag ("door")) {
			coll.GetComponent<Animator> ().SetBool ("isOpen", true);
			gc.PlaySound (2, 1);
		} else if(coll.CompareTag ("healthPotion"))
		{
			ShopManager.Instance.healthPotionAmount++;
			ShopManager.Instance.SavePlayerPrefs();
			Destroy (coll.gameObject);
		}
	}

	void OnTriggerExit(Collider coll)
	{
		if (coll.CompareTag ("door")) {
			coll.GetComponent<Animator> ().SetBool ("isOpen", false);
			gc.PlaySound (2, 1);
		} else if (coll.CompareTag ("targetPos")) {
			thieveObj.SetActive (false);
			thieveTimer = 8;
		}
	}
	#endregion

	public void SaveStats ()
	{
		// Keys match those deleted on death and read by LoadStat; weapon i uses "weaponHealth"
		// plus its index.
		PlayerPrefs.SetFloat ("PlayerHealth", healthCurrent);
		for (int i = 0; i < weapons.Length; i++) {
			PlayerPrefs.SetInt ("weaponHealth" + i.ToString (), weapons [i].healthCurrent);
		}
	}

	public void LoadStat ()
	{
		// Saved values override the freshly computed full values set in Start.
		healthCurrent = PlayerPrefs.GetFloat ("PlayerHealth", healthCurrent);
		for (int i = 0; i < weapons.Length; i++) {
			weapons [i].healthCurrent = PlayerPrefs.GetInt ("weaponHealth" + i.ToString (), weapons [i].healthCurrent);
		}
	}

	public void WeaponBreak ()
	{
		StartCoroutine (ShowMessage ());
	}



	public IEnumerator ShowMessage ()
	{
		// Orange text that fades at the same 0.3 per second rate as the money label.
		Color color = new Color (1, 0.5f, 0, 1);
		weaponBreakText.color = color;
		while (weaponBreakText.color.a > 0) {
			yield return 0;
			color.a -= Time.deltaTime * 0.3f;
			weaponBreakText.color = color;
		}
	}
}
