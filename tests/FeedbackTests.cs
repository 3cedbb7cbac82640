/*
 * Checks popups and the single sound manager with its random pitch and looping. It covers scenery
 * effects, explosion noise settings, and how the AddExplosionForce extension pushes a Rigidbody2D.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;
using Xunit;

public class FeedbackTests
{
    /// <summary>
    /// Returns the first popup whose child text matches, or null when none does.
    /// </summary>
    static TMPro.TMP_Text Popup(string text) => Object.FindObjectsOfType<FloatingDamage>()
        .Select(f => f.GetComponentInChildren<TMPro.TMP_Text>()).FirstOrDefault(t => t.text == text);

    [Fact]
    public void Popups_appear_on_the_canvas_in_their_colour_and_go_after_a_second()
    {
        Play.Load();
        Play.Find<CatEnemyScript>().TakeDamage(2, false);
        var damage = Popup("2");
        // A plain hit's popup sits two levels under the Canvas and is yellow.
        Assert.Equal(("Canvas", Color.yellow), (damage.transform.parent.parent.name, damage.color));
        Play.Frames(50);
        // Fifty frames, one second, remove the popup.
        Assert.True(damage == null);

        Play.Walk(-30, -15);
        // Walking to that spot raises a red warning popup.
        Assert.Equal(Color.red, Popup("Attention !").color);
    }

    [Fact]
    public void One_sound_manager_keeps_the_slot_and_plays_single_random_weapon_and_looping_sounds()
    {
        Play.Load();
        var sound = Effectmanager.instance;
        var later = new GameObject("Later").AddComponent<WeaponEffectManager>();
        Play.Frames(1);
        // The manager added later destroys itself, and instance keeps the first one.
        Assert.True(later == null);
        Assert.Same(sound, Effectmanager.instance);

        AudioClip a = new AudioClip { name = "a" }, b = new AudioClip { name = "b" };
        sound.PlaySingle(a);
        Assert.Equal(a, sound.efxSource.lastPlayed);
        sound.RandomizeSfx(b);
        Assert.Equal(b, sound.efxSource.lastPlayed);
        // Randomized effects get a pitch within 8 percent of 1.
        Assert.InRange(sound.efxSource.pitch, 0.92f, 1.08f);
        sound.Weapon1RandomizeSfx(a);
        sound.Weapon2RandomizeSfx(b);
        Assert.Equal((a, b), (sound.weaponSource1.lastPlayed, sound.weaponSource2.lastPlayed));
        sound.LoopSound(a);
        Assert.True(sound.efxSource.loop);
    }

    [Fact]
    public void Scenery_places_stars_pulses_the_glow_turns_the_prop_and_picks_a_skybox()
    {
        Play.Load();
        var starfield = Play.Find<Starfield>();
        var stars = starfield.GetComponent<ParticleSystem>().particles;
        Assert.Equal(100, stars.Length);
        // Exactly 100 stars are placed inside the ±50 by ±28 view.
        Assert.All(stars, s => Assert.True(Mathf.Abs(s.position.x) <= 50 && Mathf.Abs(s.position.y) <= 28));
        // The flag is set on the original before cloning, so the clone starts with it and lays its
        // stars on a sphere of radius 50.
        starfield.isSphere = true;
        var sphere = Object.Instantiate(starfield.gameObject).GetComponent<ParticleSystem>();
        Play.Frames(1);
        Assert.All(sphere.particles, s => Assert.Equal(50, s.position.magnitude, 2));

        var light = Play.Find<Light2D>();
        float low = 100, high = 0;
        for (int i = 0; i < 300; i++)
        {
            Play.Frames(1);
            high = System.Math.Max(high, light.pointLightOuterRadius);
            // The low value is sampled only after the radius has passed 5. The starting value
            // therefore cannot count as the pulse's minimum.
            if (high > 5) low = System.Math.Min(low, light.pointLightOuterRadius);
        }
        Assert.InRange(low, 0.4f, 3);
        Assert.InRange(high, 5, 10.1f);

        Vector3 turned = Play.Find<Rotator>().transform.eulerAngles;
        // The prop turns about y only, to about 90 degrees.
        Assert.Equal(0, turned.x + turned.z, 2);
        Assert.InRange(turned.y, 85, 95);
        var sky = Play.Find<SkyboxController>();
        Assert.Contains(sky.meshRenderer.material, sky.skyboxes);
    }

    [Fact]
    public void Explosions_get_a_random_noise_quality_and_amounts()
    {
        Play.Load();
        var explosion = Object.Instantiate(Play.Player.playerExplosion);
        Play.Frames(1);
        var noise = explosion.GetComponent<ParticleSystem>().noise;
        Assert.Equal(explosion.GetComponent<IncreaseParticleRandomness>().quality, noise.quality);
        // The noise rotation amount gets a random maximum above zero, at most 1.
        Assert.InRange(noise.rotationAmount.constantMax, 0.001f, 1);
    }

    [Fact]
    public void Explosion_force_pushes_a_body_away_fading_to_the_radius_with_uplift()
    {
        Play.Load();
        var body = Play.Find<PlayerController>().rb2d;
        body.AddExplosionForce(100, new Vector3(-2, 0, 0), 8);
        // The body at the origin is 2 units from the source, inside radius 8, and is pushed along
        // +x, away from it.
        Assert.Equal(new Vector2(1.5f, 0), body.velocity);
        body.velocity = Vector2.zero;
        body.AddExplosionForce(100, new Vector3(-2, 0, 0), 8, 2);
        // An upward modifier of 2 adds an equal 1.5 along y.
        Assert.Equal(new Vector2(1.5f, 1.5f), body.velocity);
    }
}
