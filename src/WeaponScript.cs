/*
 * Base class for held weapons. PickUpWeapon saves the prefab stats and attaches to the parent
 * PlayerStatistic and Animator. It then derives coolDown, weaponSpeed and damage from the player's
 * stats and marks the weapon equipped. While equipped, FixedUpdate turns the weapon toward the
 * mouse, and Update advances myTime, which subclasses compare with coolDown before firing.
 * UnEquipWeapon stops coroutines, restores the saved values and detaches from the player.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour
{
    [Header("WeaponInfo")]
    public string weaponName;
    public int rank;
    public string animationName;
    public AudioClip pickupSound;
    public SpriteRenderer weaponSprite;

    [Header("Stats Info")]
    public int damage;
    public int initialDamage;
    float initialCoolDown;
    float initialWeaponSpeed;

    [Header("Temps entre 2 tirs")]
    public float coolDown;
    public AudioClip weaponSound;

    [Header("Vitesse du projectil")]
    public float weaponSpeed = 1f;

    [Space(10), Header("DamageType")]
    public bool isInstinct;
    public bool isTechno;
    public bool isSpeed;
    public bool hasStrictDamage;

    [Header("GUI Info")]
    public float myTime = 0;
    public Collider2D col2D;
    public Animator animator;
    public PlayerStatistic stats;
    public PlayerController player;
    public bool isEquiped = false;
    public string input;

    //CameraShaker
    [Header("CameraShaking")]
    public float magnitude = 2f;
    public float roughness = 5f;
    public float fadeOutTime = 2f;

    public virtual void Start()
    {
        weaponSprite = GetComponent<SpriteRenderer>();
        FloatingTextController.Initialize();
    }

    public virtual void PickUpWeapon()
    {
        // Saved before derivation so UnEquipWeapon can restore the prefab damage, coolDown and
        // weaponSpeed, and repeat pickups do not stack stats.
        initialDamage = damage;
        initialCoolDown = coolDown;
        initialWeaponSpeed = weaponSpeed;
       
        stats = GetComponentInParent<PlayerStatistic>();
        animator = GetComponentInParent<Animator>();

        // This is integer division: a stats.speed of 35 leaves coolDown unchanged and adds 3 to
        // weaponSpeed. The cooldown only drops once speed reaches 100.
        coolDown -= (stats.speed /100);
        weaponSpeed += (stats.speed / 10);
        // This runs after stats is set, since the damage formula reads it.
        InitializeWeaponDamage();
        Effectmanager.instance.PlaySingle(pickupSound);
        FloatingTextController.CreateFloatingScoreMax(Color.red, weaponName, transform);

        isEquiped = true;

    }

    public virtual void InitializeWeaponDamage()
    {
        // This local copy shadows the field and holds the damage from before stats are added.
        int initialDamage = damage;

        // Exactly one of these seven checks matches each non-empty flag set, and with no flag set
        // the damage is unchanged. Instinct plus Techno with strenght 4, intelligence 3 and damage
        // 5 gives 12.
        if (isInstinct == true && isSpeed == false && isTechno == false)
        {
            damage = stats.strenght + initialDamage;
        }

        if (isInstinct == true && isSpeed == true && isTechno == false)
        {
            damage = stats.strenght + stats.speed + initialDamage;
        }

        if (isInstinct == true && isTechno == true && isSpeed == false)
        {
            damage = stats.strenght + stats.intelligence + initialDamage;
        }

        if (isTechno == true && isInstinct == false && isSpeed == false)
        {
            damage = stats.intelligence + initialDamage;
        }

        if (isTechno == true && isSpeed == true && isInstinct == false)
        {
            damage = stats.intelligence + stats.speed + initialDamage;
        }

        if (isSpeed == true && isInstinct == false && isTechno == false)
        {
            damage = stats.speed + initialDamage;
        }

        if (isSpeed == true && isTechno == true && isInstinct == true)
        {
            damage = stats.speed + stats.intelligence + stats.strenght + initialDamage;
            rank = 0;
        }

        if(hasStrictDamage == true)
        {
            
        }
    }

    public virtual void UseWeapon()
    {
        
    }

    public void PlayEffects()
    {
        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();

        if(particles == null)
        {
            Debug.Log("No particles to play");
        }

        foreach(ParticleSystem currentParticle in particles)
        {
            // Systems that are already running are left alone so they are not restarted.
            if (currentParticle.isPlaying == false)
            {
                currentParticle.Play();
            }


            
        }
    }

    public virtual void Update()
    {
        // myTime stops growing just past coolDown. Subclasses that declare their own Update
        // advance it themselves.
        if (myTime <= coolDown)
        {
            myTime += Time.deltaTime;
        }

        
    }

    public virtual void UnEquipWeapon()
    {
        // A dropped weapon stops its running bursts, recoil and reload.
        StopAllCoroutines();
        // Once input is cleared, the weapon responds to no button until input is assigned again.
        input = null;
        
        damage = initialDamage;
        coolDown = initialCoolDown;
        weaponSpeed = initialWeaponSpeed;
        animator = null;
        stats = null;
        isEquiped = false;
    }

    private void FixedUpdate()
    {
        if (isEquiped == true)
        {
            AimFollowMouse();
        }
    }

    public virtual void AimFollowMouse()
    {
        // The z value of 100 is the distance from the camera at which the screen point is placed
        // in the world.
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100);
        Vector3 objectPos = Camera.main.ScreenToWorldPoint(mousePos);
        // The distance is measured from the first PlayerController found in the scene, which is
        // searched for on every physics step.
        Vector3 gunDistance = objectPos - FindObjectOfType<PlayerController>().playerPosition;
        // Atan2 gives the angle from the x axis, so the weapon's local right axis points at the
        // cursor.
        float rotz = Mathf.Atan2(gunDistance.y, gunDistance.x) * Mathf.Rad2Deg;
        transform.eulerAngles = new Vector3(0, 0, rotz);
    }
}
