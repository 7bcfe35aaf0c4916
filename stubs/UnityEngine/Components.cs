// Stand-in for the Unity engine's rendering, animation, audio and canvas pieces: they hold their values and
// draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Missing art is a blank sprite.</summary>
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Material() { }
        public Material(Material source) { foreach (var kv in source._values) _values[kv.Key] = kv.Value; }
        public void SetColor(string name, Color value) => _values[Shader.PropertyToID(name)] = value;
        public Color GetColor(string name) => _values.TryGetValue(Shader.PropertyToID(name), out var v) ? (Color)v : Color.white;
        public void SetFloat(string name, float value) => _values[Shader.PropertyToID(name)] = value;
        public float GetFloat(string name) => _values.TryGetValue(Shader.PropertyToID(name), out var v) ? (float)v : 0;
    }

    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();
        public void SetColor(int id, Color value) => _values[id] = value;
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetFloat(int id, float value) => _values[id] = value;
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetVector(int id, Vector3 value) => _values[id] = value;
        public Color GetColor(int id) => _values.TryGetValue(id, out var v) ? (Color)v : default;
        public float GetFloat(int id) => _values.TryGetValue(id, out var v) ? (float)v : 0;
        public void Clear() => _values.Clear();
        internal void CopyFrom(MaterialPropertyBlock other)
        {
            _values.Clear();
            if (other != null) foreach (var kv in other._values) _values[kv.Key] = kv.Value;
        }
    }

    public class Renderer : Component
    {
        private MaterialPropertyBlock _block;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        public Material material { get => sharedMaterial ??= new Material(); set => sharedMaterial = value; }
        public Material[] materials { get => new[] { material }; set => material = value.FirstOrDefault(); }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public void SetPropertyBlock(MaterialPropertyBlock block) => _block = block;
        public void GetPropertyBlock(MaterialPropertyBlock block) => block.CopyFrom(_block);
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = Array.Empty<Vector3>();
        public int[] triangles { get; set; } = Array.Empty<int>();
        public Vector2[] uv { get; set; } = Array.Empty<Vector2>();
        public Vector3[] normals { get; private set; } = Array.Empty<Vector3>();
        public void SetVertices(List<Vector3> inVertices) => vertices = inVertices.ToArray();
        public void Clear() { vertices = Array.Empty<Vector3>(); triangles = Array.Empty<int>(); uv = Array.Empty<Vector2>(); }
        public void RecalculateNormals() => normals = vertices.Select(_ => Vector3.up).ToArray();
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
        public Mesh sharedMesh { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public bool playOnAwake = true;
        public float duration = 1;
        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            isPlaying = true;
            if (withChildren) foreach (var p in Children()) p.isPlaying = true;
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren) foreach (var p in Children()) p.isPlaying = false;
        }
        public void Clear() { }
        private IEnumerable<ParticleSystem> Children() => GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this);
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
        public float range { get; set; } = 10;
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectOfType<Camera>();
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = transform.InverseTransformPoint(p);
            var scale = v.z > 0.01f ? Screen.height / (2 * v.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2)) : 0;
            return new Vector3(Screen.width / 2f + v.x * scale, Screen.height / 2f + v.y * scale, v.z);
        }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Evaluates linearly between its keys.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = Array.Empty<Keyframe>();
        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        public int length => keys.Length;
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (var i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    var (a, b) = (keys[i - 1], keys[i]);
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class Motion : Object { }

    /// <summary>An animation event: the method called on the animator's object at a time into its clip.</summary>
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    /// <summary>A clip as asset data: its length and its events.</summary>
    public class AnimationClip : Motion
    {
        public float length { get; set; } = 1;
        public AnimationEvent[] events { get; set; } = Array.Empty<AnimationEvent>();
    }

    /// <summary>The clips of an animator's states; a clip plays when the trigger or bool of its name is set.</summary>
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = Array.Empty<AnimationClip>();
    }

    /// <summary>Stores its parameters; a trigger stays set until ResetTrigger. Setting the trigger or bool a clip is
    /// named after plays the clip: its events are called on the object's components at their times, and a bool's clip
    /// plays again while the bool stays true.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private AnimationClip _clip;
        private float _clipTime;
        private bool _loops;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1;
        public string CurrentState { get; private set; }
        public void SetTrigger(string name)
        {
            _parameters[name] = true;
            Play(Clip(name), false);
        }
        public void ResetTrigger(string name) => _parameters.Remove(name);
        public void SetBool(string name, bool value)
        {
            _parameters[name] = value;
            if (value && _clip?.name != name) Play(Clip(name), true);
        }
        public void SetFloat(string name, float value) => _parameters[name] = value;
        public bool GetBool(string name) => _parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void Play(string stateName) => CurrentState = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => CurrentState = stateName;
        public static int StringToHash(string name) => Shader.PropertyToID(name);

        private AnimationClip Clip(string name) => runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == name);

        private void Play(AnimationClip clip, bool loops)
        {
            if (clip is null) return;
            _clip = clip;
            _clipTime = 0;
            _loops = loops;
        }

        internal static void StepAll(float dt)
        {
            foreach (var animator in Object.FindObjectsOfType<Animator>().Where(a => a.enabled && a._clip != null)) animator.Advance(dt * animator.speed);
        }

        /// <summary>Calls the events passed in this step; at its end a clip stops, or loops while its bool is true.</summary>
        private void Advance(float dt)
        {
            var clip = _clip;
            var from = _clipTime;
            _clipTime += dt;
            foreach (var e in clip.events.Where(e => e.time > from && e.time <= _clipTime).ToArray())
            {
                Host.Send(gameObject, e.functionName);
                if (_clip != clip || !gameObject.activeInHierarchy) return;
            }
            if (_clipTime < clip.length) return;
            if (_loops && GetBool(clip.name)) _clipTime -= clip.length;
            else _clip = null;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1;
    }

    /// <summary>Plays nothing; remembers what it was told.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
