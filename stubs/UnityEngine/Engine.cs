// Stands in for the Unity engine (UnityEngine 4.6): the frame loop on a simulated clock that drives
// the scripts, level loading, and the plain value types and static helpers that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The engine's running part, which no script calls: the player and the tests step it.
    /// </summary>
    public static class Engine
    {
        public const int FramesPerSecond = 60;

        /// <summary>What builds each level, by its name, as the player registers it.</summary>
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static long frame;
        internal static string nextLevel;

        internal static double time { get { return (double)frame / FramesPerSecond; } }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
        }

        /// <summary>Takes a prefab out of the scene: Find does not see it and it gets no Start or Update.</summary>
        public static GameObject Prefab(GameObject go)
        {
            scene.Remove(go);
            return go;
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            frame++;
            StartScripts();
            foreach (var script in Scripts())
                if (script.started && script.gameObject.activeInHierarchy)
                    script.Call("Update");
            var due = routines.Where(r => r.resumeAt <= time + 1e-6).ToList();
            routines = routines.Except(due).ToList();
            foreach (var routine in due)
                Run(routine.owner, routine.body);
            foreach (var source in scene.SelectMany(go => go.GetComponents<AudioSource>()))
                source.Advance();
            foreach (var go in doomed)
            {
                go.destroyed = true;
                scene.Remove(go);
            }
            doomed.Clear();
            if (nextLevel != null)
                Load();
        }

        static MonoBehaviour[] Scripts()
        {
            return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
        }

        static void StartScripts()
        {
            foreach (var script in Scripts())
                if (!script.started)
                {
                    script.started = true;
                    script.Call("Start");
                }
        }

        /// <summary>Goes on with a coroutine until its next yield, unless its object is gone or inactive.</summary>
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy || !body.MoveNext())
                return;
            var wait = body.Current as WaitForSeconds;
            routines.Add(new Routine { owner = owner, body = body, resumeAt = time + (wait == null ? 0 : wait.seconds) });
        }

        /// <summary>Drops every object of the current scene and builds the next one.</summary>
        static void Load()
        {
            foreach (var go in scene)
                go.destroyed = true;
            scene.Clear();
            routines.Clear();
            Application.loadedLevelName = nextLevel;
            nextLevel = null;
            levels[Application.loadedLevelName]();
            StartScripts();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads the level at the end of the current frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.nextLevel = name;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Screen
    {
        public static int height { get; set; } = 1080;
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>A number from min to max, both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * random.Next(int.MaxValue) / (float)(int.MaxValue - 1);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color black { get { return new Color { a = 1 }; } }
    }
}
