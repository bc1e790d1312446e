// Stand-in for the engine's animation and drawing components. The animator plays no clips: a
// trigger or Play puts layer 1 into the state of that name for a short clip time, then back to
// no state; parameters are kept. Renderers keep their switch; particle systems show nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        /// <summary>How long a triggered state plays, in seconds at speed 1.</summary>
        public const float ClipTime = 0.5f;

        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        private string m_State = string.Empty;
        private float m_StateTime;
        public float speed = 1f;

        private string Owner => transform.parent == null ? name : transform.parent.gameObject.name;

        public void SetTrigger(string stateName)
        {
            Enter(stateName, "trigger");
        }

        public void Play(string stateName)
        {
            Enter(stateName, "play");
        }

        private void Enter(string stateName, string how)
        {
            Engine.Trace(Owner + ": " + how + " " + stateName);
            m_State = stateName;
            m_StateTime = ClipTime;
        }

        public void SetFloat(string key, float value) => m_Parameters[key] = value;
        public void SetBool(string key, bool value) => m_Parameters[key] = value;
        public void SetInteger(string key, int value) => m_Parameters[key] = value;
        public float GetFloat(string key) => m_Parameters.TryGetValue(key, out object value) ? (float)value : 0f;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(layerIndex == 1 ? m_State : string.Empty);
        }

        public bool IsInTransition(int layerIndex) => false;

        internal override void EngineUpdate(float deltaTime)
        {
            if (m_StateTime > 0f)
            {
                m_StateTime -= deltaTime * speed;
                if (m_StateTime <= 0f)
                {
                    m_State = string.Empty;
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_Name;

        internal AnimatorStateInfo(string name)
        {
            m_Name = name;
        }

        public bool IsName(string name) => m_Name == name;
    }

    public class Renderer : Behaviour
    {
    }

    public sealed class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
