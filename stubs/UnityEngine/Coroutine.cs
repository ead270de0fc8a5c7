// Stands in for Unity's engine: a running coroutine, stepped by the player loop after Update.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int resumeFrame;
        internal float resumeTime;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        // Runs the routine to its next yield and works out when it resumes.
        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (System.Exception e) { Engine.LogException(e); more = false; }
            if (!more) { done = true; return; }
            resumeFrame = Time.frameCount + 1;
            resumeTime = 0;
            object current = routine.Current;
            // WaitForSecondsRealtime waits on Time.time here, unlike Unity, which uses unscaled
            // real time. A yielded Coroutine resumes next frame rather than when it ends, as it
            // does in Unity.
            if (current is WaitForSeconds w) resumeTime = Time.time + w.seconds;
            else if (current is WaitForSecondsRealtime r) resumeTime = Time.time + r.seconds;
        }

        internal bool Ready { get { return Time.frameCount >= resumeFrame && Time.time >= resumeTime; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
}
