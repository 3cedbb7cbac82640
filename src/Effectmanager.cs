/*
 * Keeps one static audio helper and plays sound effects through its AudioSources, optionally with
 * a random clip and pitch. Awake stores the first instance and destroys the game object of any
 * later one, so callers reach it through Effectmanager.instance.
 */
using UnityEngine;

public class Effectmanager : MonoBehaviour
{
    public static Effectmanager instance = null;

    [Header("Sounds")]
    public AudioSource efxSource;
    public AudioSource weaponSource1;
    public AudioSource weaponSource2;
    public AudioSource musicSource;
    public float lowPitchRange = .92f;
    public float highPitchRange = 1.08f;

    public virtual void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }
    public void PlaySingle(AudioClip clip)
    {
        efxSource.PlayOneShot(clip);
    }
    /// <summary>
    /// clips must hold at least one clip; the index falls in 0..Length-1 and the pitch anywhere
    /// between the two range fields. The pitch stays on efxSource for its later plays.
    /// </summary>
    public void RandomizeSfx(params AudioClip[] clips)
    {
        int randomIndex = Random.Range(0, clips.Length);
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);

        efxSource.pitch = randomPitch;
        efxSource.clip = clips[randomIndex];
        efxSource.Play();
    }
    public void Weapon1RandomizeSfx(params AudioClip[] clips)
    {
        int randomIndex = Random.Range(0, clips.Length);
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);

        weaponSource1.pitch = randomPitch;
        weaponSource1.clip = clips[randomIndex];
        weaponSource1.Play();
    }

    public void Weapon2RandomizeSfx(params AudioClip[] clips)
    {
        int randomIndex = Random.Range(0, clips.Length);
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);

        weaponSource2.pitch = randomPitch;
        weaponSource2.clip = clips[randomIndex];
        weaponSource2.Play();
    }
    public void LoopSound(AudioClip clip)
    {
        efxSource.clip = clip;
        // loop stays on for efxSource's later Play calls, including RandomizeSfx.
        efxSource.loop = true;
        efxSource.Play(); 
    }
}
