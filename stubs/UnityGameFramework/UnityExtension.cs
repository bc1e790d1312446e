// Replacement for UnityGameFramework's extension methods on engine objects, reached with
// `using UnityEngine` as the game's files call them.
namespace UnityEngine
{
    public static class UnityExtension
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            return component != null ? component : gameObject.AddComponent<T>();
        }

        public static void SetLayerRecursively(this GameObject gameObject, int layer)
        {
            foreach (Transform transform in gameObject.GetComponentsInChildren<Transform>())
            {
                transform.gameObject.layer = layer;
            }
        }
    }
}
