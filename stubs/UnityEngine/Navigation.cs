// Stand-in for UnityEngine's NavMeshAgent, plainly: there is no navigation mesh, so the agent walks
// its object straight toward its destination over the ground plane at its speed, and stops within
// stoppingDistance of it or when told to stop.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        bool stopped = true;
        Vector3 target;

        public Vector3 destination
        {
            get => target;
            set => SetDestination(value);
        }

        public bool isOnOffMeshLink => false;

        public bool SetDestination(Vector3 position)
        {
            target = position;
            stopped = false;
            return true;
        }

        public void Stop() => stopped = true;
        public void Resume() => stopped = false;

        // The host's step after the scripts' Update.
        internal void Step()
        {
            if (stopped || !enabled) return;
            Vector3 toTarget = target - transform.position;
            toTarget.y = 0f;
            if (toTarget.magnitude <= Mathf.Max(stoppingDistance, 0.01f)) return;
            transform.position += toTarget.normalized * Mathf.Min(speed * Time.deltaTime, toTarget.magnitude - stoppingDistance);
        }
    }
}
