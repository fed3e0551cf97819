// Stand-in for Unity (UnityEngine built-in components and assets): physics body, animator, renderer,
// audio, camera and collider, keeping what a screen would show readable. It draws and plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>The engine moves the transform by this each frame.</summary>
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour { }

    public class Camera : Behaviour { }

    public class Animator : Behaviour
    {
        public readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public Material material = new Material();
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        /// <summary>The last clip played, for the screen print.</summary>
        public AudioClip lastClip;
        public void PlayOneShot(AudioClip clip) => lastClip = clip;
    }
}
