/*
 * Implements a hold-to-charge weapon. Pressing the input starts growing sizeCharge.x from 1 toward
 * the cap in sizeCharge.y, and reaching the cap switches to the charged state. Releasing fires one
 * shot scaled by the current charge. Update drives this state machine once the cooldown in myTime
 * has passed. Shoot resets the charge and myTime, so the next press waits for the cooldown again.
 */
using UnityEngine;

public class ChargingWeapon : WeaponScript
{
    public bool isCharged;
    public bool isCharging;

    public float chargeSpeed;

    public GameObject shot;
    public Color surcharge;

    public Vector2 sizeCharge;
    public AudioClip chargedOk;
    public AudioClip chargeSound;

    public override void Start()
    {
        base.Start();
        isCharging = false;
        isCharged = false;
    }

    public override void PickUpWeapon()
    {
        base.PickUpWeapon();
        // Zeroing myTime makes the cooldown count from the moment of pickup.
        myTime = 0f;
        weaponSprite.enabled = false;
    }

    public void Shoot(float size)
    {
        Effectmanager.instance.RandomizeSfx(weaponSound);

        EZCameraShake.CameraShaker.Instance.ShakeOnce(magnitude, roughness, 0f, fadeOutTime);

        GameObject shotSpawn = Instantiate(shot, transform.position, transform.rotation);
        shotSpawn.transform.localScale = shotSpawn.transform.localScale * size;
        // Damage scales by the whole part of the charge: size 2.7 floors to 2 and doubles damage,
        // while any size below 2 leaves it unchanged.
        shotSpawn.GetComponent<GraineShotScript>().damage = damage * Mathf.FloorToInt(size);

        sizeCharge.x = 1f;
        myTime = 0f;
    }

    void Update()
    {
        myTime += Time.deltaTime;

        if (myTime > coolDown)
        {
            if (Input.GetButtonUp(input))
            {
                Debug.Log("Charge Stopped --------------------------");
                Effectmanager.instance.efxSource.loop = false;
                isCharging = false;
                isCharged = false;

                animator.SetTrigger("isShooting");
                // Release fires with whatever charge has built up, so a quick tap fires at size 1.
                Shoot(sizeCharge.x);
            }

            if (isCharging) // Augmente la taille du shot
            {
                sizeCharge.x += Time.deltaTime * chargeSpeed;
                // The exact equality with sizeCharge.y below works because Clamp returns the cap
                // itself once it is exceeded. With chargeSpeed 2 and a cap of 3, the cap is
                // reached after one second of holding.
                sizeCharge.x = Mathf.Clamp(sizeCharge.x, 1, sizeCharge.y);
            }

            if(sizeCharge.x == sizeCharge.y && isCharged == false)
            {
                Effectmanager.instance.efxSource.loop = false;
                Effectmanager.instance.LoopSound(chargedOk);
                // Charging stops here, so further holding no longer touches sizeCharge.x until the
                // next release resets it.
                isCharging = false;

                animator.SetTrigger("isCharged");
                isCharged = true;
            }

            if (Input.GetButtonDown(input))
            {
                if (isCharged == false)
                {
                    isCharging = true;
                    animator.SetTrigger("isCharging");
                    Effectmanager.instance.LoopSound(chargeSound);
                }
            }
        }

        // While tagged "Weapon", myTime is zeroed every frame, so the cooldown block above stays
        // closed.
        if (tag == "Weapon")
        {
            myTime = 0f;
            weaponSprite.enabled = true;
        }
    }
}
