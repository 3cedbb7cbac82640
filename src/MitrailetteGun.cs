/*
 * A gun that, once its cooldown has passed, plays its effects and fires a burst of numberOfShoots
 * shots across its spawn points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MitrailetteGun : GunScript
{
    public int numberOfShoots;
    public override void UseWeapon()
    {
        if (myTime > coolDown)
        {
            // Envoi les effets
            animator.SetTrigger(animationName);
            Effectmanager.instance.PlaySingle(weaponSound);
            EZCameraShake.CameraShaker.Instance.ShakeOnce(magnitude, roughness, 0f, fadeOutTime);
            Debug.Log("Je suis un debuglog");

            // Envoi les projectiles
            StartCoroutine("Mitraillette");
            PlayEffects();
            // Resetting myTime means the next burst needs another coolDown to pass.
            myTime = 0f;
        }
    }
    public IEnumerator Mitraillette()
    {
        // numberOfShoots single shots, 0.02 s apart, taken from the spawn points in turn.
        for (int i = 0;  i < numberOfShoots && spawnPoints.Count > 0;)
        {
            // The outer loop restarts the pass over spawnPoints until enough shots are fired: 5
            // shots from points A and B go A, B, A, B, A.
            foreach (Transform spawnPoint in spawnPoints)
            {
                if (i >= numberOfShoots)
                {
                    break;
                }
                Debug.Log("Mitrailette !!!");
                Shoot(spawnPoint);
                i++;
                StartCoroutine("Recoil");
                yield return new WaitForSeconds(0.02f);

            }
        }
    }


}
