/*
 * Pulses a Light2D's outer radius up and down between random limits, picking new limits and a new
 * speed after each shrink.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;

public class GlowEffect : MonoBehaviour
{

    public Light2D light2D;
    public float newRadius;
    public float radius;

    public Vector2 limitRadius;
    public float speed;
    public bool grossis;
    public bool rapetisse;

    public void Start()
    {
        light2D = GetComponent<Light2D>();
        newLimitRadius();
    }
    public void Update()
    {
        // The radius is applied before it is stepped, so the light shows the previous frame's
        // value.
        light2D.pointLightOuterRadius = radius;
        RandomRadius();
    }

    public void RandomRadius()
    {
        // If neither flag is set the radius never changes; if both are set the growing branch runs
        // and clears rapetisse.
        if (grossis == true)
        {
            rapetisse = false;
            radius += Time.deltaTime * speed;
            if (radius > limitRadius.y)
            {
                grossis = false;
                rapetisse = true;
            }
        }
        if (rapetisse == true)
        {
            grossis = false;
            radius -= Time.deltaTime * speed;
            if (radius < limitRadius.x)
            {
                grossis = true;
                rapetisse = false;
                newLimitRadius();
            }
        }
    }

    public void newLimitRadius()
    {
        // Lower limit falls in 0.5..3, upper in 5..10.
        limitRadius.x = Random.Range(0.5f, 3f);
        limitRadius.y = Random.Range(5f, 10f);
        // speed drifts by up to 2 either way each cycle, and stays positive.
        speed = Mathf.Abs(Random.Range(speed - 2f, speed + 2f));
    }

}
