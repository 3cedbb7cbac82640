/*
 * Fires one shot from each spawn point per use once the cooldown has passed, with sound, camera
 * shake, particles and a short recoil. The recoil pushes the player's root Rigidbody2D away from
 * the aim. Spawn points are the inspector list plus every SpawnSelector child collected in Start,
 * and the base Update advances myTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GunScript : WeaponScript
{
    [Header("Shot info")]
    public int recoil = 15;
    public GameObject shot;
    public List<Transform> spawnPoints;

    public override void Start()
    {
        base.Start();
        SpawnSelector[] points = GetComponentsInChildren<SpawnSelector>();
        foreach (SpawnSelector spawn in points)
        {
            // Points are appended to the inspector list, so a point that is listed there and also
            // carries a SpawnSelector fires twice.
            spawnPoints.Add(spawn.GetTransform());
        }
    }

    public override void UseWeapon()
    {
        base.UseWeapon();
        if(myTime > coolDown)
        {
            animator.SetTrigger(animationName);
            Effectmanager.instance.PlaySingle(weaponSound);
            EZCameraShake.CameraShaker.Instance.ShakeOnce(magnitude, roughness, 0f, fadeOutTime);

            StartCoroutine("Recoil");

            foreach(Transform spawn in spawnPoints)
            {
                Shoot(spawn);
            }

            PlayEffects();
            myTime = 0;
        }
    }

    public virtual void Shoot(Transform spawn)
    {
        GameObject shotspawn = Instantiate(shot, spawn.position, spawn.rotation);
        shotspawn.GetComponent<GraineShotScript>().damage = damage;
        // The float overload of Random.Range gives each shot a speed within 2 of weaponSpeed.
        shotspawn.GetComponent<GraineShotScript>().speed = Random.Range(weaponSpeed - 2, weaponSpeed + 2);
    }

    public IEnumerator Recoil()
    { 

        // Recoil needs at least one spawn point, because its offset from the weapon gives the push
        // direction.
        Vector3 delta = spawnPoints[0].transform.position - this.transform.position;

        float recoilTime = 0f;
        int t_recoil = recoil;
        while (recoilTime < 0.3)
        {
            recoilTime += Time.deltaTime;
            // Velocity is overwritten each frame rather than added to. With recoil 15 and an
            // offset of (1, 0), the velocity is (-15, 0), then (-14, 0), and reaches zero after 15
            // frames.
            transform.root.GetComponent<Rigidbody2D>().velocity = new Vector2(delta.x * -t_recoil, delta.y * -t_recoil);
            t_recoil--;
            if (t_recoil <= 0)
            {
                t_recoil = 0;
            }
            yield return new WaitForEndOfFrame();
        }
        transform.root.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        recoilTime = 0;
        yield return new WaitForSeconds(coolDown);
    }
}
