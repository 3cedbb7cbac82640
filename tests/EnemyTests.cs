using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void Cat_turns_wanders_between_points_in_view_and_homes_on_the_player()
    {
        Play.Load();
        var cat = Play.Find<CatEnemyScript>();
        cat.rotate = true;
        Play.Frames(50);
        Assert.InRange(cat.transform.eulerAngles.z, 85, 95);

        cat.rotate = false;
        cat.rb2d.angularVelocity = 0;
        cat.isRandomTarget = true;
        cat.speed = new Vector2(40, 40);
        Play.Walk(0, 8);
        cat.transform.position = Vector3.zero;
        Play.Frames(1);
        Vector2 first = cat.rb2d.velocity;
        Assert.True(first.magnitude > 1);
        Play.Frames(250);
        Assert.NotEqual(first, cat.rb2d.velocity);
        Assert.InRange(cat.transform.position.x, -50, 50);
        Assert.InRange(cat.transform.position.y, -28, 28);

        Play.Load();
        cat = Play.Find<CatEnemyScript>();
        cat.isHommingPlayer = true;
        Play.Frames(100);
        Vector2 toPlayer = -(Vector2)cat.transform.position;
        Assert.True(toPlayer.magnitude < 37);
        Vector2 up = cat.transform.up;
        Assert.True(up.x * toPlayer.normalized.x + up.y * toPlayer.normalized.y > 0.9f);
    }
}
