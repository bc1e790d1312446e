// Replacement for UnityGameFramework's finite state machine component: one machine per owner
// type, made of the states it is given.
using System;
using System.Collections.Generic;
using GameFramework.Fsm;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class FsmComponent : MonoBehaviour
    {
        private readonly Dictionary<Type, object> m_Fsms = new Dictionary<Type, object>();

        public IFsm<T> CreateFsm<T>(T owner, params FsmState<T>[] states) where T : class
        {
            if (m_Fsms.ContainsKey(typeof(T)))
            {
                throw new InvalidOperationException("FSM of '" + typeof(T).Name + "' already exists.");
            }

            var fsm = new Fsm<T>(owner, states);
            m_Fsms.Add(typeof(T), fsm);
            return fsm;
        }

        public IFsm<T> GetFsm<T>() where T : class => m_Fsms.TryGetValue(typeof(T), out object fsm) ? (IFsm<T>)fsm : null;

        public bool DestroyFsm<T>() where T : class => m_Fsms.Remove(typeof(T));

        private sealed class Fsm<T> : IFsm<T> where T : class
        {
            public Fsm(T owner, FsmState<T>[] states)
            {
                Owner = owner;
                States = states;
            }

            public T Owner { get; }
            public FsmState<T>[] States { get; }
        }
    }
}
