/*
 * Holds a weapon's stats and durability. Hits from DamageWeapon wear it down, and when it breaks
 * the player falls back to a lower owned weapon.
 */
using UnityEngine;

public class WeaponInfo : MonoBehaviour
{
    public int healthCurrent;
    public int healthMax;
    public bool immunity;
    public int damage;
    public int enegryCount;
    public enum WeaponClass
    {
        Empty, OneHand, TwoHand, Throw, Shoot
    }

    public WeaponClass weaponClass;

    public int extraDamage;

    public GameObject bullet;
    public int bulletCount;

    public GameObject codependetObject;

    /// <summary>
    /// The linked object is shown and hidden together with this weapon.
    /// </summary>
    void OnEnable()
    {
        if(codependetObject)
            codependetObject.SetActive(true);
    }

    void OnDisable()
    {
        if(codependetObject)
            codependetObject.SetActive(false);
    }

    public void DamageWeapon()
    {
        if(!immunity)
        {
            healthCurrent--;
            // A weapon with health 0 or less breaks on every later hit.
            if(healthCurrent <= 0)
            {
                Break();
            }
        }
    }

    private void Break()
    {
        // A broken weapon is no longer owned; this is saved once the fallback weapon is chosen.
        ShopManager.Instance.weaponsBought[playerControl.Instance.weaponID] = false;
        // Walks down to the nearest lower owned weapon. Example: weaponID 3 with ownership
        // [T,F,T,F] stops at 2. If none is owned, the loop ends at 0.
        for (int i = playerControl.Instance.weaponID; i >= 0; i--)
        {
            playerControl.Instance.weaponID = i;
            if (ShopManager.Instance.weaponsBought[playerControl.Instance.weaponID])
                break;
        }
        ShopManager.Instance.SavePlayerPrefs();
        playerControl.Instance.ChangeWeapon();
        playerControl.Instance.WeaponBreak();
    }
}
