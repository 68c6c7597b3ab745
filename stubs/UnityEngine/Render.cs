// Stand-in for the Unity engine's look and sound, plain: nothing is drawn or heard. The Animator
// keeps its parameters and the states it is told to play (animation events come from the clips,
// so the host fires them); a renderer hands out its own copy of its material; a particle system
// plays from its activation for 5 seconds; AudioSource.PlayOneShot prints the clip and volume.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name + " (Instance)";
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        Material assigned;
        [NonSerialized] bool own;

        /// <summary>The renderer's own material: the first read copies the shared one.</summary>
        public Material material
        {
            get
            {
                if (!own && assigned != null) assigned = new Material(assigned);
                own = true;
                return assigned;
            }
            set
            {
                assigned = value;
                own = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;

        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            states[layer] = new AnimatorStateInfo { state = stateName, normalizedTime = normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return states.TryGetValue(layer, out AnimatorStateInfo s) ? s : new AnimatorStateInfo();
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        [NonSerialized] float playedAt;

        void Awake() { playedAt = Time.time; }

        public bool isStopped { get { return Time.time - playedAt >= 5; } }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("sound " + (clip == null ? "none" : clip.name) + " " + volumeScale.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
