// Stand-in for the Android side, which also carries the ad SDK: each call on a Java object is
// recorded and printed, and nothing calls back. A rewarded ad is never reported by this side.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string m_Name;

        public AndroidJavaObject(string name)
        {
            m_Name = name;
        }

        public void Call(string methodName, params object[] args)
        {
            Engine.Trace("android " + m_Name + "." + methodName + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")");
        }
    }

    public sealed class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string m_ClassName;

        public AndroidJavaClass(string className) : base(className)
        {
            m_ClassName = className;
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(m_ClassName + "." + fieldName);
        }
    }
}
