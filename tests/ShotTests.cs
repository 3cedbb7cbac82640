/*
 * Drives a loaded scene frame by frame through the Play helper and checks how shots fly, hit and
 * burst, covering friendly graine shots and rockets against the cat enemy and the player, and
 * enemy shots against friendly shots and the player. Each test starts from Play.Load, and the
 * static properties below query the live scene on every read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShotTests
{
    static Effectmanager Sound => Play.Find<Effectmanager>();
    /// <summary>
    /// Counts by clone name, so only instances spawned from the explosion prefab are counted.
    /// </summary>
    static int Explosions => Object.FindObjectsOfType<ParticleSystem>().Count(p => p.name == "Explosion(Clone)");
    static ShotScript[] CatShots => Object.FindObjectsOfType<ShotScript>();

    [Fact]
    public void Graine_shot_flies_through_the_player_and_bursts_on_an_enemy_that_takes_its_damage()
    {
        Play.Load();
        Play.Walk(0, -15);
        Play.Frames(2, "Fire1");
        var shot = Play.Find<GraineShotScript>();
        Assert.Equal(shot.transform.right * 40, (Vector3)shot.rb.velocity);
        Assert.True(shot.canHit);
        Play.Frames(45);
        var cat = Play.Find<CatEnemyScript>();
        Assert.Equal(9, cat.currentHp);
        Assert.False(shot.canHit);
        Assert.Equal(1, Explosions);
        Assert.Equal("explosion", Sound.efxSource.clip.name);
        Assert.True(shot.transform.localScale.x < 1);
        Play.Frames(50);
        // A destroyed Unity object compares equal to null, which is how removal is checked here
        // and below.
        Assert.True(shot == null);
    }

    [Fact]
    public void Rocket_burst_hurts_every_body_in_its_radius_by_half_its_damage_the_player_too()
    {
        Play.Load();
        var rocket = Object.Instantiate(Play.Find<ReloadingGun>().shot, new Vector3(2, 0, 0), Quaternion.identity).GetComponent<RocketShot>();
        rocket.damage = 5;
        Play.Frames(1);
        rocket.DestroyShot();
        // With damage 5, the burst leaves the shield at 3, and the player, left of the rocket at x
        // 2, is pushed toward negative x.
        Assert.Equal(3, Play.Player.currentShield);
        Assert.Equal(-0.07f, Play.Find<PlayerController>().rb2d.velocity.x, 3);
    }

    [Fact]
    public void Rocket_hitting_an_enemy_hurts_it_directly_and_by_its_burst()
    {
        Play.Load();
        Play.Equip(1);
        Play.Walk(40, -25);
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(50, -15, 0));
        Play.Frames(40);
        Play.Frames(1, "Fire1");
        Play.Frames(50);
        var cat = Play.Find<CatEnemyScript>();
        // The cat starts at 10 hp. A direct rocket hit takes 4 and its burst takes half of that,
        // 2, which leaves 4.
        Assert.Equal(10 - 4 - 2, cat.currentHp);
    }

    [Fact]
    public void Enemy_shots_take_their_tag_and_colour_and_burst_on_a_friendly_shot()
    {
        Play.Load();
        Play.Frames(155);
        var shot = CatShots.First();
        Assert.Equal("Enemy", shot.tag);
        Assert.Equal(Color.magenta, shot.GetComponent<SpriteRenderer>().color);
        var friendly = Object.Instantiate(Play.Player.shots[0], shot.transform.position, Quaternion.Euler(0, 0, 180));
        Play.Frames(1);
        Assert.True(shot == null);
    }

    [Fact]
    public void Enemy_shot_reaching_the_player_hurts_it_and_bursts()
    {
        Play.Load();
        Play.Walk(0, -15);
        Play.Frames(200);
        Assert.True(Play.Player.currentShield < 5);
        // Enemy shots that reached the player must have burst instead of flying on past it.
        Assert.DoesNotContain(CatShots, s => s.transform.position.x < 0);
    }
}
