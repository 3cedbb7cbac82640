using UnityEngine;

/// <summary>
/// Base pickup. It sets a starting velocity, and on touching the Player it adds score, pops text,
/// plays the effect and sound, then destroys itself. Subclasses add their effect in ActivateBonus.
/// </summary>
public class Bonuses : MonoBehaviour
{
    public Rigidbody2D rb2d;

    public int score; //Score alloué pour défaire le monstre

    public bool randomMovement = false;
    public bool goToPlayer = false;
    public string popText; //Texte qui pop quand on franchit un palier de pbjet ramassé

    public GameObject pickupEffect; //particules lors du pickup du bonus

    public AudioClip pickupSound;


    #region Variables de mouvement -----------------------------------------------------------------------------------------------

    public Vector2 speed = new Vector2(2f, 2f); // Bonus lent
    public Vector2 direction = new Vector2(0f, 0f);

    #endregion



    /// <summary>
    /// Virtual so that a subclass can bail out before any movement is set up.
    /// </summary>
    public virtual void Start()
    {
        rb2d = GetComponent<Rigidbody2D>(); //Grab Rigidbody2D  



        if (goToPlayer)
        {
            MoveToPlayer();
        }
        else if (randomMovement)
        {
            // Random.Range accepts the bounds in either order, so each axis picks a speed within
            // ±speed and a factor within ±direction. A zero direction component leaves that axis
            // still.
            rb2d.velocity = new Vector2(Random.Range(speed.x, -speed.x) * Random.Range(direction.x, -direction.x), Random.Range(speed.y, -speed.y) * Random.Range(direction.y, -direction.y));
        }
        else
        {
            rb2d.velocity = new Vector2(speed.x * direction.x, speed.y * direction.y);
        }
    }

    public void MoveToPlayer()
    {
        Transform target = GameObject.FindGameObjectWithTag("Player").transform;
        Vector3 moveDirection = target.position - transform.position;
        // The offset is not normalized, so speed grows with distance. For example, being 6 units
        // away gives a speed of 6.
        rb2d.velocity = moveDirection;
    }


    void Update()
    {


    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag == "Player") {
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().AddScore(score);

            

            // Afficher message flottant
            FloatingTextController.CreateFloatingScoreMax(Color.clear, popText, this.transform);

            Instantiate(pickupEffect, transform.position, transform.rotation);

            Effectmanager.instance.PlaySingle(pickupSound); // Bruit lors du pickup


             // Runs before Destroy so that subclasses can still reach the colliding player.
             ActivateBonus(other);

             

             

            // Détruire l'objet
            Destroy(this.gameObject);

        }



    }

    //Mouvement du bonus vers le ttarget si il va être attiré par le joueur !
    void OnTriggerStay2D(Collider2D other)
    {

        
            if (other.tag == "Player")
            {
                // While the player stays inside the trigger, the pickup is re-aimed every physics
                // step, but only when goToPlayer is set.
                if (goToPlayer)
                {
                    MoveToPlayer();
                }

            }

        
    }




    public virtual void ActivateBonus(Collision2D player) {


    }
}
