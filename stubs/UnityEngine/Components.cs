// Stand-in for the Unity engine's components (audio, animation, physics, colliders, lights,
// renderers, particles, sprites): a plain replacement that keeps the state the scripts set and read
// back, not the Unity engine. There is no physics step or renderer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float endsAt = -1;
        /// <summary>Every clip started on this source, oldest first.</summary>
        public List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying => Time.time < endsAt;

        public void Play() => Start(clip);
        public void PlayOneShot(AudioClip oneShot) => Start(oneShot);
        public void Stop() => endsAt = -1;

        void Start(AudioClip c)
        {
            if (c == null) return;
            played.Add(c);
            endsAt = Math.Max(endsAt, Time.time + c.length);
        }

        internal override void Cloned()
        {
            base.Cloned();
            played = new List<AudioClip>();
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The parameters set so far; a trigger reads back as a set bool, as in Unity.</summary>
        public SortedDictionary<string, bool> parameters = new SortedDictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => parameters[name] = true;

        internal override void Cloned()
        {
            base.Cloned();
            parameters = new SortedDictionary<string, bool>(parameters);
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode)
            => velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime / mass;

        /// <summary>Pushes away from the point, weaker with distance; nothing beyond the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            Vector3 dir = distance > 0 ? away / distance : Vector3.up;
            velocity += dir * (explosionForce * (1 - distance / explosionRadius) / mass);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Light : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class EllipsoidParticleEmitter : Component
    {
        public bool emit;
    }

    public class Sprite : Object { }
}
