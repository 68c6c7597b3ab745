/*
 * Public handlers for a character's animation and attack events that act on the linked
 * playerControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class attackCollider : MonoBehaviour {
    public playerControl pl;
    private BoxCollider attackBox;
    public GameObject potion;
    public Button btnAttack;
    bool visPot;
	// Use this for initialization
	void Start () {
        attackBox = GetComponent<BoxCollider>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Syns()
    {
        AnimatorStateInfo stateInfo = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName("walk"))
        {
            // Starts walk on layer 1 at layer 0's progress, keeping the two layers in step.
            GetComponent<Animator>().Play("walk", 1, GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime);
        }
    }

    public void SetPotion()
    {
        // visPot starts false, so the first call shows the potion and each later call flips it.
        potion.SetActive(!visPot);
        visPot = !visPot;
    }

    public void FootStep()
    {
        // Random.Range(0,100) gives 0 to 99, so the alternate sound plays about 6% of the time, at
        // 1.5.
        if(Random.Range(0, 100) < 6)
        {
            pl.gc.PlaySound(1,1.5f);
        }
        else
        {
            pl.gc.PlaySound(0, 1f);
        }
        
    }

    public void endAttack()
    {
        // Lets the player attack again and clears both action flags.
        btnAttack.interactable = true;
        pl.isAttack = false;
        pl.isThrow = false;
    }

    public void Attack()
    {
        // The target must be within 2 units and must carry an AiController.
        if (pl.target != null && Vector3.Distance(transform.position, pl.target.position) < 2)
        {
            pl.target.GetComponent<AiController>().Hit(pl.weapons[pl.weaponID].damage + pl.damage);
            // Durability drops only when a hit lands.
            pl.weapons[pl.weaponID].DamageWeapon();
        }
    }
}
