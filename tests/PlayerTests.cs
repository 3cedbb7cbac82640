/*
 * Drives the player through Play's axis and button helpers. It checks movement, edge clamping and
 * edge glow, the built-in shot, and picking up and swapping weapons. It also covers damage order
 * (shield, then hp with one last-chance save), the blood overlay, contact and dash rules, and
 * public stat calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static Effectmanager Sound => Play.Find<Effectmanager>();
    /// <summary>
    /// The blood overlay object the damage tests watch.
    /// </summary>
    static GameObject Overlay => Play.Player.effetSanguin;
    static string[] Popups => Object.FindObjectsOfType<FloatingDamage>().Select(f => f.GetComponentInChildren<TMPro.TMP_Text>().text).ToArray();

    [Fact]
    public void Axes_move_the_player_who_stays_inside_the_edges_that_light_up_near_it()
    {
        Play.Load();
        var player = Play.Find<PlayerController>();
        Play.Frames(2, "Horizontal=1", "Vertical=-1");
        // Each full axis gives 20 units a second on its own, so a diagonal is (20, -20) with no
        // normalization.
        Assert.Equal(new Vector2(20, -20), player.rb2d.velocity);
        Play.Frames(150, "Horizontal=-1");
        var edges = Play.Find<BoundaryContactColor>();
        // 150 frames to the left would cover 60 units, but the player stops near x = -45.
        Assert.InRange(player.transform.position.x, -45.2f, -44.7f);
        // Next to the left edge, only that edge glows, at alpha 0.2.
        Assert.Equal(0.2f, edges.boundaryLeft.color.a, 3);
        Assert.Equal(0, edges.boundaryRight.color.a);
        Play.Frames(50, "Horizontal=1");
        Assert.Equal(0, edges.boundaryLeft.color.a);
        player.transform.position = new Vector3(-38, 0, 0);
        Play.Frames(20, "Horizontal=1");
        // At x = -38 the player is too far from the left edge for it to glow.
        Assert.Equal(0, edges.boundaryLeft.color.a);
        player.transform.position = new Vector3(-40, -20, 0);
        Play.Frames(2);
        // Near the bottom-left corner both of those edges glow.
        Assert.True(edges.boundaryLeft.color.a > 0 && edges.boundaryBottom.color.a > 0);
    }

    [Fact]
    public void Fire1_with_an_empty_left_hand_fires_the_built_in_shot_every_nextFire()
    {
        Play.Load();
        Play.Frames(25, "Fire1");
        var shots = Object.FindObjectsOfType<GraineShotScript>();
        // Half a second of Fire1 with no weapon gives two built-in shots under DebugShot, played
        // on the second weapon source.
        Assert.Equal(2, shots.Length);
        Assert.All(shots, s => Assert.Equal("DebugShot", s.transform.parent.name));
        Assert.Equal("piou", Sound.weaponSource2.lastPlayed.name);
    }

    [Fact]
    public void Holding_a_take_button_on_a_weapon_equips_it_and_swaps_out_the_held_one()
    {
        Play.Load();
        var gun = Play.Equip(0);
        // The pistol is equipped on Fire1 with 3 damage and speed 22, and its name pops up.
        Assert.Equal(("Weapon - Equipped", "Fire1", 3, 22f), (gun.tag, gun.input, gun.damage, gun.weaponSpeed));
        Assert.Contains("Pistolet", Popups);
        var bazooka = Play.Equip(1);
        Assert.Equal("Bazooka", bazooka.weaponName);
        // Taking the bazooka into the same hand drops the pistol. It is untagged as equipped, set
        // back to 1 damage and unparented.
        Assert.Equal(("Weapon", 1, null), (gun.tag, gun.damage, gun.transform.parent));
        Input.mousePosition = new Vector3(960, 1080, 0);
        Play.Frames(2);
        // The held weapon turns toward the mouse, here at the top middle of the screen.
        Assert.Equal(42, bazooka.transform.eulerAngles.z, 0);
        Vector3 dropped = gun.transform.position;
        Play.Frames(5, "Fire1");
        // Firing does not move the dropped weapon.
        Assert.Equal(dropped, gun.transform.position);

        Play.Frames(100);
        Assert.True(gun != null);
        Vector3 at = gun.transform.position - Play.Find<PlayerController>().transform.position;
        Play.Walk(at.x, at.y);
        Play.Frames(60, "Take Right Weapon");
        // Taken again with the right button, the pistol is bound to Fire2 and keeps its speed.
        Assert.Equal(("Weapon - Equipped", "Fire2", 22f), (gun.tag, gun.input, gun.weaponSpeed));
    }

    [Fact]
    public void Leaving_a_weapon_cancels_the_hold()
    {
        Play.Load();
        Play.Walk(-30, 10);
        Play.Frames(30, "Take Left Weapon");
        Play.Walk(0, -5);
        Play.Walk(0, 5);
        // Two 30-frame holds broken by walking away never make one unbroken hold, so nothing is
        // equipped.
        Play.Frames(30, "Take Left Weapon");
        Assert.Null(Play.Find<PlayerController>().weapon1);
    }

    [Fact]
    public void Damage_goes_to_the_shield_first_spares_the_player_once_and_ends_the_game_at_zero()
    {
        Play.Load();
        var stats = Play.Player;
        stats.TakeDamage(3);
        stats.TakeDamage(7);
        var shieldBar = GameObject.FindWithTag("GUI - ShieldBar").GetComponentInChildren<UnityEngine.UI.Slider>();
        // The 5-point shield takes 3, then the rest of the 7. The overflow does not reach hp,
        // which stays 20.
        Assert.Equal((0, 20, 5f), (stats.currentShield, stats.currentHp, shieldBar.maxValue));
        stats.TakeDamage(30);
        // 30 damage against 20 hp is survived once, leaving 1 hp with a popup.
        Assert.Equal(1, stats.currentHp);
        Assert.Contains("Fichtre !", Popups);
        stats.TakeDamage(1);
        // A hit right after the previous one is ignored. After 25 frames the next one counts.
        Assert.Equal(1, stats.currentHp);
        Assert.True(Overlay.activeSelf);
        // At 1 hp the overlay plays at speed 3 with the lowlife sound.
        Assert.Equal(3, Overlay.GetComponent<Animator>().speed);
        Assert.Equal("lowlife", Sound.efxSource.lastPlayed.name);
        Play.Frames(25);
        stats.TakeDamage(1);
        // Damage with no source gives a death text with no killer name.
        Assert.Equal("Tué par : ", Play.Find<GameController>().deathByText.text);
    }

    [Fact]
    public void Half_hp_shows_the_blood_overlay_and_a_quarter_speeds_it_up()
    {
        Play.Load();
        var stats = Play.Player;
        stats.currentShield = 0;
        stats.TakeDamage(9);
        // 9 damage leaves 11 of 20, above half, so no overlay.
        Assert.False(Overlay.activeSelf);
        Play.Frames(25);
        stats.TakeDamage(1);
        Assert.True(Overlay.activeSelf);
        // At exactly 10, half, the overlay shows at speed 1.
        Assert.Equal(1, Overlay.GetComponent<Animator>().speed);
        Play.Frames(25);
        stats.TakeDamage(5);
        // At 5, a quarter, it speeds to 2 and plays lowlife.
        Assert.Equal(2, Overlay.GetComponent<Animator>().speed);
        Assert.Equal("lowlife", Sound.efxSource.lastPlayed.name);
    }

    [Fact]
    public void Touching_an_enemy_hurts_by_its_damages()
    {
        Play.Load();
        Play.Walk(35, 0);
        Play.Walk(0, -14);
        // The cat's contact damage uses up the 5-point shield.
        Assert.Equal(0, Play.Player.currentShield);
        Assert.Contains(Play.Find<CatEnemyScript>().name, Play.Player.touchedBy);
    }

    [Fact]
    public void Touching_while_dashing_is_ignored_and_a_touch_releases_a_charge()
    {
        Play.Load();
        Play.Equip(6);
        Play.Frames(30);
        Play.Walk(5, -10);
        Play.Frames(18, "Fire1", "Vertical=-1");
        Assert.True(Play.Player.transform.position.y < -16);
        // Dashing down with weapon 6 carries the player past the cat untouched, so the shield
        // stays 5.
        Assert.Equal(5, Play.Player.currentShield);

        Play.Load();
        Play.Equip(3);
        Play.Walk(35, -10);
        Play.Frames(25);
        Play.Frames(35, "Fire1", "Vertical=-1");
        // With weapon 3, holding Fire1 charges a shot. Touching the cat releases a single charged
        // shot scaled 2 to 3.
        Assert.InRange(Assert.Single(Object.FindObjectsOfType<GraineShotScript>()).transform.localScale.x, 2, 3);
    }

    [Fact]
    public void Public_calls_heal_set_the_shot_levels_add_clairvoyance_and_show_the_overlay()
    {
        Play.Load();
        var stats = Play.Player;
        stats.currentHp = 5;
        stats.RegenHp(30);
        // Healing 30 from 5 stops at 20.
        Assert.Equal(20, stats.currentHp);
        Assert.Contains("De la vie !", Popups);
        stats.lvl = 3;
        stats.NormalShoot();
        stats.ChargedShoot();
        Assert.Equal((0.2f, 2f), (stats.nextFire, stats.chargeSpeed));
        stats.lvl = 9;
        stats.NormalShoot();
        // Level 3 sets nextFire 0.2 and chargeSpeed 2; level 9 leaves nextFire at 0.2.
        Assert.Equal(0.2f, stats.nextFire);
        stats.Clairvoyance(2);
        stats.Clairvoyance(2);
        // Clairvoyance adds to the level each call: 2 + 2 = 4.
        Assert.Equal(4, stats.clairvoyanceLvl);
        stats.ActivateLifeManager();
        Assert.True(Overlay.activeSelf);
    }
}
