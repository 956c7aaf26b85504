// A plain stand-in of Unity's navigation agent. There is no NavMesh: each frame the agent walks its
// transform straight toward its destination at its speed, until it arrives or its path is reset.
namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() { hasPath = false; }

        public void Move(Vector3 offset) { transform.position += offset; }

        private void Update()
        {
            if (!hasPath)
                return;
            float left = Vector3.Distance(transform.position, destination);
            float step = speed * Time.deltaTime;
            hasPath = left > step;
            transform.position = hasPath ? transform.position + (destination - transform.position) * (step / left) : destination;
        }
    }
}
