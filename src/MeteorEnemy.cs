/*
 * Meteor enemy that drifts with a fixed or random velocity and a random spin. Every collision
 * spawns the choc effect. After the player strikes it, its next collision with another enemy
 * damages both. On death it releases debris meteors before the base death sequence runs.
 */
using UnityEngine;

public class MeteorEnemy : EnemyV2Script
{

    #region Variables spécifiques au meteor -------------------------------------------------------

    [Space(10)]
    [Header("Spécificités du Meteor ------------------------------------")]
    public float rotateSpeed; //Vitesse de rotation de l'ennemi

    public GameObject choc; //L'explosion

    [Space(10)]
    [Header("A la destruction du monstre")]
    public GameObject[] meteorDebris;

    public bool isDebris = false;

    public bool wasHitByPlayer = false;

    public bool isRandomMovement;

    #endregion

    public override void Start()
    {
        base.Start();

    }

    public override void Move()
    {
        if (isRandomMovement)
        {
            // Each axis is a random speed within ±speed times a random factor within ±direction.
            // Speed (4, 0) with direction (1, 1) gives x between -4 and 4 and y of 0.
            rb2d.velocity = new Vector2(Random.Range(speed.x, -speed.x) * Random.Range(direction.x, -direction.x), Random.Range(speed.y, -speed.y) * Random.Range(direction.y, -direction.y));
        }
        else
        {
            rb2d.velocity = new Vector2(speed.x * direction.x, speed.y * direction.y);
        }

        Rotate();
        
    }

    public void Rotate() {

        // The field is overwritten, so its inspector value serves as the bound only for the first
        // call.
        rotateSpeed = Random.Range(-rotateSpeed, rotateSpeed);
        rb2d.angularVelocity = rotateSpeed;
    }

    #region Gestion des collisions impliquant le monstre ---------------------------------------------------------------------------------------

    public override void OnCollisionEnter2D(Collision2D other)
    {
        // Spawned on every collision, even while the meteor is invulnerable.
        Instantiate(choc, transform.position, transform.rotation); //Instantiation du choc

        if (canHit)
        {
            if (other.gameObject.tag == "Player")
            {
                wasHitByPlayer = true;
                TakeDamage(other.gameObject.GetComponent<PlayerStatistic>().damage, false);
                
            }
            else if (other.gameObject.tag == "FriendShot")
            {
                TakeDamage(other.gameObject.GetComponent<GraineShotScript>().damage, other.gameObject.GetComponent<GraineShotScript>().isCritical);
            }


            // Checked separately from the branches above. Once a player has struck the meteor, the
            // next collision with an Enemy damages both sides and clears the flag.
            if (other.gameObject.tag == "Enemy" && wasHitByPlayer)
            {
                TakeDamage(other.gameObject.GetComponent<EnemyV2Script>().damages, false);
                other.gameObject.GetComponent<EnemyV2Script>().TakeDamage(damages, false);
                wasHitByPlayer = false;

            }
        }


    }



    #endregion

    #region Concernant le comportement du monstre lors de sa mort --------------------------------------------

    public override void AtDeath()
    {

        if (meteorDebris.Length != 0)
        {

            foreach (GameObject g in meteorDebris)
            {
                // Each debris prefab must carry a MeteorEnemy and a Rigidbody2D, since both are
                // fetched without null checks.
                GameObject debris = Instantiate(g, FloatingTextController.RandomizePosition(transform.position), transform.rotation);
                debris.GetComponent<MeteorEnemy>().GetComponent<Rigidbody2D>().velocity = gameObject.GetComponent<Rigidbody2D>().velocity;
                // The debris's own Start calls Move, and Rotate then picks its spin again within
                // ±this value.
                debris.GetComponent<MeteorEnemy>().rotateSpeed = Random.Range(-gameObject.GetComponent<Rigidbody2D>().angularVelocity, gameObject.GetComponent<Rigidbody2D>().angularVelocity);
                debris.GetComponent<MeteorEnemy>().isDebris = true;
                // Stops the dying meteor from colliding with the debris spawned inside it before
                // it is destroyed.
                Physics2D.IgnoreCollision(GetComponent<Collider2D>(), debris.GetComponent<Collider2D>());
                
             }
        }
        // The base sequence runs after the debris is spawned: bar removal, explosion, score, loot,
        // then destruction.
        base.AtDeath();

    }
    #endregion
}
