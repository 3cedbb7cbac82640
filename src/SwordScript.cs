/*
 * A melee weapon whose collider is a trigger at rest and turns solid for attackDuration after each
 * swing. This means OnCollisionEnter2D damages enemies only during the hit window. Its own Update
 * advances myTime and closes the window when the timer runs out.
 */
using UnityEngine;

public class SwordScript : WeaponScript
{
    public float attackDuration;
    public bool isAttacking;
   
    public override void InitializeWeaponDamage()
    {
        base.InitializeWeaponDamage();
        // This is integer division on speed. For speed 50 it adds 2 on top of the 5 from
        // PickUpWeapon, so a base weaponSpeed of 1 becomes 8 and the window lasts 0.125 s.
        weaponSpeed += stats.speed / 25;
        // weaponSpeed is the animator speed multiplier, so a faster swing has a shorter hit window.
        attackDuration = 1 / weaponSpeed;
        col2D = GetComponent<Collider2D>();
        col2D.isTrigger = true;
    }

    public override void UseWeapon()
    {
        if(myTime > coolDown)
        {
            isAttacking = true;
            col2D.isTrigger = false;
            animator.SetFloat("speedMultiplier", weaponSpeed);
            // The input name picks the animation: "Fire1" and "Fire2" each have a trigger, and any
            // other name sets none.
            if(input == "Fire1")
            {
                animator.SetTrigger("swordBlow");
            }
            if(input == "Fire2")
            {
                animator.SetTrigger("swordBlowRight");
            }
            Effectmanager.instance.RandomizeSfx(weaponSound);
            EZCameraShake.CameraShaker.Instance.ShakeOnce(magnitude, roughness, 0f, fadeOutTime);
            myTime = 0;
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        EnemyTakeDamage(collision);
    }

    public void EnemyTakeDamage(Collision2D collision)
    {
        // collider is the other object's collider, so the enemy script is looked up on whatever
        // the sword hit.
        EnemyV2Script ennemy = collision.collider.GetComponent<EnemyV2Script>();
        if (ennemy == null)
        {
            Debug.Log("It's not an Enemy");
        }

        if (ennemy != null)
        {

            ennemy.TakeDamage(damage, false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        myTime += Time.deltaTime;

        if(isAttacking == true)
        {
            attackDuration -= Time.deltaTime;
            if (attackDuration <= 0)
            {
                isAttacking = false;
                col2D.isTrigger = true;
                // The timer is reset to the full window for the next swing.
                attackDuration = 1 / weaponSpeed;
            }
        }


        


    }

   
}
