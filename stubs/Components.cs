// Stand-in of Unity's API for running the game's scripts here, not the engine: the built-in components and assets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class AudioClip : Object { }

    /// <summary>Keeps its parameters and plays no clips.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.ints = new Dictionary<string, int>(ints);
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class TrailRenderer : Renderer { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    /// <summary>Mass 1, no gravity and no collisions.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        Vector2 force;

        public void AddForce(Vector2 f) => force = new Vector2(force.x + f.x, force.y + f.y);

        internal void Step()
        {
            float dt = Time.fixedDeltaTime;
            velocity = new Vector2(velocity.x + force.x * dt, velocity.y + force.y * dt);
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
            force = Vector2.zero;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;
        /// <summary>The last one-shot's clip and volume.</summary>
        public AudioClip lastOneShot;
        public float lastOneShotVolume;

        /// <summary>
        /// Play and Stop only set isPlaying, and PlayOneShot only records its arguments; Unity
        /// plays the sound through the source.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShot = clip;
            lastOneShotVolume = volumeScale;
        }
    }

    /// <summary>Orthographic, one world unit to a screen unit, the screen's origin on the camera.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x + transform.position.x, p.y + transform.position.y, p.z + transform.position.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x - transform.position.x, p.y - transform.position.y, p.z - transform.position.z);
    }
}
