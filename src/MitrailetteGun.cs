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
            myTime = 0f;
        }
    }
    public IEnumerator Mitraillette()
    {
        // i counts single shots but is tested only before each full round. numberOfShoots 3 with 2
        // spawn points fires 4 shots, 0.02 s apart.
        for (int i = 0;  i <= numberOfShoots;)
        {
            foreach (Transform spawnPoint in spawnPoints)
            {
                Debug.Log("Mitrailette !!!");
                Shoot(spawnPoint);
                i++;
                StartCoroutine("Recoil");
                yield return new WaitForSeconds(0.02f);

            }
        }
    }


}
