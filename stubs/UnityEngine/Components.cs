// Stand-in for the Unity engine (UnityEngine): the built-in components the game's scripts use. No
// physics: AddForce changes the velocity and collisions come from the host. Audio is a device
// stand-in that records what is played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;

        public Collision2D(Collider2D collider) { this.collider = collider; }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public readonly List<(AudioClip clip, float volume)> played = new List<(AudioClip, float)>();

        public void PlayOneShot(AudioClip oneShot, float volumeScale) => played.Add((oneShot, volume * volumeScale));
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }
}
