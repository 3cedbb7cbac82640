/*
 * Gives the player a dash driven by a meter: dashTime drains while the input is held, refills once
 * the cooldown has passed, and is shown by a slider that follows the weapon. PickUpWeapon saves
 * the player's speed, strength and Rigidbody2D mass. While dashing, DashAttack replaces them with
 * dashSpeed, the weapon damage and mass times massCoef, and it puts speed and mass back on release
 * or when the meter empties. Update runs UpdateDashSlider and DashAttack each frame only while
 * equipped, and UnEquipWeapon restores the saved speed and strength.
 */
using UnityEngine.UI;
using UnityEngine;

public class DashMagicScript : WeaponScript
{
    [Header("Dash Caracteristics")]
    public int dashSpeed;
    public int massCoef;
    public float dashTime;
    public Color dashColor;
    public SpriteRenderer dashSprite;
    [HideInInspector]
    public Color normalColor;
    [HideInInspector]
    public float startDashTime;

    [Header("Dash FeedBack")]
    public GameObject dashSliderBar;
    public Slider dashSlider;
    public GameObject dashEffect;
    public AudioClip dashSound;
    public float dashBarCorrection;

    [HideInInspector]
    public bool canDash;
    [HideInInspector]
    public bool isDashing;
    [HideInInspector]
    public Vector3 playerPosition;

    /// <summary>
    /// These are the player values saved at pickup and written back when a dash ends or the weapon
    /// is unequipped.
    /// </summary>
    int t_speed;
    int t_strenght;
    float t_mass;

    Rigidbody2D p_rb2d;


    public override void Start()
    {
        base.Start();

        // The meter starts full: the inspector's dashTime is kept in startDashTime as its maximum.
        startDashTime = dashTime;

        dashSliderBar = GameObject.FindGameObjectWithTag("GUI - DashBar");
        // Start needs a scene object tagged "GUI - DashBar" with a Slider somewhere in its
        // children.
        dashSlider = dashSliderBar.GetComponentInChildren<Slider>();
        dashSlider.maxValue = startDashTime;
        dashSlider.minValue = 0;
        dashSlider.value = dashTime;
        UpdateDashSlider();
    }

    void Update()
    {
        if (isEquiped)
        {
            // DashAttack also adds the frame time, so myTime advances by twice the frame time on
            // each equipped frame.
            myTime += Time.deltaTime;
            playerPosition = player.playerPosition;

            UpdateDashSlider();
            DashAttack(player.movement);
        }
       

    }

    public override void PickUpWeapon()
    {
        base.PickUpWeapon();
        weaponSprite.enabled = false;
        player = GetComponentInParent<PlayerController>();
        stats = GetComponentInParent<PlayerStatistic>();

        // Mass comes from the Rigidbody2D on the hierarchy root and is read after
        // base.PickUpWeapon has set stats.
        p_rb2d = transform.root.GetComponent<Rigidbody2D>();
        t_mass = p_rb2d.mass;

        t_speed = stats.speed;
        t_strenght = stats.strenght;
    }

    public override void UnEquipWeapon()
    {
        weaponSprite.enabled = true;
        // These are restored before base.UnEquipWeapon, which sets stats to null.
        stats.speed = t_speed;
        stats.strenght = t_strenght;
        base.UnEquipWeapon();
    }

    public void UpdateDashSlider()
    {
        // Visibility is judged from the value written on the previous call, before dashTime is
        // copied in below. The bar hides while the meter is full and shows while it is partly
        // spent.
        if(dashSlider.value == startDashTime)
        {
            dashSliderBar.SetActive(false);
        }

        if(dashSlider.value < startDashTime)
        {
            dashSliderBar.SetActive(true);
        }

        playerPosition = new Vector3(transform.position.x, transform.position.y + dashBarCorrection, transform.position.z);
        // The point above the weapon, raised by dashBarCorrection, is converted to screen
        // coordinates so the UI bar sits over it.
        dashSliderBar.transform.position = Camera.main.WorldToScreenPoint(playerPosition);
        dashSlider.value = dashTime;
    }

    //Mouvement pour le Dash
    public void DashAttack(Vector2 movement)
    {

        myTime += Time.deltaTime;
        if(Input.GetButtonUp(input) && isDashing == true)
        {
            // Releasing mid-dash ends the dash at once. Because canDash only comes back when the
            // meter is full again, even a partial dash needs a full refill before the next one.
            canDash = false;
            isDashing = false;
            stats.speed = t_speed;
            p_rb2d.mass = t_mass;
            myTime = 0;
        }

        if(myTime >= coolDown)
        {
            if (canDash == false) // Récuperation du dash en XX de seconds
            {
                // The meter refills at twice the drain rate, so a fully emptied 1 s meter takes
                // 0.5 s to refill after the cooldown. canDash starts false, so the first dash also
                // waits for this branch to see a full meter.
                dashTime += Time.deltaTime * 2f;

                if (dashTime >= startDashTime)
                {
                    dashTime = startDashTime;
                    canDash = true;

                }
            }

        }
       
        if (canDash == true && Input.GetButton(input) && myTime >= coolDown)
        { 

                if (Input.GetButtonDown(input))
                {
                    // The effect and sound fire only on the press frame, and the particle object
                    // is destroyed after its main duration.
                    GameObject obj = Instantiate(dashEffect, transform.position, transform.rotation);
                    Destroy(obj, obj.GetComponent<ParticleSystem>().main.duration);
                    Effectmanager.instance.RandomizeSfx(dashSound);
                }
            

                dashTime -= Time.deltaTime;
                isDashing = true;
                stats.speed = dashSpeed;
                Debug.Log("player mass is " + p_rb2d.mass);

                // Mass is scaled from the saved value each frame, so it does not compound: mass 1
                // with massCoef 3 gives 3 on every frame.
                p_rb2d.mass = t_mass * massCoef;
                Debug.Log("player mass is " + p_rb2d.mass);

                // Strength stays at the weapon damage until UnEquipWeapon writes t_strenght back.
                stats.strenght = damage;

                EZCameraShake.CameraShaker.Instance.ShakeOnce(magnitude, roughness, 0f, fadeOutTime);

                // Anim de Dash;
                if (movement.x >= 0 && movement.y == 0 )
                {
                    player.animator.SetTrigger("isDashingRight");
                }    
                if (movement.x > 0 && movement.y > 0)
                {

                }
                if (movement.x > 0 && movement.y < 0)
                {

                }

                if (movement.x < 0 && movement.y == 0)
                {
                    player.animator.SetTrigger("isDashingLeft");
                }
                if (movement.x < 0 && movement.y > 0)
                {

                }
                if (movement.x < 0 && movement.y < 0)
                {

                }

                if (movement.x == 0 && movement.y > 0)
                {
                    player.animator.SetTrigger("isDashingUp");
                }
                if (movement.x == 0 && movement.y < 0)
                {
                    player.animator.SetTrigger("isDashingDown");
                }

                // Emptying the meter ends the dash in the same way as a release.
                if (dashTime <= 0)
                {
                    dashTime = 0;
                    canDash = false;
                    isDashing = false;
                    stats.speed = t_speed;
                    p_rb2d.mass = t_mass;
                    myTime = 0;
                }
         }
    }

    
}
