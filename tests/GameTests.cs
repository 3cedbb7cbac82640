/*
 * Checks GameController scoring and the score and combo animator triggers it fires. It covers
 * difficulty steps that speed meteors up, combo counting, game over, retry, and enemy naming.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
    static GameController Game => Play.Find<GameController>();
    /// <summary>
    /// Each animator records its triggers in order, so [^1] is the latest.
    /// </summary>
    static Animator ScoreAnimator => GameObject.FindWithTag("GUI - Score").GetComponent<Animator>();
    static Animator ComboAnimator => GameObject.FindWithTag("GUI - Combo").GetComponent<Animator>();

    [Fact]
    public void Hitting_an_enemy_scores_and_the_difficulty_steps_up_at_hiddenDifficulty()
    {
        Play.Load();
        Play.Walk(0, -15);
        Play.Frames(50, "Fire1");
        Assert.Equal("1 pts", Game.scoreText.text);

        var waves = Play.Find<MeteorManager>();
        Game.AddScore(1999);
        // 1 + 1999 = 2000 reaches the difficulty step, raising meteor speed x to 30.
        Assert.Equal(30, waves.meteorSpeed.x);
    }

    [Fact]
    public void Big_gains_play_AddBigScore_and_the_difficulty_step_drops_the_excess()
    {
        Play.Load();
        var waves = Play.Find<MeteorManager>();
        Game.AddScore(499);
        // A 499 gain fires the ordinary AddScore trigger.
        Assert.Equal("AddScore", ScoreAnimator.triggers[^1]);
        Game.AddScore(1800);
        Assert.Equal("AddBigScore", ScoreAnimator.triggers[^1]);
        Assert.Equal(new Vector2(30, 30), waves.meteorSpeed);
        // 499 + 1800 = 2299 crosses the step. Speed becomes (30, 30), and hp and damage increases
        // become 8 each.
        Assert.Equal((8, 8), (waves.increaseHp, waves.increaseDamages));
        Game.AddScore(1701);
        // The 299 past the step is dropped, so reaching 4000 does not trigger a second step.
        Assert.Equal(30, waves.meteorSpeed.x);
        Assert.Equal("4000 pts", Game.scoreText.text);
    }

    [Fact]
    public void Killing_an_enemy_counts_a_combo_that_clears_after_comboEnding()
    {
        Play.Load();
        Play.Find<CatEnemyScript>().TakeDamage(100, false);
        Play.Frames(1);
        Assert.Equal("1", Game.comboText.text);
        Assert.Contains("ComboAdd", ComboAnimator.triggers);
        Play.Frames(210);
        // After 210 frames (4.2 s) with no kill the combo resets to 0 and fires ComboNone.
        Assert.Equal(0, Game.combo);
        Assert.Contains("ComboNone", ComboAnimator.triggers);
    }

    [Fact]
    public void Combo_counts_the_same_tag_restarts_on_another_and_enters_at_exactly_five()
    {
        Play.Load();
        for (int i = 0; i < 4; i++) Game.AddCombo("Enemy");
        // Four same-tag kills are not enough to enter.
        Assert.DoesNotContain("ComboEntry", ComboAnimator.triggers);
        Game.AddCombo("Enemy");
        Assert.Single(ComboAnimator.triggers.FindAll(t => t == "ComboEntry"));
        Game.AddCombo("Enemy");
        // A sixth kill does not fire ComboEntry again, since entry happens only at exactly five.
        Assert.Single(ComboAnimator.triggers.FindAll(t => t == "ComboEntry"));
        Game.AddCombo("Boss");
        Assert.Equal("1", Game.comboText.text);
        // A different tag ends the run and restarts the count at 1.
        Assert.Contains("ComboEnd", ComboAnimator.triggers);
    }

    [Fact]
    public void The_players_death_ends_the_game_named_after_its_killer()
    {
        Play.Load(waves: true);
        var stats = Play.Player;
        stats.currentShield = 0;
        stats.currentHp = 5;
        Play.Walk(35, 0);
        // With no shield and 5 hp, walking into the cat kills the player.
        Play.Walk(0, -14);
        var cat = Play.Find<CatEnemyScript>();
        Assert.Null(Play.Find<PlayerController>());
        Assert.Contains(Game.gameOverText.text, Game.gameOverTextes);
        // The death text names the cat that did it.
        Assert.Equal("Tué par : " + cat.name, Game.deathByText.text);
        Assert.NotNull(GameObject.FindWithTag("GUI - Retry"));
        int meteors = Object.FindObjectsOfType<MeteorEnemy>().Length;
        Play.Frames(500);
        // After game over no new meteors come in.
        Assert.True(Object.FindObjectsOfType<MeteorEnemy>().Length <= meteors);
    }

    [Fact]
    public void Retry_builds_the_level_again()
    {
        Play.Load();
        Game.AddScore(300);
        Play.Player.currentShield = 0;
        Play.Player.currentHp = 1;
        Play.Player.TakeDamage(1);
        Play.Frames(1);
        // Retry is reached from the Retry button that game over shows.
        GameObject.FindWithTag("GUI - Retry").GetComponent<MenuScript>().RetryScene();
        Play.Frames(1);
        Assert.Equal("0 pts", Game.scoreText.text);
        Assert.Equal(Vector3.zero, Play.Find<PlayerController>().transform.position);
        // The rebuilt level has a fresh score, the player back at the origin and no Retry button.
        Assert.Null(GameObject.FindWithTag("GUI - Retry"));
    }

    [Fact]
    public void Enemies_get_a_name_with_prefix_suffix_and_serial()
    {
        Play.Load();
        Assert.Matches(new Regex("^(Grand|Petit|Sombre) Chat (le Terrible|le Lent|du Vide) [A-Z0-9]{5}$"), Play.Find<CatEnemyScript>().name);
        // A generated name is letters, the given word between spaces, then words ending in a
        // space.
        Assert.Matches("^[A-Za-z]+ x [A-Za-z ]+ $", GameObject.FindWithTag("NameGenerator").GetComponent<NameGenerator>().CreateName("x", 0));
    }
}
