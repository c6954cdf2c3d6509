// Stand-in for the Unity Player's loop: the stand-in's own members, not Unity's, that the player needs:
// the scene table, one frame, a key down for the next frame, whether anything is still waiting, and
// the scene shown (its build index and objects) or waiting to load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action[] scenes;
        public static int scene = -1;
        public static int loadingScene = -1;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool isWaiting
        {
            get { return loadingScene >= 0 || coroutines.Exists(coroutine => !coroutine.stopped); }
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        // One frame: a waiting scene load, then Start and Update on active objects, then the coroutines due.
        public static void RunFrame(float deltaTime)
        {
            if (loadingScene >= 0)
            {
                objects.Clear();
                coroutines.Clear();
                scene = loadingScene;
                loadingScene = -1;
                scenes[scene]();
            }
            Time.elapsed += deltaTime * Time.timeScale;
            foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.stopped && Time.elapsed >= coroutine.resumeAt)
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.stopped);
            keysDown.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            // Every MonoBehaviour on an active object gets Start and Update. There is no enabled
            // flag to skip one, unlike Unity.
            return objects.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}
