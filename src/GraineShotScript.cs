/*
 * Drives a fired projectile that travels along its local right axis at speed and shows a random
 * sprite. On touching an enemy it spawns an explosion and sound, shrinks itself and is destroyed
 * one second later. Spawners set speed and damage right after Instantiate, before Start reads
 * speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GraineShotScript : MonoBehaviour
{
    public float speed;
    public int damage = 1;
    public bool isCritical = false;
    public bool canHit = true;
    public GameObject explosion;
    public AudioClip soundExplosion;
    public Rigidbody2D rb;

    SpriteRenderer sprite;
    public Sprite[] sprites;

    ParticleSystem effects;

    public virtual void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = transform.right * speed;

        if(sprites.Length == 0)
        {
            Debug.Log("No randomSprite");
        }

        else
        {
            // The int overload of Random.Range excludes its upper bound, so every index in sprites
            // can be chosen.
            GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0, sprites.Length)];
        }
    }

    public virtual void OnCollisionEnter2D(Collision2D other)
    {
        if(canHit)
        {
            if (other.gameObject.tag == "Player" && this.tag == "FriendShot")
            {
                return;
            }

            if (other.gameObject.tag == "Enemy")
            {
                // canHit is cleared first so that a second contact cannot run DestroyShot again.
                canHit = false;
                DestroyShot();
            }
        }
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && this.tag == "FriendShot")
        {
            return;
        }

        if (collision.tag == "Enemy" && canHit)
        {
            canHit = false;
            DestroyShot();
        }
    }

    public virtual void DestroyShot()
    {
        GameObject obj = Instantiate(explosion, transform.position, transform.rotation);
        // The lifetime is taken from the prefab's particle duration, not the spawned copy's.
        Destroy(obj, explosion.GetComponentInChildren<ParticleSystem>().main.duration);
        Effectmanager.instance.RandomizeSfx(soundExplosion);

        StartCoroutine("Rapetisse");
        Destroy(gameObject, 1);
    }

    public IEnumerator Rapetisse()
    {
        float timer = 1f;
        while(timer >= 0)
        {
            timer -= 1 * Time.deltaTime;
            // The scale is multiplied by the falling timer each step, so the shrink compounds: at
            // 60 fps it is about 0.98 of the original, then about 0.95.
            transform.localScale *= timer;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }
}
