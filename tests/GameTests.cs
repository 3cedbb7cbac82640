using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void Hitting_an_enemy_scores_and_the_difficulty_steps_up_at_hiddenDifficulty()
    {
        Play.Load();
        var game = Play.Find<GameController>();
        Play.Walk(0, -15);
        Play.Frames(50, "Fire1");
        Assert.Equal("1 pts", game.scoreText.text);

        var waves = Play.Find<MeteorManager>();
        game.AddScore(1999);
        Assert.Equal(30, waves.meteorSpeed.x);
    }
}
