// Replacement for UnityGameFramework's finite state machine component: one machine per owner
// type, created and destroyed; it holds its owner only, since nothing in the game starts a
// machine or changes its state.
using System;
using System.Collections.Generic;
using GameFramework.Fsm;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class FsmComponent : MonoBehaviour
    {
        private readonly Dictionary<Type, object> m_Fsms = new Dictionary<Type, object>();

        public void CreateFsm<T>(T owner, params FsmState<T>[] states) where T : class
        {
            if (m_Fsms.ContainsKey(typeof(T)))
            {
                throw new InvalidOperationException("FSM of '" + typeof(T).Name + "' already exists.");
            }

            m_Fsms.Add(typeof(T), new Fsm<T>(owner));
        }

        public IFsm<T> GetFsm<T>() where T : class => m_Fsms.TryGetValue(typeof(T), out object fsm) ? (IFsm<T>)fsm : null;

        public void DestroyFsm<T>() where T : class
        {
            m_Fsms.Remove(typeof(T));
        }

        private sealed class Fsm<T> : IFsm<T> where T : class
        {
            public Fsm(T owner)
            {
                Owner = owner;
            }

            public T Owner { get; }
        }
    }
}
