/*
 * Spawns bonus at the given transform only when playerChance is strictly greater than enemyChance.
 */
using UnityEngine;

public class LootSystem : MonoBehaviour
{
    public static void LootBonus(int enemyChance, int playerChance, GameObject bonus, Transform transform)
    {
        if (playerChance > enemyChance)
        {
            Instantiate(bonus, transform.position, transform.rotation);
        }
    }

}
