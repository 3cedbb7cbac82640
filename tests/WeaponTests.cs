/*
 * Checks the player's weapon slots by equipping each through Play.Equip, holding inputs for set
 * frame counts and asserting on the resulting shots, sounds, animator triggers, UI bars and player
 * stats. As the casts show, slot 0 is the gun, 1 the reloading bazooka, 3 the charging canon, 4
 * the sword and 6 the dash magic. The frame counts are tied to each weapon's timing, so changing a
 * coolDown, burst length or charge time in the scene means updating them here.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    static Effectmanager Sound => Play.Find<Effectmanager>();
    static Transform Player => Play.Find<PlayerController>().transform;
    static int Shots => Object.FindObjectsOfType<GraineShotScript>().Length;

    [Fact]
    public void Gun_fires_from_every_muzzle_with_recoil_sound_shake_and_particles_then_waits_coolDown()
    {
        Play.Load();
        var gun = (GunScript)Play.Equip(0);
        float x = Player.position.x;
        Vector3 rest = Camera.main.transform.position;
        Play.Frames(1, "Fire1");
        var shots = Object.FindObjectsOfType<GraineShotScript>();
        Assert.Equal(2, shots.Length);
        Assert.All(shots, s => Assert.Equal(3, s.damage));
        Assert.All(shots, s => Assert.InRange(s.speed, 20, 24));
        Assert.Equal("Pistolet", Sound.efxSource.lastPlayed.name);
        Assert.True(gun.GetComponentInChildren<ParticleSystem>().isPlaying);
        // Five more held frames add no shot because the gun is still waiting out its coolDown. By
        // then the camera has shaken and recoil has pushed the player more than one unit left.
        Play.Frames(5, "Fire1");
        Assert.Equal(2, Shots);
        Assert.NotEqual(rest, Camera.main.transform.position);
        Assert.True(Player.position.x < x - 1);
    }

    [Fact]
    public void Reloading_gun_fires_its_volleys_then_shows_the_reload_bar_until_coolDown()
    {
        Play.Load();
        var bazooka = (ReloadingGun)Play.Equip(1);
        // Twelve held frames fire a volley of two rockets and start the reload, which places the
        // bar seven units above the bazooka in screen space.
        Play.Frames(12, "Fire1");
        Assert.Equal(2, Object.FindObjectsOfType<RocketShot>().Length);
        GameObject bar = bazooka.reloadSliderBar;
        Assert.True(bar.activeSelf);
        Assert.Equal(Camera.main.WorldToScreenPoint(bazooka.transform.position + new Vector3(0, 7, 0)), bar.transform.position);
        Assert.Equal("reload", Sound.efxSource.lastPlayed.name);
        // Holding fire during the reload fires nothing. After thirty idle frames the bar hides,
        // and one more press fires a third rocket.
        Play.Frames(20, "Fire1");
        Assert.Equal(2, Object.FindObjectsOfType<RocketShot>().Length);
        Play.Frames(30);
        Assert.False(bar.activeSelf);
        Play.Frames(1, "Fire1");
        Assert.Equal(3, Object.FindObjectsOfType<RocketShot>().Length);

        Play.Frames(20);
        Play.Walk(Level.weaponX[2] - Player.position.x, 11.6f - Player.position.y);
        Input.mousePosition = Camera.main.WorldToScreenPoint(Player.position + Vector3.up);
        var errors = new System.IO.StringWriter();
        System.IO.TextWriter stderr = System.Console.Error;
        // Captures standard error while the bazooka is swapped out, so a logged exception fails
        // the test. The finally restores the writer even if a frame throws.
        System.Console.SetError(errors);
        try { Play.Frames(1, "Fire1"); Play.Frames(10); Play.Frames(30, "Take Left Weapon"); }
        finally { System.Console.SetError(stderr); }
        Assert.Equal("Mitraillette", Play.Find<PlayerController>().weapon1.name);
        Assert.DoesNotContain("Exception", errors.ToString());
        Assert.True(bar.activeSelf);
        // The dropped bazooka's bar stays active but is parked at the off-screen world point (-50,
        // -50).
        Assert.Equal(Camera.main.WorldToScreenPoint(new Vector3(-50, -50, 0)), bar.transform.position);
    }

    [Fact]
    public void Mitraillette_fires_a_burst_of_single_shots_a_frame_apart()
    {
        Play.Load();
        Play.Equip(2);
        Play.Frames(1, "Fire1");
        Assert.Equal(1, Shots);
        // Three shots after four held frames, with none added over the next three, show a burst of
        // three followed by a wait.
        Play.Frames(3, "Fire1");
        Assert.Equal(3, Shots);
        Play.Frames(3, "Fire1");
        Assert.Equal(3, Shots);
    }

    [Fact]
    public void Charging_weapon_charges_while_held_and_fires_one_shot_scaled_by_the_charge()
    {
        Play.Load();
        var canon = (ChargingWeapon)Play.Equip(3);
        Play.Frames(20);
        Play.Frames(10, "Fire1");
        Assert.True(canon.isCharging);
        Assert.Equal(("charge", true), (Sound.efxSource.clip.name, Sound.efxSource.loop));
        // Forty-five more held frames complete the charge. Releasing on the next frame fires a
        // single shot at three times scale with damage 12.
        Play.Frames(45, "Fire1");
        Assert.True(canon.isCharged);
        Assert.Contains("isCharged", canon.animator.triggers);
        Play.Frames(1);
        var shot = Assert.Single(Object.FindObjectsOfType<GraineShotScript>());
        Assert.Equal((3f, 12), (shot.transform.localScale.x, shot.damage));
    }

    [Fact]
    public void Sword_swing_makes_its_collider_solid_for_attackDuration_and_hurts_the_enemy_it_hits()
    {
        Play.Load();
        var sword = (SwordScript)Play.Equip(4, "Take Right Weapon");
        Play.Walk(22.5f, -25);
        var cat = Play.Find<CatEnemyScript>();
        Assert.Equal(10, cat.currentHp);
        // Fire2 swings the right-hand weapon. Its collider stays solid during the swing and is a
        // trigger again twenty frames later.
        Play.Frames(2, "Fire2");
        Assert.False(sword.col2D.isTrigger);
        Assert.True(cat.currentHp <= 10 - sword.damage);
        Assert.Contains("swordBlowRight", sword.animator.triggers);
        Play.Frames(20);
        Assert.True(sword.col2D.isTrigger);
    }

    [Fact]
    public void OraOraOra_throws_fists_with_bubbles_that_turn_back_and_are_gone_on_the_second_turn()
    {
        Play.Load();
        Play.Equip(5);
        Play.Frames(1, "Fire1");
        var fist = Assert.Single(Object.FindObjectsOfType<PunchScript>());
        Assert.Contains(Object.FindObjectsOfType<FloatingDamage>(), f => f.GetComponentInChildren<TMPro.TMP_Text>().text == "Ora!");
        Play.Frames(1);
        // The velocity is read one frame after the throw so the fist is already moving. Sixteen
        // frames on, a second fist is out and the first flies back at the reverse velocity.
        // Another sixteen frames remove it.
        Vector2 thrown = fist.rb.velocity;
        Play.Frames(16);
        Assert.Equal(2, Object.FindObjectsOfType<PunchScript>().Length);
        Assert.Equal(-thrown, fist.rb.velocity);
        Play.Frames(16);
        Assert.True(fist == null);
    }

    [Fact]
    public void A_fist_hitting_a_meteor_bursts_and_marks_it_as_hit_by_the_player()
    {
        Play.Load();
        var meteor = Object.Instantiate(Play.Find<MeteorManager>().hazards[0], new Vector3(10, 0, 0), Quaternion.identity).GetComponent<MeteorEnemy>();
        var fist = Object.Instantiate(Play.Find<OraOraOraScript>().shot, new Vector3(7, 0, 0), Quaternion.identity).GetComponent<PunchScript>();
        // The fist starts three units left of the meteor. Its speed and myTime are set by hand
        // since no weapon threw it.
        fist.speed = 20;
        fist.myTime = 1;
        Play.Frames(5);
        Assert.Equal((false, true), (fist.canHit, meteor.wasHitByPlayer));
        Assert.True(fist.transform.localScale.x < 1);
    }

    [Fact]
    public void Dash_raises_speed_and_mass_drains_its_bar_and_ends_on_release()
    {
        Play.Load();
        var dash = (DashMagicScript)Play.Equip(6);
        Play.Frames(30);
        Play.Frames(10, "Fire1");
        var body = Play.Find<PlayerController>().rb2d;
        // While the dash is held, speed is 60, mass 3 and strenght 5. One frame after release,
        // speed and mass return to 20 and 1.
        Assert.Equal((60, 3f, 5), (Play.Player.speed, body.mass, Play.Player.strenght));
        Assert.True(dash.dashSliderBar.activeSelf);
        Assert.InRange(dash.dashSlider.value, 0.7f, 0.9f);
        Play.Frames(1);
        Assert.Equal((false, 20, 1f), (dash.isDashing, Play.Player.speed, body.mass));
        // Sixty idle frames refill dashTime to 1 and allow the next dash.
        Play.Frames(60);
        Assert.Equal((true, 1f), (dash.canDash, dash.dashTime));
    }

    [Fact]
    public void Dash_ends_when_its_bar_is_empty_and_dropping_it_restores_the_stats()
    {
        Play.Load();
        var dash = (DashMagicScript)Play.Equip(6);
        Play.Frames(30);
        // Fifty-five held frames drain dashTime to 0, which ends the dash even though fire is
        // still held.
        Play.Frames(55, "Fire1");
        Assert.Equal((false, 0f, 20), (dash.isDashing, dash.dashTime, Play.Player.speed));
        Play.Frames(1, "Fire1");
        // strenght stays at 5 while the dash is equipped and drops to 2 once slot 5 replaces it.
        Assert.Equal(5, Play.Player.strenght);
        Play.Equip(5);
        Assert.Equal(2, Play.Player.strenght);
    }
}
