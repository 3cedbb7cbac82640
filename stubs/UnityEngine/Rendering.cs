// Stand-in for the game engine, not the engine itself: the screen, the orthographic camera and its
// view box, renderers, materials, particles and lights. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size takes effect at once and fullscreen is ignored here; Unity applies a
            // resolution change only when the current frame ends.
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>Orthographic, looking along +z from its transform.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        public float aspect => (float)Screen.width / Screen.height;

        Vector2 half => new Vector2(orthographicSize * aspect, orthographicSize);

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            // The camera's rotation is ignored here; in Unity the view follows the camera's
            // orientation.
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x * 2 - 1) * half.x, p.y + (v.y * 2 - 1) * half.y, p.z + v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / half.x + 1) / 2 * Screen.width, ((w.y - p.y) / half.y + 1) / 2 * Screen.height, w.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 extents => size / 2;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            // The normal is kept as given here, whereas Unity normalizes it, so distances scale
            // with its length unless it is unit-length.
            normal = inNormal;
            distance = -(inNormal.x * inPoint.x + inNormal.y * inPoint.y + inNormal.z * inPoint.z);
        }

        public float GetDistanceToPoint(Vector3 p) => normal.x * p.x + normal.y * p.y + normal.z * p.z + distance;
    }

    public static class GeometryUtility
    {
        /// <summary>The view's box: left, right, bottom, top, near, far.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Vector3 low = camera.ViewportToWorldPoint(new Vector3(0, 0, camera.nearClipPlane));
            Vector3 high = camera.ViewportToWorldPoint(new Vector3(1, 1, camera.farClipPlane));
            return new[]
            {
                new Plane(Vector3.right, low), new Plane(-Vector3.right, high), new Plane(Vector3.up, low),
                new Plane(-Vector3.up, high), new Plane(-Vector3.back, low), new Plane(Vector3.back, high),
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) => planes.All(p =>
        {
            Vector3 far = new Vector3(p.normal.x >= 0 ? bounds.max.x : bounds.min.x,
                p.normal.y >= 0 ? bounds.max.y : bounds.min.y, p.normal.z >= 0 ? bounds.max.z : bounds.min.z);
            return p.GetDistanceToPoint(far) >= 0;
        });
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            // An unknown name yields a new shader here, whereas Unity returns null for a shader it
            // cannot find.
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public sealed class Material : Object
    {
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) : this(source.shader) { name = source.name; }
    }

    public sealed class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool ownMaterial;

        /// <summary>The renderer's own copy, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial) sharedMaterial = new Material(sharedMaterial ?? new Material((Shader)null));
                ownMaterial = true;
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }

        /// <summary>A box at its object, of the object's scale.</summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public string sortingLayerName = "Default";
    }

    public sealed class MeshRenderer : Renderer { }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public enum ParticleSystemNoiseQuality { Low, Medium, High }

    public sealed class ParticleSystem : Component
    {
        public float duration = 1;
        public int maxParticles = 1000;
        public Vector3 shapeRotation;
        public MinMaxCurve noiseStrength;
        public ParticleSystemNoiseQuality noiseQuality = ParticleSystemNoiseQuality.High;
        public MinMaxCurve noisePositionAmount = 1, noiseRotationAmount, noiseSizeAmount;
        [NonSerialized] public Particle[] particles = new Particle[0];
        [NonSerialized] float playedAt = float.NegativeInfinity;

        public MainModule main => new MainModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public NoiseModule noise => new NoiseModule(this);
        /// <summary>
        /// Playing ends one duration after Play here, whereas a Unity system loops by default and
        /// stays playing.
        /// </summary>
        public bool isPlaying => Time.time - playedAt < duration;

        public void Play() => playedAt = Time.time;

        /// <summary>Keeps at most the system's max particles.</summary>
        public void SetParticles(Particle[] source, int size) => particles = source.Take(Math.Min(size, maxParticles)).ToArray();

        public struct Particle
        {
            public Vector3 position;
            public float startSize;
            public Vector3 velocity;
            public Color startColor;
        }

        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constantMin = constant, constantMax = constant };
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float duration => system.duration;
        }

        public struct ShapeModule
        {
            readonly ParticleSystem system;
            internal ShapeModule(ParticleSystem system) { this.system = system; }
            public Vector3 rotation { get => system.shapeRotation; set => system.shapeRotation = value; }
        }

        /// <summary>Writes through to its system; a copied MinMaxCurve does not.</summary>
        public struct NoiseModule
        {
            readonly ParticleSystem system;
            internal NoiseModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve strength { get => system.noiseStrength; set => system.noiseStrength = value; }
            public ParticleSystemNoiseQuality quality { get => system.noiseQuality; set => system.noiseQuality = value; }
            public MinMaxCurve positionAmount { get => system.noisePositionAmount; set => system.noisePositionAmount = value; }
            public MinMaxCurve rotationAmount { get => system.noiseRotationAmount; set => system.noiseRotationAmount = value; }
            public MinMaxCurve sizeAmount { get => system.noiseSizeAmount; set => system.noiseSizeAmount = value; }
        }
    }
}

namespace UnityEngine.Experimental.Rendering.LWRP
{
    public sealed class Light2D : Behaviour
    {
        public float pointLightOuterRadius = 1;
    }
}
