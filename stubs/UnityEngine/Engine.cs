// Stand-in for the Unity engine: the frame loop that Unity keeps inside the engine, with game time,
// coroutines, Random and Debug. The player and the tests run frames through Engine.RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Game time in seconds; it advances by a fixed step each frame, not by the wall clock.
        /// </summary>
        internal static double time;

        /// <summary>
        /// Runs one frame: a scene load asked for since the last frame, Start once for each behaviour
        /// before its first Update, Update for each, then each coroutine whose wait is over.
        /// </summary>
        public static void RunFrame()
        {
            SceneManager.LoadAsked();
            time += Time.deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.Ready)
                {
                    coroutine.Resume();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>
        /// Every object of the current scene goes, its coroutines with it; static fields stay.
        /// </summary>
        internal static void ClearScene()
        {
            objects.Clear();
            coroutines.Clear();
        }

        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        // Unity finds Start and Update by name, private ones too.
        static void Call(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        double wakeAt;
        bool waiting;
        Coroutine caller;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal bool Ready => !done && !waiting && Engine.time >= wakeAt;

        /// <summary>
        /// Runs the routine to its next yield. A yielded coroutine holds its caller until it ends;
        /// a yielded WaitForSeconds until that much game time has passed; anything else one frame.
        /// </summary>
        internal void Resume()
        {
            waiting = false;
            while (routine.MoveNext())
            {
                if (routine.Current is Coroutine inner)
                {
                    if (inner.done)
                    {
                        continue;
                    }
                    inner.caller = this;
                    waiting = true;
                    return;
                }
                wakeAt = Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
                return;
            }
            done = true;
            caller?.Resume();
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// The lower bound is included and the upper excluded; the lower bound when both are equal.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
