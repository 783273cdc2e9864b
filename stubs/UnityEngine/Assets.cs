// Stand-in for Unity's Resources and assets. Text assets are read from the Resources folder beside
// the program; sprites and audio clips are missing art and sound, so each is a blank placeholder.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
        public Rect textureRect { get { return new Rect(100, 100); } }
    }

    public class AudioClip : Object { }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".json");
                return File.Exists(file) ? (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) } : null;
            }
            if (typeof(T) == typeof(AudioClip)) return (T)(Object)new AudioClip { name = path };
            return (T)(Object)new Sprite { name = path };
        }

        /// <summary>A character sheet: 4 directions of 3 frames.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Enumerable.Range(0, 12).Select(i => (T)(Object)new Sprite { name = path + "_" + i }).ToArray();
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip c) { }
    }

    /// <summary>Plays no animation; it keeps the parameters that are set on it.</summary>
    public class Animator : Behaviour
    {
        public readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
    }
}
