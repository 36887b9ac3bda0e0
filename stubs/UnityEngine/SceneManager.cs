// A stand-in for the Unity engine: the scenes the host registers, scene loads, messages and frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int? pendingLevel;
        static Action[] scenes = new Action[0];

        /// <summary>For the host: empties the world and registers the builders of scenes 0, 1, 2 and so on.</summary>
        public static void RegisterScenes(params Action[] builders)
        {
            foreach (var gameObject in objects)
            {
                gameObject.destroyed = true;
            }
            objects.Clear();
            scenes = builders;
            pendingLevel = null;
            Time.now = 0;
            Input.Reset();
            Application.quitRequested = false;
        }

        /// <summary>
        /// For the host: one frame. A pending scene load comes first, then Start for each behaviour not yet
        /// started and Update for all, on active objects; button down and up end with the frame.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                Load(level);
            }
            Time.now += deltaTime;
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                Send(behaviour, "Update");
            }
            Input.EndFrame();
        }

        /// <summary>Drops every object not kept by DontDestroyOnLoad, builds the scene, then sends Awake and OnLevelWasLoaded.</summary>
        static void Load(int level)
        {
            foreach (var gameObject in objects.ToList())
            {
                var root = gameObject.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (!root.gameObject.kept)
                {
                    gameObject.destroyed = true;
                    objects.Remove(gameObject);
                }
            }
            var kept = objects.Count;
            Application.loadedLevel = level;
            scenes[level]();
            foreach (var gameObject in objects.Skip(kept).ToList())
            {
                Send(gameObject, "Awake");
            }
            foreach (var gameObject in objects.ToList())
            {
                Send(gameObject, "OnLevelWasLoaded");
            }
        }

        internal static void Send(GameObject gameObject, string message)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message);
            }
        }

        /// <summary>Calls the message's method by name, private ones included, unless the object is gone or inactive.</summary>
        static void Send(MonoBehaviour behaviour, string message)
        {
            if (!behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.GetType()
                    .GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
