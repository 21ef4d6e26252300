using UnityEngine;

/*	The weapon on the player's shoulder: one shot for each press while it has ammo */
public class SecondaryWeaponController : MonoBehaviour
{
    public int ammo;
    public bool isShooting;
    public float shotTime = 0.5f;

    public void StartShooting()
    {
        if (ammo <= 0)
            return;

        ammo--;
        isShooting = true;
        CancelInvoke("StopShooting");
        Invoke("StopShooting", shotTime);
    }

    void StopShooting()
    {
        isShooting = false;
    }
}
