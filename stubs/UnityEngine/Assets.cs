// Stand-in for Unity's assets, audio, logging and runtime services (UnityEngine): not Unity, only
// the members that the game's scripts call. Assets are blank placeholders named after what they
// show or play; a sound is heard as a printed line.
using System;
using System.Text.Json;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Font : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        public float volume = 1f;

        public float time;

        public bool loop;

        private double playEnds = double.MinValue;

        /// <summary>
        /// True from Play until Stop or, unless looping, the clip's end.
        /// </summary>
        public bool isPlaying
        {
            get { return Engine.Now < this.playEnds; }
        }

        public void Play()
        {
            this.playEnds = this.loop ? double.MaxValue : Engine.Now + this.clip.length - this.time;
            Hear(this.clip);
        }

        public void Stop()
        {
            this.playEnds = double.MinValue;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Hear(clip);
        }

        private static void Hear(AudioClip clip)
        {
            Console.WriteLine("[sound] " + clip.name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The art is missing, so every asset is a blank placeholder named after its path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
