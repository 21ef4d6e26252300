/*
 * Holds the player's fighting numbers and the links to the inventory and the shoulder weapon.
 * Awake publishes the starting life as the HUD's maximum; Update advances the special weapon's
 * cool-down every frame, and FireSpecialWeapon only acts once the cool-down has reached the
 * reloading time, then resets it to 0. Life changes and death are announced through static events
 * that any code can raise through the Trigger methods.
 */
using System;
using Opsive.ThirdPersonController;
using UnityEngine;

public delegate void LifeChanged(float life);
public delegate void PlayerDeath();

/*	The player's fighting state: life, ammo and the special weapon's cool-down */
public class PlayerControllerNew : MonoBehaviour
{
    [Serializable]
    public class SecondaryWeaponProperties
    {
        public int maxAmmo = 30;
    }

    [Serializable]
    public class SpecialWeaponProperties
    {
        public float reloadingTime = 5f;
    }

    [Serializable]
    public class PlayerFightingProperties
    {
        public float life = 100;
        /// <summary>
        /// Starts at 0, so the special weapon becomes ready only after 5 seconds of frames have
        /// been added up.
        /// </summary>
        public float coolDownSpecialWeapon;
        public SecondaryWeaponProperties secondaryWeaponProperties = new SecondaryWeaponProperties();
        public SpecialWeaponProperties specialWeaponProperties = new SpecialWeaponProperties();
    }

    public static event LifeChanged onLifeChanged;
    public static event PlayerDeath onPlayerDeath;

    public static void TriggerLifeChangedEvent(float life)
    {
        // A static event with no subscribers is null, hence the check before invoking it.
        if (onLifeChanged != null)
            onLifeChanged(life);
    }

    public static void TriggerPlayerDeathEvent()
    {
        if (onPlayerDeath != null)
            onPlayerDeath();
    }

    public PlayerFightingProperties playerFightingProperties = new PlayerFightingProperties();
    public int initialMaxAmmo = 30;

    public Inventory inventory;
    public Item primaryWeapon;
    public SecondaryWeaponController secondaryWeaponController;
    public bool hasShoulderWeapon;
    public GameObject itemContainer;

    void Awake()
    {
        // The life bar of the HUD measures against the life the player starts with
        InGameController.maxLife = playerFightingProperties.life;
    }

    void Update()
    {
        // The special weapon cools down until its reloading time is reached
        if (playerFightingProperties.coolDownSpecialWeapon < playerFightingProperties.specialWeaponProperties.reloadingTime)
            playerFightingProperties.coolDownSpecialWeapon += Time.deltaTime;
    }

    public void FireSpecialWeapon()
    {
        // While the cool-down is below the reloading time, the method returns before logging or
        // resetting anything.
        if (playerFightingProperties.coolDownSpecialWeapon < playerFightingProperties.specialWeaponProperties.reloadingTime)
            return;

        Debug.Log("Special weapon fired");
        playerFightingProperties.coolDownSpecialWeapon = 0;
    }

    public void ReloadAfterAmmoReceived()
    {
        // Sets ammo to maxAmmo (30 by default) whatever is left, rather than adding to it.
        secondaryWeaponController.ammo = playerFightingProperties.secondaryWeaponProperties.maxAmmo;
    }

    public void InventoryButton()
    {
        // Equips whichever item ItemInventory currently has selected, with the ItemInventory found
        // through FindObjectOfType.
        inventory.EquipItem(FindObjectOfType<ItemInventory>().SelectedItem);
    }
}
