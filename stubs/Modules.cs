// A stand-in for the Unity engine, not Unity's code.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;
        public bool isStopped;
        public float speed = 3.5f;
        public void SetDestination(Vector3 target) => destination = target;

        void Update()
        {
            if (destination is { } target && !isStopped)
            {
                // Moves in a straight line at fixed speed, unlike Unity's agent, which paths over
                // a baked NavMesh and accelerates.
                transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour { public float value; }
    public class Text : MonoBehaviour { public string text; }
    public class Image : MonoBehaviour { public Sprite sprite; }
}
