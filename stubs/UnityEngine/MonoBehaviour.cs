// Stand-in for Unity's MonoBehaviour, coroutines and Invoke.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal void ResetState()
        {
            awoken = started = false;
            coroutines = new List<Coroutine>();
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine();
            co.stack.Push(routine);
            // On an inactive object the coroutine is returned unstarted and no error is logged;
            // Unity logs an error instead.
            if (!gameObject.activeInHierarchy) return co;
            coroutines.Add(co);
            co.Step(this);
            return co;
        }

        public void StopAllCoroutines() { coroutines.Clear(); }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Engine.time + time });
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal int resumeFrame;
        internal bool done;

        internal void Step(MonoBehaviour owner)
        {
            while (stack.Count > 0)
            {
                if (!stack.Peek().MoveNext()) { stack.Pop(); continue; }
                object y = stack.Peek().Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                resumeFrame = Engine.frame + 1;
                resumeAt = y is WaitForSeconds w ? Engine.time + w.seconds : 0;
                return;
            }
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
