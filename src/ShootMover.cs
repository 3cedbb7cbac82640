/*
 * Projectile that flies along its right axis at a fixed speed and tints itself by how fast it
 * moves. When it touches a Player-tagged collider, it damages the player, spawns an explosion and
 * a sound, then destroys itself.
 */
using UnityEngine;

public class ShootMover : MonoBehaviour
{
	//Variable
	public float speed;
	private Rigidbody2D rb;
	public int damage = 1;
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
	public int enemyLuck;
	public GameObject explosion;

	public AudioClip soundExplosion;
	public ParticleSystem playerExplosion;

	private void Start()
	{
		rb = GetComponent<Rigidbody2D>();
		// Velocity is set once at spawn, and the rigidbody carries it from then on.
		rb.velocity = transform.right * speed;

		// Absolute values make the colour bands ignore direction, so only the speed along each
		// axis counts.
		var velocity = new Vector2(Mathf.Abs(rb.velocity.x), Mathf.Abs(rb.velocity.y));

		if(velocity.x > 0 && velocity.x <= 15 && velocity.y > 0 && velocity.y <= 15)
		{
			this.GetComponent<SpriteRenderer>().color = color1;
			
		}

		// Bands are checked in rising order and each match overwrites the last, so the fastest
		// axis wins: velocity (10, 50) skips the first three bands and gets color4.
		if (velocity.x > 15 && velocity.x <= 30 || velocity.y > 15 && velocity.y <= 30)
		{
			this.GetComponent<SpriteRenderer>().color = color2;
		}

		if (velocity.x > 30 && velocity.x <= 45 || velocity.y > 30 && velocity.y <= 45)
		{
			this.GetComponent<SpriteRenderer>().color = color3;
		}

		if (velocity.x > 45 && velocity.x <= 60 || velocity.y > 45 && velocity.y <= 60)
		{
			this.GetComponent<SpriteRenderer>().color = color4;
		}

		if (velocity.x > 60 && velocity.x <= 75 || velocity.y > 60 && velocity.y <= 75)
		{
			this.GetComponent<SpriteRenderer>().color = color5;
		}

		if (velocity.x > 75 && velocity.y > 75)
		{
			this.GetComponent<SpriteRenderer>().color = Color.white;
		}
	}

	public void OnTriggerEnter2D(Collider2D collision)
	{


		if (collision.tag == "Player")
		{


			PlayerStatistic player = collision.gameObject.GetComponent<PlayerStatistic>();
			player.TakeDamage(damage);

			// The extra player explosion spawns only when this hit brought health to exactly zero.
			if (player.currentHp == 0)
			{
				Instantiate(playerExplosion, collision.transform.position, collision.transform.rotation);
			}
			
			DestroyShot();

		}

	}

	public void DestroyShot()
    {
		Instantiate(explosion, transform.position, transform.rotation);
		Effectmanager.instance.RandomizeSfx(soundExplosion);

		Destroy(this.gameObject);
	}

}
