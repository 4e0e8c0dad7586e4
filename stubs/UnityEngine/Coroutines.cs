// Stand-in for Unity's engine: coroutines and their yield instructions, run by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int phase, due;        // phase to resume in; frame (or fixed step) number from which it may
        internal double at;             // WaitForSeconds: Time.time to reach
        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        internal const int Update = 0, Fixed = 1, EndOfFrame = 2;
        static readonly List<Coroutine> running = new List<Coroutine>();

        /// <summary>Runs the routine to its first yield at once, as Unity does.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("Coroutine couldn't be started: the routine is null."); return null; }
            if (owner.destroyed || owner.go == null || !owner.go.inScene || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { routine = routine, owner = owner };
            owner.routines.Add(co);
            running.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (co.done) return;                // stopped while it ran
            if (!more)
            {
                Stop(co);
                return;
            }
            Schedule(co, co.routine.Current);
        }

        static void Schedule(Coroutine co, object y)
        {
            int frame = PlayerLoop.frameCount;
            co.phase = Update;
            // A yielded Coroutine also lands here and resumes the next frame. In Unity, yielding a
            // Coroutine waits until that coroutine finishes.
            co.due = frame + 1;                 // null and anything else: next frame, after Update
            co.at = 0;
            if (y is WaitForSeconds) co.at = Time.Now + ((WaitForSeconds)y).seconds;
            else if (y is WaitForFixedUpdate) { co.phase = Fixed; co.due = PlayerLoop.fixedSteps + 1; }
            else if (y is WaitForEndOfFrame)
            {
                co.phase = EndOfFrame;
                co.due = PlayerLoop.inFrame && !PlayerLoop.inEndOfFrame ? frame : frame + 1;
            }
        }

        internal static void Resume(int phase)
        {
            running.RemoveAll(c => c.done);
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done || co.phase != phase) continue;
                bool ready;
                if (phase == Fixed) ready = PlayerLoop.fixedSteps >= co.due;
                else if (phase == EndOfFrame) ready = PlayerLoop.frameCount >= co.due;
                else ready = PlayerLoop.frameCount >= co.due && Time.now >= co.at - 1e-5;
                if (ready) Step(co);
            }
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            co.owner.routines.Remove(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in owner.routines.ToArray()) Stop(co);
        }

        internal static void Clear()
        {
            foreach (Coroutine co in running) Stop(co);
            running.Clear();
        }
    }
}
