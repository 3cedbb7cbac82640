/*
 * Spawns waves of meteor prefabs at points from BoundarySizeByScreen and aims them back into the
 * play area. Start fetches GameController on the same object and the Boundary-tagged object's
 * BoundarySizeByScreen, then starts SpawningMeteors. After startWait, each wave instantiates
 * hazardCount meteors, each given a random speed and a direction set by which side
 * limits.randomSpawn lies on and where along it. Spawning ends once GameController reports victory
 * or game over; GameController.AddScore raises difficulty through IncreaseDifficulty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets._2D;

public class MeteorManager : MonoBehaviour
{
    /// <summary>
    /// Each prefab needs a MeteorEnemy component, through which every spawned meteor is configured;
    /// the array must not be empty.
    /// </summary>
    public GameObject[] hazards;
    public int hazardCount;

    /// <summary>
    /// Upper bounds for random speed: the full value along the axis leading away from the spawn
    /// side, a tenth of it across. Raised by 10 per IncreaseDifficulty.
    /// </summary>
    public Vector2 meteorSpeed;


    /// <summary>
    /// The pause between meteors is random in 1..spawnWait seconds.
    /// </summary>
    public float spawnWait;
    public float startWait;
    public float waveWait;

    private BoundarySizeByScreen limits;
    private GameController gameController;
    /// <summary>
    /// Added to each meteor's hp and damages only in endlessMode; each rises by 3 per
    /// IncreaseDifficulty.
    /// </summary>
    public int increaseHp = 5;
    public int increaseDamages = 5;

    public bool endlessMode;


    void Start()
    {
        gameController = GetComponent<GameController>();
        if (gameController != null)
        {
            Debug.Log("GameController Script found");
        }

        if(gameController == null)
        {
            Debug.Log("Cannot Find 'GameController' Script");
        }

        // A Boundary-tagged object must exist, since GetComponent is called on the result
        // directly.
        limits = GameObject.FindGameObjectWithTag("Boundary").GetComponent<BoundarySizeByScreen>();
        if (limits != null)
        {
            Debug.Log("BoundarySizeByScreen Script found");
        }
        if(limits == null)
        {
            Debug.Log("Cannot Find 'BoundarySizeByScreen' Script");
        }

        StartCoroutine(SpawningMeteors());

    }

    /// <summary>
    /// Affects only meteors spawned afterwards. Example: after two calls meteorSpeed has grown by
    /// 20 on each axis and increaseHp is 11.
    /// </summary>
    public void IncreaseDifficulty()
    {
        meteorSpeed.x += 10;
        meteorSpeed.y += 10;
        increaseHp+=3;
        increaseDamages+=3;
    }


    IEnumerator SpawningMeteors()
    {
        yield return new WaitForSeconds(startWait);

        Debug.Log("Starting the Wave");              
        // Checked only at the start of each wave; within a wave, the check after each meteor ends
        // the coroutine.
        while(true != gameController.victory && true != gameController.gameOver)
        {
            for (int i = 0; i < hazardCount; i++)
            {
                Quaternion spawnRotation = Quaternion.identity;

                // Any prefab index 0..Length-1 is equally likely; the meteor appears at
                // limits.randomSpawn.
                GameObject meteor = Instantiate(hazards[Random.Range(0, hazards.Length)], limits.randomSpawn, spawnRotation);
                
                if(endlessMode)
                {
                    meteor.GetComponent<MeteorEnemy>().hp += increaseHp;
                    meteor.GetComponent<MeteorEnemy>().damages += increaseDamages;
                }

                #region  Left Side Spawn

                // The side is found by exact equality of randomSpawn with each side's spawn
                // position; a spawn matching none gets no speed or direction from this method.
                if (limits.randomSpawn == limits.spawnPositionLeft)
                {
                    // Example with meteorSpeed (50, 30): x speed 1..50 and y speed 1..3.
                    meteor.GetComponent<MeteorEnemy>().speed = new Vector2(Random.Range(1, meteorSpeed.x), (Random.Range(1f, meteorSpeed.y / 10)));
                    //Left Top Corner
                    if (limits.randomSpawn.y == limits.spawnValues.y)
                    {
                        // The checks run in order and each match overwrites direction, so the last
                        // matching check wins: y == 0 matches both the >= 0 and == 0 checks and
                        // keeps the middle direction.
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(1, -1);
                    }
                    //Left Top
                    if (limits.randomSpawn.y >= 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(1, Random.Range(-1, 0));
                    }
                    // Left Middle
                    if (limits.randomSpawn.y == 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(1, Random.Range(-1, 1));
                    }
                    // Left Down
                    if (limits.randomSpawn.y < 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(1, Random.Range(1, 0));
                    }
                    //Left Down Corner
                    if (limits.randomSpawn.y == -limits.spawnValues.y)
                    {
                        // Because it is last, this check decides the direction whenever y equals
                        // -spawnValues.y.
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(1, 1);
                    }

                }
                #endregion
                #region Right Side Spawn
                // Mirrors the left side with a negative x direction.
                if (limits.randomSpawn == limits.spawnPositionRight)
                {
                    meteor.GetComponent<MeteorEnemy>().speed = new Vector2(Random.Range(1, meteorSpeed.x), (Random.Range(1f, meteorSpeed.y / 10)));
                    //Right Top Corner
                    if (limits.randomSpawn.y == limits.spawnValues.y)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(-1, -1);
                    }
                    //Right Top
                    if (limits.randomSpawn.y >= 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(-1, Random.Range(-1, 0));
                    }
                    // Right Middle
                    if (limits.randomSpawn.y == 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(-1, Random.Range(-1, 1));
                    }
                    // Right Down
                    if (limits.randomSpawn.y < 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(-1, Random.Range(1, 0));
                    }
                    //Right Down Corner
                    if (limits.randomSpawn.y == -limits.spawnValues.y)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(-1, 1);
                    }
                }
                #endregion
                #region Up Side Spawn
                // Top and bottom spawns swap the axes: the full meteorSpeed.y bound applies to y
                // and a tenth of meteorSpeed.x to x.
                if (limits.randomSpawn == limits.spawnPositionUp)
                {
                    meteor.GetComponent<MeteorEnemy>().speed = new Vector2((Random.Range(1f, meteorSpeed.x / 10)), Random.Range(1, meteorSpeed.y));
                    //Top Left Corner
                    if (limits.randomSpawn.x == limits.spawnValues.x)
                    {
                        // As on the sides, later matching checks overwrite earlier ones.
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(-1, -1);
                    }
                    //Top Left
                    if (limits.randomSpawn.x >= 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(Random.Range(-1, 0), -1);
                    }
                    // Top Middle
                    if (limits.randomSpawn.x == 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(Random.Range(-1, 1), -1);
                    }
                    // Top Right
                    if (limits.randomSpawn.x < 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(Random.Range(1, 0), -1);
                    }
                    //Top Right Corner
                    if (limits.randomSpawn.x == -limits.spawnValues.x)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(1, -1);
                    }
                }
                #endregion
                #region Down Side Spawn
                // Mirrors the top side with an upward y direction.
                if (limits.randomSpawn == limits.spawnPositionDown)
                {
                    meteor.GetComponent<MeteorEnemy>().speed = new Vector2((Random.Range(1f, meteorSpeed.x / 10)), Random.Range(1, meteorSpeed.y));

                    //Down Left Corner
                    if (limits.randomSpawn.x == limits.spawnValues.x)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(-1, 1);
                    }

                    //Down Left
                    if (limits.randomSpawn.x >= 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(Random.Range(-1, 0), 1);
                    }
                    // Down Middle
                    if (limits.randomSpawn.x == 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(Random.Range(-1, 1), 1);
                    }
                    // Down Right
                    if (limits.randomSpawn.x < 0)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(Random.Range(1, 0), 1);
                    }
                    //Down Right Corner
                    if (limits.randomSpawn.x == -limits.spawnValues.x)
                    {
                        meteor.GetComponent<MeteorEnemy>().direction = new Vector2(1, 1);
                    }
                }
                #endregion

                // Runs after every read of limits.randomSpawn for this meteor.
                limits.UpdateRandomSpawnValues();
                yield return new WaitForSeconds(Random.Range(1f, spawnWait));

                // Acts as a single check: yield break ends the whole coroutine, so spawning stops
                // after the current meteor's pause once victory or game over is set.
                while(true == gameController.victory || true == gameController.gameOver)
                {
                    yield break;
                }
            }
            // waveWait seconds separate the last meteor of one wave from the first of the next.
            yield return new WaitForSeconds(waveWait);
        }
    }
}
