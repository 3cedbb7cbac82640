/*
 * Fills the attached ParticleSystem once, in Start, with maxStars motionless particles of random
 * size and the set color, placed in a rectangle or on a sphere.
 */
using UnityEngine;

public class Starfield : MonoBehaviour
{
    public Vector2 starSize;
    public Vector2 universeSize;

    private ParticleSystem.Particle[] points;
    public int maxStars = 100;
    public Color color;

    public int universeRadius;

    public bool isSquare;
    public bool isSphere;
    public bool isDonuts;

    public ParticleSystem newParticleSystem;

    void Create()
    {
        points = new ParticleSystem.Particle[maxStars];

        for (int i = 0; i < maxStars; i++)
        {
            // With both shape flags set, the sphere position replaces the rectangle one; with
            // neither, each star stays at the origin.
            if (isSquare == true)
            {
                points[i].position = new Vector2(Random.Range(-universeSize.x, universeSize.x), Random.Range(-universeSize.y, universeSize.y));
            }
            if (isSphere == true)
            {
                // Points lie on the sphere's surface at distance universeRadius.
                points[i].position = Random.onUnitSphere * universeRadius;
            }
            points[i].startSize = Random.Range(starSize.x, starSize.y);
            points[i].velocity = Vector2.zero;
            points[i].startColor = color;
        }

        newParticleSystem = gameObject.GetComponent<ParticleSystem>();

        newParticleSystem.SetParticles(points, points.Length);
        newParticleSystem.Play();
    }

    // Use this for initialization
    void Start()
    {
        Create();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
