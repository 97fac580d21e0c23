// Stand-in for the Unity engine's rendering and sound pieces (Material, Mesh, MeshFilter, Renderer,
// Sprite, RenderSettings, Animator, AudioClip, AudioSource). Not Unity: nothing is drawn or heard;
// they keep the state the game sets, and a playing clip ends when its length has passed in game time.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        public Color color { get; set; } = Color.white;
    }

    public class Mesh : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        Material[] instances;

        public Material[] sharedMaterials { get; set; } = new Material[0];

        /// <summary>The renderer's own copies of its shared materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (instances == null)
                    instances = System.Array.ConvertAll(sharedMaterials, m => new Material(m));
                return (Material[])instances.Clone();
            }
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
        public static Material skybox { get; set; }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Component
    {
        float playedAt, oneShotEnds = -1f;
        bool playing;

        public AudioClip clip { get; set; }

        public bool isPlaying
        {
            get { return playing && clip != null && Time.time - playedAt < clip.length || Time.time < oneShotEnds; }
        }

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
        }

        public void Stop()
        {
            playing = false;
            oneShotEnds = -1f;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            oneShotEnds = System.Math.Max(oneShotEnds, Time.time + oneShot.length);
        }
    }
}
