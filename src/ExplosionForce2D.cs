/*
 * Extension methods that push a Rigidbody2D away from a point with a force that falls off linearly
 * with distance.
 */
using UnityEngine;

public static class ExplosionForce2D
{
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
    {
        var dir = (body.transform.position - explosionPosition);
        // For example, radius 5 at distance 2 gives a factor of 0.6. Beyond the radius the factor
        // turns negative and the push reverses.
        float wearoff = 1 - (dir.magnitude / explosionRadius);
        body.AddForce(dir.normalized * explosionForce * wearoff);
    }

    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier)
    {
        var dir = (body.transform.position - explosionPosition);
        float wearoff = 1 - (dir.magnitude / explosionRadius);

        var baseForce = dir.normalized * explosionForce * wearoff;
        body.AddForce(baseForce);

        // Uplift does not depend on the body's distance: upliftModifier 1 with radius 4 gives 0.75
        // of explosionForce upward.
        float upliftWearoff = 1 - upliftModifier / explosionRadius;
        var upliftForce = Vector2.up * explosionForce * upliftWearoff;
        body.AddForce(upliftForce);
    }
}
