// Stand-in for the Unity engine: behaviours, coroutines and the frame loop that drives them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool Started;

        public void StartCoroutine(string methodName)
        {
            var routine = new Routine { Owner = this, Steps = (IEnumerator)Call(methodName, null) };
            if (routine.Step())
            {
                Engine.Routines.Add(routine);
            }
        }

        /// <summary>Calls the named method, private ones too, if this behaviour has it.</summary>
        internal object Call(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return null;
            }
            return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    /// <summary>A started coroutine: the behaviour that owns it, its steps and the seconds it still waits.</summary>
    class Routine
    {
        public MonoBehaviour Owner;
        public IEnumerator Steps;
        public float Wait;

        /// <summary>Runs to the next yield; false once the coroutine has ended.</summary>
        public bool Step()
        {
            if (!Steps.MoveNext())
            {
                return false;
            }
            var wait = Steps.Current as WaitForSeconds;
            Wait = wait == null ? 0 : wait.Seconds;
            return true;
        }
    }

    /// <summary>The frame loop, as Unity runs it.</summary>
    static class Engine
    {
        internal static readonly List<Routine> Routines = new List<Routine>();

        /// <summary>Plays one frame of deltaTime seconds with the given keys held and all others up.</summary>
        internal static void Frame(float deltaTime, ICollection<string> keysHeld)
        {
            Time.deltaTime = deltaTime;
            Input.HeldBefore = Input.Held;
            Input.Held = keysHeld;
            foreach (var routine in Routines)
            {
                routine.Wait -= deltaTime;
            }
            var behaviours = GameObject.InPlay.SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.Started && b.gameObject.activeInHierarchy))
            {
                behaviour.Started = true;
                behaviour.Call("Start", null);
            }
            foreach (var behaviour in behaviours)
            {
                if (behaviour.Started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update", null);
                }
            }
            // A wait ends in the frame nearest its time, as frame times in floats add up a hair off it.
            foreach (var routine in Routines.ToList())
            {
                if (!GameObject.InPlay.Contains(routine.Owner.gameObject) || routine.Wait < deltaTime / 2 && !routine.Step())
                {
                    Routines.Remove(routine);
                }
            }
        }
    }
}
