// Stand-in for the Unity engine: the built-in components the game uses. Nothing is rendered;
// AudioSource.Play writes a line to standard output, which is the speaker here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    /// <summary>
    /// Keeps its parameters; a trigger stays set until a transition would consume it.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _parameters = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value)
        {
            _parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return _parameters.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            _parameters[name] = true;
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        private double _playedAt = double.NegativeInfinity;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;

        /// <summary>
        /// True while the clip runs, or for ever once a looping clip has started.
        /// </summary>
        public bool isPlaying
        {
            get { return clip != null && (loop ? _playedAt > double.NegativeInfinity : Engine.time < _playedAt + clip.length); }
        }

        public void Play()
        {
            _playedAt = Engine.time;
            Console.WriteLine("[sound] " + (clip == null ? "(none)" : clip.name) + " " + volume.ToString("0.00") + (mute ? " (muted)" : string.Empty));
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// A box of the given size around the object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
    }
}
