/*
 * Drops bonus prefabs beside the player at the origin, runs frames and checks how each kind moves
 * and what touching the player does. It also checks when LootSystem rolls a drop. Positions are
 * picked against a drift of 2 units a second at 50 frames a second, the rate implied by
 * Play.Walk's 0.4 units a frame at 20 units a second.
 */
using UnityEngine;
using Xunit;

public class BonusTests
{
    /// <summary>
    /// The bonus prefabs come from the first meteor hazard's bonuses array. Indexes 0, 1 and 2 are
    /// read below as Bonuses, BonusHpRefill and BonusEffect.
    /// </summary>
    static GameObject[] Loot => Play.Find<MeteorManager>().hazards[0].GetComponent<MeteorEnemy>().bonuses;
    static T Drop<T>(int index, float x, float y) where T : Component =>
        Object.Instantiate(Loot[index], new Vector3(x, y, 0), Quaternion.identity).GetComponent<T>();

    [Fact]
    public void Bonus_touching_the_player_scores_pops_its_text_plays_and_is_gone()
    {
        Play.Load();
        var bonus = Drop<Bonuses>(0, 5, 0);
        Play.Frames(1);
        // After one frame a plain bonus drifts left at 2 units a second. From x = 5 it covers 4
        // units in the next 100 frames (2 s) and reaches the player's side.
        Assert.Equal(new Vector2(-2, 0), bonus.rb2d.velocity);
        Play.Frames(100);
        // Unity's overloaded equality makes a destroyed component compare equal to null, so this
        // checks the pickup destroyed the bonus.
        Assert.True(bonus == null);
        Assert.Equal("50 pts", Play.Find<GameController>().scoreText.text);
        Assert.Contains(Object.FindObjectsOfType<FloatingDamage>(), f => f.GetComponentInChildren<TMPro.TMP_Text>().text == "Bonus !");
        Assert.Equal("pickup", Play.Find<Effectmanager>().efxSource.lastPlayed.name);
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "Explosion(Clone)");
    }

    [Fact]
    public void Bonus_moves_toward_the_player_or_at_random_within_its_speed()
    {
        Play.Load();
        var toPlayer = Drop<Bonuses>(0, 6, 8);
        toPlayer.goToPlayer = true;
        var random = Drop<Bonuses>(0, -20, 0);
        random.randomMovement = true;
        Play.Frames(1);
        // From (6, 8) the velocity is the plain offset to the player at the origin, (-6, -8), not
        // scaled to a unit length.
        Assert.Equal(new Vector2(-6, -8), toPlayer.rb2d.velocity);
        // Dropped at x = -20, far from the player, so it is not picked up. Its random x speed
        // stays within ±2 and it has no y speed.
        Assert.InRange(random.rb2d.velocity.x, -2, 2);
        Assert.Equal(0, random.rb2d.velocity.y);
    }

    [Fact]
    public void Hp_refill_only_stays_at_half_hp_or_less_and_heals_percenthpRefill_of_the_maximum()
    {
        Play.Load();
        var full = Drop<BonusHpRefill>(1, 5, 0);
        Play.Frames(1);
        // At full hp the refill destroys itself at once without healing.
        Assert.True(full == null);
        Play.Player.currentHp = 10;
        var refill = Drop<BonusHpRefill>(1, 0.9f, 0);
        Play.Frames(1);
        Assert.True(refill == null);
        // At 10 hp, exactly half, the refill stays and heals 5 to reach 15, a quarter of the
        // 20-point maximum that RegenHp caps at.
        Assert.Equal(15, Play.Player.currentHp);
    }

    [Fact]
    public void Bonus_effect_spawns_its_effect_moves_along_newDirection_and_the_players_trigger_re_aims_it()
    {
        Play.Load();
        var effect = Drop<BonusEffect>(2, 3, 7);
        Play.Frames(1);
        var glow = Assert.Single(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "Effect(Clone)");
        Assert.Equal(new Vector2(0, -2), effect.rb2d.velocity);
        // One frame at -2 units a second moves it 0.04 down, from 7 to 6.96.
        Assert.Equal(6.96f, effect.transform.position.y, 3);
        Assert.Equal(effect.transform.position, glow.transform.position);
        Play.Frames(50);
        Vector2 toPlayer = -(Vector2)effect.transform.position;
        Assert.Equal(-6, effect.rb2d.velocity.x, 1);
        // After 50 more frames the player's trigger has re-aimed it: x speed is -6 and its slope
        // matches the line from the bonus to the origin.
        Assert.Equal(toPlayer.y / toPlayer.x, effect.rb2d.velocity.y / effect.rb2d.velocity.x, 1);
    }

    [Fact]
    public void Loot_drops_only_when_the_players_chance_is_above_the_enemys()
    {
        Play.Load();
        Transform at = Play.Player.transform;
        // A player chance equal to the enemy's drops nothing; only 51 against 50 spawns the bonus
        // at the player's transform.
        LootSystem.LootBonus(50, 50, Loot[0], at);
        Assert.Null(Play.Find<Bonuses>());
        LootSystem.LootBonus(50, 51, Loot[0], at);
        Assert.NotNull(Play.Find<Bonuses>());
    }
}
