/*
 * Randomizes a particle system once in Start: the shape's rotation, the object's position and
 * rotation, and the noise module's strength, quality and amounts. Update does nothing, so the
 * values stay as set.
 */
using UnityEngine;

public class IncreaseParticleRandomness : MonoBehaviour
{
    public int globalRandomnessPosition;

    public Vector3 noisePower;
    public float constantMax;
    public ParticleSystemNoiseQuality quality;
    public float frequency;
    public float positionFrequency;
    public float rotationFrequency;
    public float sizeFrequency;

    private ParticleSystem particles;
    // Start is called before the first frame update
    void Start()
    {
        particles = GetComponent<ParticleSystem>();


        // rotation is a Vector3 copy, so the changed value must be written back through the
        // module.
        var shapeRotation = particles.shape.rotation;
        shapeRotation.x = Random.Range(0, 360);
        var shape = particles.shape;
        shape.rotation = shapeRotation;

        Vector3 position = gameObject.transform.position;
        // Offsets are whole numbers from -globalRandomnessPosition up to one less than it; 0 gives
        // no offset.
        position.x += Random.Range(-globalRandomnessPosition, globalRandomnessPosition);
        position.y += Random.Range(-globalRandomnessPosition, globalRandomnessPosition);
        gameObject.transform.position = position;

        Quaternion rotation = gameObject.transform.rotation;
        rotation.z = Random.Range(0, 360);
        gameObject.transform.rotation = rotation;

        // Particle module structs write through to the system, so setting fields on this local
        // copy changes the particle system.
        var noise = particles.noise;

        var strength = noise.strength;
        strength.constantMin = 1;
        strength.constantMax = constantMax;
        noise.strength = strength;

        noise.quality = RandomNoiseQuality();
        noise.positionAmount = Random.Range(0, positionFrequency);
        noise.rotationAmount = Random.Range(0, rotationFrequency);
        noise.sizeAmount = Random.Range(0, sizeFrequency);
    }
    void Update()
    {
    }

    public ParticleSystemNoiseQuality RandomNoiseQuality()
    {
        // Ints 0..2, one per quality level; the choice is also kept in quality.
        int r = Random.Range(0, 3);

        if (r == 0)
            quality = ParticleSystemNoiseQuality.Low;
        else if (r == 1)
            quality = ParticleSystemNoiseQuality.Medium;
        else if (r == 2)
            quality = ParticleSystemNoiseQuality.High;

        return quality;
    }
}
