/*
 * Health pickup built on Bonuses. It stays in play only while the player's current hp is at most
 * half of the maximum, and on pickup it adds a percentage of the maximum hp to the current hp.
 */
using UnityEngine;

public class BonusHpRefill : Bonuses
{
    private float percent;

    public int percenthpRefill = 25;

    public override void Start()
    {
        PlayerStatistic playerStatistic = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStatistic>();
        // For example, with hp 100 a currentHp of 51 removes the pickup at once, while 50 keeps it
        // and starts its movement through base.Start.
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

        // Heals percenthpRefill percent of the maximum hp, for example 25 of 100.
        playerStatistic.currentHp += playerStatistic.hp * percenthpRefill / 100;
        playerStatistic.UpdateHealth();
    }
}
