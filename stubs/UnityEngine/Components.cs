// Stand-in for the Unity engine: the built-in components the scripts use (2D physics bodies and
// circles, animator, sprite, audio), holding their state for the frame loop and the screen's print.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D { FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        internal Vector2? target;

        public void MovePosition(Vector2 position) { target = position; }

        internal override string State => $"Rigidbody2D velocity {velocity} {constraints}";
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal override string State => $"{GetType().Name} {(enabled ? "on" : "off")}{(isTrigger ? " trigger" : "")}";
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit2D { }

    public class SpriteRenderer : Component { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        /// <summary>Every trigger set, in order (stand-in only: Unity consumes them).</summary>
        public readonly List<string> Triggers = new List<string>();

        /// <summary>
        /// Parameters are only stored here, with no state machine or animation driven by them,
        /// unlike Unity.
        /// </summary>
        public void SetBool(string name, bool value) { _parameters[name] = value; }
        public void SetInteger(string name, int value) { _parameters[name] = value; }
        public void SetTrigger(string name) { Triggers.Add(name); }
        public bool GetBool(string name) => _parameters.TryGetValue(name, out object v) && (bool)v;
        public int GetInteger(string name) => _parameters.TryGetValue(name, out object v) ? (int)v : 0;

        internal override string State => "Animator " + string.Join(" ", _parameters.Select(p => p.Key + "=" + p.Value))
            + (Triggers.Count > 0 ? " last trigger " + Triggers.Last() : "");
    }

    /// <summary>A silent placeholder with a length.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public float maxDistance = 500;
        float _time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip;
            _time = 0;
        }

        public void Stop() { isPlaying = false; }

        internal void Advance()
        {
            if (isPlaying && !loop && (_time += Time.deltaTime) >= clip.length) isPlaying = false;
        }

        internal override string State =>
            $"AudioSource {(clip ? clip.name : "no clip")} volume {volume:0.00} {(isPlaying ? "playing" : "stopped")}";
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public AudioMixer() { Engine.mixers.Add(this); }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);

        /// <summary>
        /// This stub stores any name and returns true, whereas Unity returns false for a parameter
        /// the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
    }
}
