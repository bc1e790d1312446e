// Replacement for the GameFramework library's core: the reference pool, the event argument bases,
// the log, and the data-table and FSM interfaces. Written from the game's calls.
using System;
using System.Collections.Generic;

namespace GameFramework
{
    public interface IReference
    {
        void Clear();
    }

    /// <summary>
    /// Keeps released objects per type and hands them out again.
    /// </summary>
    public static class ReferencePool
    {
        private static readonly Dictionary<Type, Stack<IReference>> s_Released = new Dictionary<Type, Stack<IReference>>();

        public static T Acquire<T>() where T : class, IReference, new()
        {
            return s_Released.TryGetValue(typeof(T), out Stack<IReference> stack) && stack.Count > 0 ? (T)stack.Pop() : new T();
        }

        public static void Release(IReference reference)
        {
            reference.Clear();
            if (!s_Released.TryGetValue(reference.GetType(), out Stack<IReference> stack))
            {
                s_Released[reference.GetType()] = stack = new Stack<IReference>();
            }

            stack.Push(reference);
        }
    }

    public abstract class BaseEventArgs : EventArgs, IReference
    {
        public abstract int Id { get; }

        public abstract void Clear();
    }

    /// <summary>
    /// The log: lines go to the engine's log with their level.
    /// </summary>
    public static class Log
    {
        public static void Info(string format, params object[] args)
        {
            UnityEngine.Debug.Log(string.Format(format, args));
        }

        public static void Warning(string format, params object[] args)
        {
            UnityEngine.Debug.Log("warning: " + string.Format(format, args));
        }
    }
}

namespace GameFramework.Event
{
    public abstract class GameEventArgs : BaseEventArgs
    {
    }
}

namespace GameFramework.DataTable
{
    public interface IDataRow
    {
        int Id { get; }

        bool ParseDataRow(string dataRowString, object userData);
    }

    public interface IDataTable<T> where T : IDataRow
    {
        T GetDataRow(int id);
    }
}

namespace GameFramework.Fsm
{
    public interface IFsm<T> where T : class
    {
        T Owner { get; }
    }

    /// <summary>
    /// A state of an owner's finite state machine.
    /// </summary>
    public abstract class FsmState<T> where T : class
    {
        protected internal virtual void OnEnter(IFsm<T> fsm)
        {
        }
    }
}
