/*
 * Base enemy behaviour. Start names the enemy, fills its hp, finds its sprite and shaders, and
 * sets its velocity. Contact with the player or a friendly shot goes through TakeDamage, which
 * flashes the sprite during an invulnerable window, subtracts damage, and awards score while the
 * enemy survives. On death it removes the health bar, spawns the explosion, credits score and
 * combo, and may drop a bonus. Subclasses override Start, Move, OnCollisionEnter2D and AtDeath.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyV2Script : MonoBehaviour
{

    #region Variables ennemy ------------------------------------------------------------------------

    /// <summary>
    /// This field, not the GameObject's tag, is what AddGameControllerCounters passes to AddCombo.
    /// </summary>
    public string tag = "Enemy";
    [Header("Stats générales du monstre")]
    public string name;

    public int hp = 4; //HP de l'ennemi

    [HideInInspector]
    public int currentHp; //HP de l'ennemi en cours de jeu
    [Space(10)]
    [Header("Dégats infligés par ses attaques")]
    public int damages;  //Damages de l'ennemi

    #endregion

    [Space(10)]
    [Header("Vitesse sur axe X et Y")]
    public Vector2 speed = new Vector2(-10, 0); //Vitesse de l'ennemi
    /// <summary>
    /// Multiplied axis by axis with speed in Move.
    /// </summary>
    public Vector2 direction;

    [Header("Autres infos du monstres")]
    public SpriteRenderer sprite;
    public Color regularColor;
    public Color[] randomColors;

    [HideInInspector]
    public Rigidbody2D rb2d;

    [Space(10)]
    [Header("A la destruction du monstre")]
    public GameObject explosion;    //L'explosion

    [Header("Plus le nombre est élevé, plus les chances de voir un bonus popper sont grandes")]
    public int chance = 50;

    [Header("Les bonus qui peuvent pop")]

    public GameObject[] bonuses; // Piocher dans une liste de bonus pour variété d'item

    public int score = 100; //Score alloué pour défaire le monstre

    /// <summary>
    /// Flashes loops while flashCount &lt;= numberOfFlashes, so 5 gives 6 cycles of two
    /// flashDuration waits: 6 × 0.06 = 0.36 s of invulnerability.
    /// </summary>
    public int numberOfFlashes = 5;

    [Space(10)]
    [Header("Gestion des Hits et des frames d'invulnérabilités")]
    public Color flashColor;

    public float flashDuration = 0.03f;

    /// <summary>
    /// Cleared by TakeDamage and set again only when Flashes ends. While it is false,
    /// OnCollisionEnter2D ignores hits.
    /// </summary>
    public bool canHit = true;

    [Header("Barre de vie au dessus du monstre")]
    public HealthFollowMonster hfm;

    Shader shaderGUItext;

    Shader shaderSpritesDefault;

    public virtual void Start()
    {
        name = GameObject.FindWithTag("NameGenerator").GetComponent<NameGenerator>().CreateName(name, 5);
        currentHp = hp;
        rb2d = GetComponent<Rigidbody2D>();
        GetSprite();
        // Swapping to this shader in whiteSprite makes the sprite render as a flat flashColor
        // silhouette. The second shader restores normal lit rendering.
        shaderGUItext = Shader.Find("GUI/Text Shader");
        shaderSpritesDefault = Shader.Find("Lightweight Render Pipeline/2D/Sprite-Lit-Default");
        Move();
    }

    public void GetSprite()
    {
        // The SpriteRenderer is looked for on this object, then its parents, then its children.
        sprite = GetComponent<SpriteRenderer>();
        if (sprite == null)
        {
            sprite = GetComponentInParent<SpriteRenderer>();

            if (sprite == null)
            {
                sprite = GetComponentInChildren<SpriteRenderer>();

            }

        }
        if (randomColors.Length != 0)
        {
            sprite.color = randomColors[Random.Range(0, randomColors.Length)];
        }
        // Captured after any random tint, so NormalSprite restores the randomized color rather
        // than the prefab's.
        regularColor = sprite.color;
    }

    #region Mouvements de l'ennemi (gauche ou droite) --------------------------------------


    public virtual void Move()
    {
        // For example, speed (-10, 0) with direction (1, 0) gives a velocity of (-10, 0).
        rb2d.velocity = new Vector2(speed.x * direction.x, speed.y * direction.y);
    }

    #endregion

    #region Gestion des collisions impliquant le monstre ---------------------------------------------------------------------------------------

    public virtual void OnCollisionEnter2D(Collision2D other)
    {
        if (canHit)
        {
            if (other.gameObject.tag == "Player")
            {

                TakeDamage(other.gameObject.GetComponent<PlayerStatistic>().damage, false);

            }
            else if (other.gameObject.tag == "FriendShot")
            {
                TakeDamage(other.gameObject.GetComponent<GraineShotScript>().damage, other.gameObject.GetComponent<GraineShotScript>().isCritical);
            }
        }

    }

    public void TakeDamage(int takenDamages, bool isCritical)
    {
        // currentHp still equals hp only before the first hit, so the health bar is enabled once,
        // on the first damage taken.
        if (hp == currentHp)
        {
            Clairvoyance();
        }
        // Invulnerability starts before damage is applied, and the coroutine clears it when the
        // flashing is over.
        canHit = false;
        StartCoroutine("Flashes");
        if (isCritical)
        {
            int damageCrit;
            // A critical hit removes floor(1.5 × damage) but scores 2 × the base damage. For 3
            // damage, 4 hp is removed and 6 points are awarded.
            damageCrit = Mathf.FloorToInt(takenDamages * 1.5f);
            currentHp -= damageCrit;
            // Score is awarded only if the hit does not kill. The killing blow is credited through
            // AddGameControllerCounters in AtDeath.
            if (currentHp > 0)
            {
                AddScore(takenDamages * 2);
            }
        }
        else
        {

            currentHp -= takenDamages;
            if (currentHp > 0)
            {
                AddScore(takenDamages);
            }
            
        }

        if (currentHp <= 0)
        {
            // Clamped so the health bar never shows a negative value.
            currentHp = 0;
            AtDeath();
        }
    }


    private IEnumerator Flashes()
    {

        int flashCount = 0;

        while (flashCount <= numberOfFlashes)
        {
            whiteSprite();
            yield return new WaitForSeconds(flashDuration);
            NormalSprite();
            yield return new WaitForSeconds(flashDuration);
            flashCount++;
        }
        canHit = true;
    }

    public void whiteSprite()
    {
        sprite.material.shader = shaderGUItext;
        sprite.color = flashColor;
    }

    public void NormalSprite()
    {
        sprite.material.shader = shaderSpritesDefault;
        sprite.color = regularColor;

    }

    public void Attack()
    {
        //Logique d'attaque
    }

    public void SpecialAttack()
    {
        //Logique du tir spécial
    }

    public virtual void AtDeath()
    {
        // Removes the on-screen bar, which lives under the Canvas and not under this enemy.
        if(hfm != null)
        Destroy(hfm.instance);

        Instantiate(explosion, transform.position, transform.rotation); //Instantiation de l'explosion
        AddGameControllerCounters();
        Loot();


        // OnDestroy repeats the bar removal, so the bar also goes when the enemy is destroyed
        // without dying, for example by DestroyByBoundary.
        Destroy(gameObject);
    }

    public void OnDestroy()
    {
        if (hfm != null)
            Destroy(hfm.instance);
    }



    #endregion

    #region Gérer les bonus qui popent au mort de l'ennemi ---------------------------------------------------------------------------------

    //Le monstre touché, il fait le random emplacement de loot, et on vérifie si oui ou non il y a un bonus de spawn
    public void Loot()
    {
        if (Random.Range(0, 100) <= chance)
        {
            // The length check avoids indexing an empty array when the roll succeeds.
            if (bonuses.Length != 0)
                Instantiate(bonuses[Random.Range(0, bonuses.Length)], transform.position, transform.rotation.normalized);
        }
    }

    #endregion

    #region Handle Score -------------------------------------------------------------------------------


    public void AddGameControllerCounters()
    {
        GameController gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        // Shows the kill score as floating text, then adds it to the total and counts the kill
        // toward the combo under the tag field.
        FloatingTextController.CreateFloatingScoreMax(Color.yellow, score.ToString() + "pts", transform);
        gameController.AddScore(score);
        gameController.AddCombo(tag);
    }

    public void AddScore(int points)
    {
        GameController gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        // Every scored hit shows its points as a popup at the enemy's position.
        PopText.DamagePoping(Color.yellow, points, "", transform);
        gameController.AddScore(points);
    }



    #endregion

    #region Handle visible lifebar ------------------------------------------------------------
    public void Clairvoyance()
    {
        // Only a HealthFollowMonster already on this object is used. If it starts disabled,
        // enabling it lets Unity run its Start, which creates the bar. Without one, hfm stays null
        // and no bar appears.
        HealthFollowMonster existingHfm = GetComponent<HealthFollowMonster>();
        if (existingHfm != null)
        {
            hfm = existingHfm;
            hfm.enabled = true;
        }

        if (existingHfm == null)
        {
            hfm = null;
        }

    }
    #endregion
}
