// Stands in for the Unity engine (UnityEngine 4.6): sound, animation, text, fonts, Resources and
// PlayerPrefs, with only the members that the game's scripts and the stand-in player call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps only names, lengths, flags and text, with nothing to hear or draw. A playing source
    /// stops on the simulated clock once its clip's length has passed, an animation only records
    /// the last clip it was told to play, and PlayerPrefs and Resources read files that sit beside
    /// the program.
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float time;
        public float volume = 1;
        double startedAt;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            startedAt = Engine.time;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>Ends the play once the clip's length has passed, unless it loops.</summary>
        internal void Advance()
        {
            if (isPlaying && !loop && Engine.time - startedAt >= clip.length - 1e-6)
                isPlaying = false;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>The clip played last; there is no renderer to play it.</summary>
        public string lastPlayed { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name))
                    states[name] = new AnimationState();
                // An unknown clip name gets a new state with speed 1 here, where Unity returns
                // null.
                return states[name];
            }
        }

        public void Play(string animation)
        {
            lastPlayed = animation;
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            flags[name] = value;
        }
    }

    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public static class Resources
    {
        static readonly Font arial = new Font("Arial");

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>The asset at Resources/path.(any extension) beside the build, named by its path, or null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            Object asset = null;
            if (file != null && file.EndsWith(".wav"))
                asset = Wav(path, File.ReadAllBytes(file));
            else if (file != null && file.EndsWith(".ttf"))
                asset = new Font(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>A clip as long as the WAV file's header says.</summary>
        static AudioClip Wav(string name, byte[] wav)
        {
            int channels = BitConverter.ToInt16(wav, 22), frequency = BitConverter.ToInt32(wav, 24);
            int blockAlign = BitConverter.ToInt16(wav, 32), dataSize = BitConverter.ToInt32(wav, 40);
            return AudioClip.Create(name, dataSize / blockAlign, channels, frequency, false);
        }

        /// <summary>The engine's own assets: its built-in Arial font.</summary>
        public static T GetBuiltinResource<T>(string path) where T : Object
        {
            return path == "Arial.ttf" ? arial as T : null;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, so that the next start reads it back.</summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> prefs = File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return prefs.GetValueOrDefault(key, string.Empty);
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
            // The file is rewritten on every set, where Unity saves on quit or when Save is
            // called.
            Save();
        }

        public static int GetInt(string key)
        {
            int value;
            return int.TryParse(GetString(key), out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public Font font;
        public int fontSize;
        public string text = string.Empty;
    }
}
