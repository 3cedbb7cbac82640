/*
 * A projectile that takes its tag from thisTag, moves along its local right axis at speed and
 * tints itself by how fast it travels. It ignores the player when tagged "FriendShot". When tagged
 * "Enemy", it is destroyed with an explosion on meeting a "FriendShot".
 */
using UnityEngine;

public class ShotScript : MonoBehaviour
{
    public float speed;
    public int damage = 1;
    float size = 1f;
    private Rigidbody2D rb;
    [Header("Couleur de 0 à 7")]
    public Color color1;

    [Header("Couleur de 8 à 15")]
    public Color color2;

    [Header("Couleur de 15 à 22")]
    public Color color3;

    [Header("Couleur de 22 à 30")]
    public Color color4;

    [Header("Couleur de 22 à 30")]
    public Color color5;
    public string thisTag;
    public GameObject explosion;
    public AudioClip soundExplosion;
    public ParticleSystem playerExplosion;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        rb.velocity = transform.right * speed;
        tag = thisTag;

        // Bands use the absolute velocity components, and later checks overwrite earlier ones. A
        // speed of 20 along x gives (20, 0), which fails the first check because y is 0 and gets
        // color2.
        Vector2 vel = new Vector2(Mathf.Abs(rb.velocity.x), Mathf.Abs(rb.velocity.y));

        // The first band needs both components to be non-zero, so a slow shot moving straight
        // along an axis keeps its prefab color.
        if (vel.x > 0 && vel.x <= 15 && vel.y > 0 && vel.y <= 15)
        {
            GetComponent<SpriteRenderer>().color = color1;
        }


        if ((vel.x > 15 && vel.x <= 30) || (vel.y > 15 && vel.y <= 30))
        {
            GetComponent<SpriteRenderer>().color = color2;
        }

        if ((vel.x > 30 && vel.x <= 45) || (vel.y > 30 && vel.y <= 45))
        {
            GetComponent<SpriteRenderer>().color = color3;
        }

        if ((vel.x > 45 && vel.x <= 60) || (vel.y > 45 && vel.y <= 60))
        {
            GetComponent<SpriteRenderer>().color = color4;
        }

        if ((vel.x > 60 && vel.x <= 75) || (vel.y > 60 && vel.y <= 75))
        {
            GetComponent<SpriteRenderer>().color = color5;
        }

        // White needs both components above 75.
        if (vel.x > 75 && vel.y > 75)
        {
            GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && this.tag == "FriendShot")
        {
            return;
        }

        if (collision.tag == "FriendShot" && this.tag == "Enemy")
        {
            DestroyShot();
        }

        if(collision.tag == "Player")
        {
        }
    }

    public void DestroyShot()
    {
        // The explosion instance is not destroyed here.
        Instantiate(explosion, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
