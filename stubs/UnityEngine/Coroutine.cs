// Stand-in for Unity's coroutines and yield instructions (UnityEngine): written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    /// <summary>A background operation (scene loading); isDone turns true on a later frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        /// <summary>
        /// Only 0 or 1 here; Unity reports values in between while the operation runs.
        /// </summary>
        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            if (completed != null)
            {
                completed(this);
            }
        }
    }

    /// <summary>A running routine: a stack of enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Waiting;
        internal int WaitFrame;
        internal float WaitUntil;
        internal bool Done;
    }

    internal static class EngineCoroutines
    {
        private static readonly List<Coroutine> Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (owner._destroyed || owner.gameObject == null || !owner.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.Owner = owner;
            co.Routine = routine;
            co.Stack.Push(routine);
            if (owner._coroutines == null)
            {
                owner._coroutines = new List<Coroutine>();
            }
            owner._coroutines.Add(co);
            Running.Add(co);
            Step(co);
            return co;
        }

        // Runs the routine until it yields something to wait for, or ends.
        private static void Step(Coroutine co)
        {
            while (!co.Done)
            {
                IEnumerator top = co.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Finish(co);
                    Engine.ReportException(e);
                    return;
                }
                if (co.Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null && !(yielded is CustomYieldInstruction))
                {
                    co.Stack.Push(nested);
                    continue;
                }
                co.Waiting = yielded;
                co.WaitFrame = Time.frameCount;
                WaitForSeconds wait = yielded as WaitForSeconds;
                co.WaitUntil = wait == null ? 0f : Time.time + wait.Seconds;
                return;
            }
        }

        private static bool Ready(Coroutine co)
        {
            if (Time.frameCount <= co.WaitFrame)
            {
                return false;
            }
            object waiting = co.Waiting;
            if (waiting == null)
            {
                return true;
            }
            if (waiting is WaitForSeconds)
            {
                return Time.time + 1e-5f >= co.WaitUntil;
            }
            AsyncOperation operation = waiting as AsyncOperation;
            if (operation != null)
            {
                return operation.isDone;
            }
            Coroutine other = waiting as Coroutine;
            if (other != null)
            {
                return other.Done;
            }
            CustomYieldInstruction custom = waiting as CustomYieldInstruction;
            if (custom != null)
            {
                return !custom.keepWaiting;
            }
            // Any other yielded object, WaitForEndOfFrame included, resumes on the next frame's
            // coroutine pass; Unity resumes a WaitForEndOfFrame at the end of the same frame,
            // after rendering.
            return true;
        }

        /// <summary>Resumes every coroutine whose wait is over; called once a frame after Update.</summary>
        internal static void RunFrame()
        {
            if (Running.Count == 0)
            {
                return;
            }
            Coroutine[] snapshot = Running.ToArray();
            foreach (Coroutine co in snapshot)
            {
                if (co.Done)
                {
                    continue;
                }
                MonoBehaviour owner = co.Owner;
                if (owner == null || owner.gameObject == null || !owner.gameObject.IsLive)
                {
                    Finish(co);
                    continue;
                }
                if (Ready(co))
                {
                    Step(co);
                }
            }
            Running.RemoveAll(c => c.Done);
        }

        private static void Finish(Coroutine co)
        {
            co.Done = true;
            if (co.Owner._coroutines != null)
            {
                co.Owner._coroutines.Remove(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.Owner == owner && !routine.Done)
            {
                Finish(routine);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner._coroutines == null || routine == null)
            {
                return;
            }
            foreach (Coroutine co in owner._coroutines.ToArray())
            {
                if (ReferenceEquals(co.Routine, routine))
                {
                    Finish(co);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            if (owner._coroutines == null)
            {
                return;
            }
            foreach (Coroutine co in owner._coroutines.ToArray())
            {
                Finish(co);
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine co in Running)
            {
                co.Done = true;
            }
            Running.Clear();
        }
    }
}
