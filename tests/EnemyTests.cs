/*
 * Puts the cat enemy and meteors through hits, deaths, splits, collisions and wave spawning. It
 * also checks boundary cleanup and the cat's firing and movement modes. Expectations use a view of
 * ±50 by ±28 units and 50 frames a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    static GameController Game => Play.Find<GameController>();
    static GameObject Meteor => Play.Find<MeteorManager>().hazards[0];
    /// <summary>
    /// Finds every live MeteorEnemy, debris included.
    /// </summary>
    static MeteorEnemy[] Meteors => Object.FindObjectsOfType<MeteorEnemy>();

    [Fact]
    public void Enemy_hit_scores_flashes_and_shows_its_bar_and_at_death_explodes_scores_and_loots()
    {
        Play.Load();
        var cat = Play.Find<CatEnemyScript>();
        // Raised so the kill below drops a bonus.
        cat.chance = 99;
        Play.Walk(0, -15);
        Play.Frames(45, "Fire1");
        // One built-in shot takes the cat from 10 to 9 hp and scores 1 point. canHit is false
        // right after a hit.
        Assert.Equal((9, false, "1 pts"), (cat.currentHp, cat.canHit, Game.scoreText.text));
        Play.Frames(15, "Fire1");
        Assert.Equal(9, cat.currentHp);
        GameObject bar = cat.hfm.instance;
        // The health bar is parented to the Canvas and its slider shows the current hp.
        Assert.Equal(("Canvas", 9f), (bar.transform.parent.name, bar.GetComponent<Slider>().value));

        cat.TakeDamage(100, false);
        // The loot bonus exists before any further frame runs.
        Assert.NotNull(Play.Find<Bonuses>());
        Play.Frames(1);
        // The kill adds the enemy's 500 to the earlier 1 and starts the combo at 1.
        Assert.Equal(("501 pts", "1"), (Game.scoreText.text, Game.comboText.text));
        Assert.Contains(Object.FindObjectsOfType<FloatingDamage>(), f => f.GetComponentInChildren<TMPro.TMP_Text>().text == "500pts");
        Assert.True(bar == null && cat == null);
    }

    [Fact]
    public void Critical_hits_deal_the_floor_of_one_and_a_half_and_score_twice_and_a_kill_scores_only_the_enemy()
    {
        Play.Load();
        var cat = Play.Find<CatEnemyScript>();
        // A critical 3 deals floor(4.5) = 4, taking 10 hp to 6, but scores twice the base, 6
        // points.
        cat.TakeDamage(3, true);
        Assert.Equal((6, "6 pts"), (cat.currentHp, Game.scoreText.text));
        cat.TakeDamage(6, true);
        // A critical 6 would deal 9 against 6 hp and kills. It adds only the enemy's 500 and no
        // hit points, giving 506.
        Assert.Equal("506 pts", Game.scoreText.text);
    }

    [Fact]
    public void Meteor_moves_spins_and_splits_into_debris_with_its_velocity()
    {
        // The first wave meteor arrives between frames 95 and 105, so it exists by frame 110.
        Play.Load(waves: true);
        Play.Frames(110);
        var meteor = Play.Find<MeteorEnemy>();
        Vector2 velocity = meteor.rb2d.velocity;
        Assert.NotEqual(Vector2.zero, velocity);
        Assert.NotEqual(0, meteor.rb2d.angularVelocity);
        meteor.TakeDamage(10, false);
        var debris = Meteors.Where(m => m.isDebris).ToArray();
        // The 10-damage kill splits it into exactly two debris, each carrying the parent's
        // velocity.
        Assert.Equal(2, debris.Length);
        Assert.All(debris, d => Assert.Equal(velocity, d.GetComponent<Rigidbody2D>().velocity));
    }

    [Fact]
    public void A_meteor_the_player_hit_and_the_next_enemy_it_strikes_hurt_each_other()
    {
        Play.Load();
        var a = Object.Instantiate(Meteor, new Vector3(20, 20, 0), Quaternion.identity).GetComponent<MeteorEnemy>();
        // The two meteors sit 4 units apart in the same column. One frame lets them start before
        // their fields are set.
        var b = Object.Instantiate(Meteor, new Vector3(20, 24, 0), Quaternion.identity).GetComponent<MeteorEnemy>();
        Play.Frames(1);
        a.damages = b.damages = 1;
        a.wasHitByPlayer = true;
        a.rb2d.velocity = new Vector2(0, 50);
        Play.Frames(2);
        // Launched up at 50 units a second, a strikes b within two frames. Each loses the other's
        // damages, and wasHitByPlayer is cleared after the strike.
        Assert.Equal((2, 2, false), (a.currentHp, b.currentHp, a.wasHitByPlayer));
    }

    [Fact]
    public void Waves_bring_meteors_from_a_screen_edge_heading_inward_with_endless_bonuses()
    {
        Play.Load(waves: true);
        Play.Find<MeteorManager>().endlessMode = true;
        Play.Frames(95);
        Assert.Empty(Meteors);
        Play.Frames(10);
        var meteor = Assert.Single(Meteors);
        Vector2 at = meteor.transform.position;
        // It spawns outside the ±50 by ±28 view.
        Assert.True(Mathf.Abs(at.x) > 50 || Mathf.Abs(at.y) > 28);
        Assert.True(Camera.main.WorldToScreenPoint(meteor.transform.position).z > Camera.main.nearClipPlane);
        Vector2 v = meteor.rb2d.velocity;
        // A negative dot product of velocity and position means it heads toward the origin.
        Assert.True(v.x * at.x + v.y * at.y < 0);
        Assert.Equal((8, 10), (meteor.hp, meteor.damages));
        Play.Frames(200);
        // After 200 more endless frames two or three meteors are present.
        Assert.InRange(Meteors.Length, 2, 3);
    }

    [Fact]
    public void Boundary_is_the_view_plus_a_margin_and_follows_the_screen_size()
    {
        Play.Load();
        Transform boundary = GameObject.FindWithTag("Boundary").transform;
        // At 1920×1080 the view is 56 units tall and 56·16/9 ≈ 99.56 wide. Adding 8 gives 107.56
        // by 64.
        Assert.Equal((107.56f, 64f), (boundary.localScale.x, boundary.localScale.y), (a, b) => Mathf.Abs(a.Item1 - b.Item1) < 0.01f && a.Item2 == b.Item2);
        Screen.SetResolution(1080, 1080, false);
        try
        {
            Play.Frames(1);
            // At a square 1080×1080 the width becomes 56 + 8 = 64. The finally block restores
            // 1920×1080 for later tests.
            Assert.Equal(64, boundary.localScale.x);
        }
        finally { Screen.SetResolution(1920, 1080, false); }
    }

    [Fact]
    public void Leaving_the_view_or_the_boundary_removes_an_object_a_second_later_but_not_the_player()
    {
        Play.Load();
        Play.Frames(12, "Fire1");
        var shot = Play.Find<GraineShotScript>();
        Play.Frames(100);
        // The shot has left the view but is still within its one-second (50-frame) grace.
        Assert.False(shot == null);
        Play.Frames(30);
        Assert.True(shot == null);
        // Placed just past the right edge, it must survive 75 frames, longer than the second a
        // plain exit would allow.
        var late = Object.Instantiate(Play.Player.shots[0], new Vector3(52, 0, 0), Quaternion.Euler(0, 0, 180)).GetComponent<GraineShotScript>();
        late.speed = 4;
        Play.Frames(75);
        Assert.False(late == null);

        var meteor = Object.Instantiate(Meteor, new Vector3(45, 0, 0), Quaternion.identity).GetComponent<MeteorEnemy>();
        Play.Frames(1);
        meteor.rb2d.velocity = new Vector2(20, 0);
        // At 20 units a second from x = 45 it leaves the view after about 13 frames. It should be
        // gone about 50 frames later, between these two checks.
        Play.Frames(60);
        Assert.False(meteor == null);
        Play.Frames(20);
        Assert.True(meteor == null);

        // With the edge glow disabled, the player placed at x = 100 is neither moved nor removed
        // over two seconds.
        Play.Find<BoundaryContactColor>().enabled = false;
        Play.Player.transform.position = new Vector3(100, 0, 0);
        Play.Frames(100);
        Assert.Equal(100, Play.Player.transform.position.x);
    }

    [Fact]
    public void Cat_fires_a_burst_after_nextFire_turns_wanders_between_points_in_view_and_homes_on_the_player()
    {
        Play.Load();
        Play.Frames(145);
        Assert.Empty(Object.FindObjectsOfType<ShotScript>());
        Play.Frames(10);
        // No cat shot appears in the first 145 frames, then a burst of five arrives within 10
        // more.
        Assert.Equal(5, Object.FindObjectsOfType<ShotScript>().Length);
        var cat = Play.Find<CatEnemyScript>();
        Play.Frames(155);
        Assert.Equal(10, Object.FindObjectsOfType<ShotScript>().Length);
        // After a second burst ten shots exist, all distinct objects named ShotClone in
        // cloneShots.
        Assert.Equal(10, cat.cloneShots.Distinct().Count(s => s.name == "ShotClone"));
        cat.rotate = true;
        Play.Frames(50);
        // One second of rotation turns the cat to about 90 degrees.
        Assert.InRange(cat.transform.eulerAngles.z, 85, 95);

        cat.rotate = false;
        cat.rb2d.angularVelocity = 0;
        cat.isRandomTarget = true;
        // Random targeting at a high speed; the first velocity must be clearly nonzero.
        cat.speed = new Vector2(40, 40);
        Play.Walk(0, 8);
        cat.transform.position = Vector3.zero;
        Play.Frames(1);
        Vector2 first = cat.rb2d.velocity;
        Assert.True(first.magnitude > 1);
        Play.Frames(250);
        Assert.NotEqual(first, cat.rb2d.velocity);
        Assert.InRange(cat.transform.position.x, -50, 50);
        // After five seconds the target has changed and the cat is still inside the view.
        Assert.InRange(cat.transform.position.y, -28, 28);

        Play.Load();
        cat = Play.Find<CatEnemyScript>();
        cat.isHommingPlayer = true;
        Play.Frames(100);
        Vector2 toPlayer = -(Vector2)cat.transform.position;
        Assert.True(toPlayer.magnitude < 37);
        Vector2 up = cat.transform.up;
        // Homing for two seconds brings the cat within 37 units and facing the player. A dot
        // product above 0.9 is within about 26 degrees.
        Assert.True(up.x * toPlayer.normalized.x + up.y * toPlayer.normalized.y > 0.9f);
    }
}
