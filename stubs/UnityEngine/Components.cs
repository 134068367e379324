// Plain stand-in for the Unity engine: built-in components and assets (animation, sound, particles, lines, canvas, sprites, nav agent).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    // Parameters are only remembered; the host reads them through `parameters`. A trigger, once set, stays true.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new();
        public IReadOnlyDictionary<string, object> parameters => values;
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip)
        {
            if (!isActiveAndEnabled) EngineHost.Print("Can not play a disabled audio source");
            else if (!clip) EngineHost.Print("PlayOneShot was called with a null AudioClip.");
            else EngineHost.Print("Sound: " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] float shapeRadius = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only raises a flag that never goes back to false, unlike Unity, where isPlaying turns
        /// false once the system has stopped.
        /// </summary>
        public void Play() { isPlaying = true; }
        public ShapeModule shape => new(this);

        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
            public float radius { get => ps.shapeRadius; set => ps.shapeRadius = value; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] positions = new Vector3[2];
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true, interactable = true;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new();
        /// <summary>
        /// Always returns true in this stub, unlike Unity, which returns false when no exposed
        /// parameter has that name.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }

    public class AudioMixerSnapshot : Object
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, where the mixer moves to this snapshot's
        /// settings over timeToReach seconds.
        /// </summary>
        public void TransitionTo(float timeToReach) { }
    }
}

namespace UnityEngine.AI
{
    // No nav mesh: walks straight toward the destination at speed, keeping its own height.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool isStopped;
        [SerializeField] Vector3 dest;
        public bool hasPath { get; private set; }
        public Vector3 destination { get => dest; set { dest = value; hasPath = true; } }
        Vector3 Flat(Vector3 p) => new(p.x, dest.y, p.z);

        internal override void EngineTick()
        {
            if (isStopped || !hasPath) return;
            Vector3 p = transform.position, target = new Vector3(dest.x, p.y, dest.z);
            float left = Vector3.Distance(p, target) - stoppingDistance;
            if (left <= 0) return;
            transform.position = p + (target - p).normalized * Math.Min(left, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame: every root not kept by DontDestroyOnLoad is destroyed, then the host builds the scene.
        public static void LoadScene(int sceneBuildIndex) => EngineHost.pendingScene = sceneBuildIndex;
    }
}
