// Replacement for the third-party camera-shake package, which no registry here serves; written from
// its callers. A component on the main camera: each shake grows over fadeIn and dies over fadeOut,
// and the camera stands off its rest position by their summed current magnitude.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        class Shake
        {
            public float magnitude, roughness, fadeIn, fadeOut, age;

            public float Current => age < fadeIn ? magnitude * age / fadeIn
                : magnitude * Math.Max(0, 1 - (age - fadeIn) / fadeOut);
        }

        [NonSerialized] readonly List<Shake> shakes = new List<Shake>();
        [NonSerialized] Vector3 rest, from, to;
        [NonSerialized] float tick;

        void Awake()
        {
            Instance = this;
        }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (shakes.Count == 0)
            {
                rest = transform.position;
                from = Random.onUnitSphere;
                to = Random.onUnitSphere;
            }
            shakes.Add(new Shake { magnitude = magnitude, roughness = roughness, fadeIn = fadeInTime, fadeOut = fadeOutTime });
        }

        void Update()
        {
            if (shakes.Count == 0) return;
            foreach (Shake s in shakes) s.age += Time.deltaTime;
            shakes.RemoveAll(s => s.age >= s.fadeIn + s.fadeOut);
            float size = shakes.Sum(s => s.Current);
            if (size <= 0)
            {
                transform.position = rest;
                return;
            }
            // Roughness sets how fast the offset wanders from one random direction to the next.
            tick += Time.deltaTime * shakes.Sum(s => s.Current * s.roughness) / size;
            while (tick >= 1)
            {
                tick -= 1;
                from = to;
                to = Random.onUnitSphere;
            }
            Vector3 direction = from * (1 - tick) + to * tick;
            direction.z = 0;
            transform.position = rest + direction.normalized * size;
        }
    }
}
