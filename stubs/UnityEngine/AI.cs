// Stand-in for the engine's navigation agent: with no nav mesh, SetDestination moves the agent in
// a straight line over the ground toward the point at its speed, turning to face its way.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed;
        public float angularSpeed;
        public float acceleration;
        public float height;
        public float radius;

        public Vector3 destination { get; private set; }

        public float remainingDistance
        {
            get
            {
                Vector3 offset = destination - transform.position;
                offset.y = 0f;
                return offset.magnitude;
            }
        }

        public void SetDestination(Vector3 target)
        {
            destination = target;
        }

        internal override void EngineUpdate(float deltaTime)
        {
            var target = new Vector3(destination.x, transform.position.y, destination.z);
            if (remainingDistance > 1e-3f)
            {
                transform.LookAt(target);
                transform.position = Vector3.MoveTowards(transform.position, target, speed * deltaTime);
            }
        }
    }
}
