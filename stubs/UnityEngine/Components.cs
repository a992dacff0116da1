// Stand-in for the Unity engine: saved data, logging, sound, particles, sprites, camera and animator
// as plain state; nothing is heard or drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>There is no renderer: nothing is drawn.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default) { }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public class AudioClip : Object { }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        /// <summary>The object's position lies inside Camera.main's orthographic view.</summary>
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                if (cam == null || !gameObject.activeInHierarchy) return false;
                Vector3 d = transform.position - cam.transform.position;
                return Math.Abs(d.x) <= cam.orthographicSize * cam.aspect && Math.Abs(d.y) <= cam.orthographicSize;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 16 / 9f;
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class AnimationClip
    {
        public float length;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>The state playing now: the first one added until Play picks another.</summary>
        public string state;

        /// <summary>Gives the animator a named state of that many seconds, as its controller would.</summary>
        public void AddState(string name, float length)
        {
            lengths[name] = length;
            state ??= name;
        }

        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { length = state == null ? 0 : lengths[state] };
        /// <summary>One entry per clip of the current state: each state here holds one clip.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) =>
            state == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = new AnimationClip { length = lengths[state] } } };
    }
}
