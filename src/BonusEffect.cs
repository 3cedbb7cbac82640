using UnityEngine;

/// <summary>
/// Spawns its effect once, then drives this object's Rigidbody2D along newDirection. When the
/// Player's trigger is entered, newDirection is re-aimed at the player.
/// </summary>
public class BonusEffect : MonoBehaviour
{
    #region  Variables
    public GameObject effect;   //Tir env

    public Rigidbody2D rb2d;   // Vitesse

    public Collider2D bonusRadius; //Collider du bonus

    public float radius; //Rayon du cercle du bonus

    public Vector2 speed;  //Vitesse

    public Vector2 direction; // Direction du vecteur de mouvement

    public Vector2 newDirection;

    Vector3 target;

    public bool isAttractedByPlayer;

    #endregion


    // Start is called before the first frame update
    void Start()
    {
        // This copies the inspector value of newDirection into direction, so the non-player
        // trigger branch reuses the starting heading.
        direction = newDirection;
        effect = Instantiate(effect, transform.position, transform.rotation);
        rb2d = GetComponent<Rigidbody2D>();
        // Falls back to a child Rigidbody2D when this object has none.
        if (rb2d == null)
        {
            rb2d = GetComponentInChildren<Rigidbody2D>();

        }
        Move(direction);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {

        
        if (collision.tag == "Player")
        {
            Transform target = PlayerStatistic.playerPosition;
            newDirection = target.transform.position - transform.position;
            Move(newDirection);
        }
        else
        {
        
            Move(direction);
        }
    }



    public void Move(Vector3 movement)
    {
         
     
       // movement is reduced to x and y and then scaled per axis by speed. For example, (1,-2)
       // with speed (3,3) gives (3,-6).
       rb2d.velocity = movement * speed;
       
      
    }



    void Update()
    {
        // This is re-applied every frame, so the last heading stored in newDirection keeps winning
        // over any other velocity change. The radius and the spawned effect follow the bonus.
        Move(newDirection);
        bonusRadius.transform.position = transform.position;
        effect.transform.position = transform.position;

    }


    public void OnDrawGizmos()
    {
    }
}
