/*
 * Turns the gun into a punch barrage. UseWeapon skips GunScript's shot and recoil and instead
 * starts a coroutine that throws rank rounds of punches, one per spawn point. Each punch shows an
 * "Ora!" bubble and is followed by a pause of waitBetweenOra. The weapon sprite is hidden while
 * held, and the aim does not follow the mouse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OraOraOraScript : GunScript
{
    [Header("Stats du Poings lancé")]
    public float waitBetweenOra;
    [Header("Plus le temps est long, plus le poing va loin")]
    public float distanceOfOra;

    public override void UseWeapon()
    {
        if(myTime > coolDown)
        {
            animator.SetTrigger(animationName);
            Effectmanager.instance.Weapon1RandomizeSfx(weaponSound);
            EZCameraShake.CameraShaker.Instance.ShakeOnce(magnitude, roughness, 0f, fadeOutTime);
            // Each call starts a new coroutine; UnEquipWeapon's StopAllCoroutines is what ends a
            // running barrage.
            StartCoroutine("OraOraOra");
            myTime = 0;
        }
    }

    public override void PickUpWeapon()
    {
        base.PickUpWeapon();
        weaponSprite.enabled = false;
    }

    public override void UnEquipWeapon()
    {
        weaponSprite.enabled = true;
        base.UnEquipWeapon();
    }
    public IEnumerator OraOraOra()
    {
        // With rank 0, which InitializeWeaponDamage sets when all three damage flags are on, no
        // punch is thrown.
        for(int i = 0; i < rank; i++)
        {

            foreach (Transform spawnPoint in spawnPoints)
            {
                FloatingTextController.CreateFloatingBubble(new Color(0f, 8f / 255f, 147f / 255f, 1f), "Ora!", transform);

                // The int overload of Random.Range offsets each axis by -2 to 1, and the
                // rotation's z component is nudged by up to 0.1 for a slight spread.
                GameObject instance = Instantiate(shot, new Vector3(spawnPoint.transform.position.x + Random.Range(-2, 2), spawnPoint.transform.position.y + Random.Range(-2, 2), spawnPoint.transform.position.z + Random.Range(-2, 2)), new Quaternion(spawnPoint.transform.rotation.x, spawnPoint.transform.rotation.y, spawnPoint.transform.rotation.z + Random.Range(-0.1f, 0.1f), spawnPoint.transform.rotation.w));
                instance.GetComponent<PunchScript>().damage = damage;
                instance.GetComponent<PunchScript>().speed = weaponSpeed;
                instance.GetComponent<PunchScript>().myTime = distanceOfOra;

                yield return new WaitForSeconds(waitBetweenOra);
            }
        }
    }

    /// <summary>
    /// This override is empty, so the base FixedUpdate leaves the weapon's rotation alone.
    /// </summary>
    public override void AimFollowMouse()
    {
    }
}
