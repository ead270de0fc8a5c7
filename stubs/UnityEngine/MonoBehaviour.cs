// Stands in for Unity's engine: a script component, sent its messages by name by the player loop.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Invoke and coroutines queue their work on the engine. Named coroutines are built by
    /// reflection, with value passed when it is not null, and they stop by that name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time }); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            var routine = (IEnumerator)method.Invoke(this, value == null ? null : new[] { value });
            return Coroutine.Start(this, routine, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.coroutines.ForEach(c => { if (c.owner == this && c.methodName == methodName) c.done = true; }); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public static void print(object message) { Debug.Log(message); }
    }
}
