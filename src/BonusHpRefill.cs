using UnityEngine;

public class BonusHpRefill : Bonuses
{
    private float percent;

    public int percenthpRefill = 25;

    public override void Start()
    {
        PlayerStatistic playerStatistic = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStatistic>();
        // The refill survives only when the player is at or below half hp. For example, with hp
        // 100, a currentHp of 51 removes it at once.
        if (playerStatistic.currentHp > (playerStatistic.hp / 2))
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            base.Start();
        }
    }

    public override void ActivateBonus(Collision2D player)
    {
        PlayerStatistic playerStatistic = player.gameObject.GetComponent<PlayerStatistic>();

        // This adds percenthpRefill as a flat amount, for example 25 hp whatever the maximum is.
        playerStatistic.currentHp += percenthpRefill;
        playerStatistic.UpdateHealth();
    }
}
