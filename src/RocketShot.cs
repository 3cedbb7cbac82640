/*
 * A projectile that explodes on enemy contact instead of shrinking. Explode shakes the camera,
 * pushes every Rigidbody2D within radius outward and deals explosionDamage to enemies and players
 * alike. DestroyShot then spawns the effect and removes the rocket at once.
 */
using UnityEngine;

public class RocketShot : GraineShotScript
{
    public float force;
    public float radius;
    public int explosionDamage;

    [Header("CameraShaking")]
    public float magnitude = 2f;
    public float roughness = 5f;
    public float fadeOutTime = 2f;

    public override void Start()
    {
        base.Start();
        // This is integer half of the damage the spawner set before Start, so 5 gives 2 and 1
        // gives 0.
        explosionDamage = damage / 2;
    }

    public override void DestroyShot()
    {
        Explode();
        GameObject obj = Instantiate(explosion, transform.position, transform.rotation);
        Destroy(obj, explosion.GetComponentInChildren<ParticleSystem>().main.duration);
        Effectmanager.instance.RandomizeSfx(soundExplosion);
        Destroy(gameObject);
    }

    public void Explode()
    {
        EZCameraShake.CameraShaker.Instance.ShakeOnce(magnitude,roughness,0,fadeOutTime);
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, radius);

        foreach(Collider2D col in cols)
        {
            // Only colliders whose own GameObject has a Rigidbody2D are affected; a child collider
            // without one is skipped.
            Rigidbody2D rb = col.GetComponent<Rigidbody2D>();
            if(rb != null)
            {
                rb.AddExplosionForce(force, transform.position, radius);

                EnemyV2Script enemy = rb.GetComponent<EnemyV2Script>();
                if(enemy != null)
                {
                    enemy.TakeDamage(explosionDamage, false);
                }

                else
                {
                    Debug.Log("No enemy in explosion");
                }

                PlayerStatistic player = rb.GetComponent<PlayerStatistic>();
                if (player != null)
                {
                    // Any body carrying PlayerStatistic within the radius takes the same damage,
                    // including the shooter.
                    player.TakeDamage(explosionDamage);
                }
                else
                {
                    Debug.Log("there was no player in RocketShockWave");
                }
            }
        }
    }

    void Update()
    {
        
    }

    void OnDrawGizmos()
    {
    }
}
