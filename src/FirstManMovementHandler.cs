/*
 * Sends the character to its own Destination on enable. On reaching that trigger it enables the
 * CommonManMovementHandler on the same object and disables itself, handing further movement over.
 * GoShutTheLights sends it back to the same destination.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CommonManMovementHandler))]
public class FirstManMovementHandler : MonoBehaviour
{
    public GameObject Destination;

    private CommonManMovementHandler _movementHandler;

    private NavMeshAgent _agent;

    private void OnEnable()
    {
        _agent = GetComponent<NavMeshAgent>();
        _movementHandler = GetComponent<CommonManMovementHandler>();
        _agent.SetDestination(Destination.transform.position);
        // Clearing isStopped is what makes the agent actually follow the new path.
        _agent.isStopped = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Destination)
        {
            _movementHandler.enabled = true;
            enabled = false;
        }
    }

    public void GoShutTheLights()
    {
        _agent.SetDestination(Destination.transform.position);
        _agent.isStopped = false;
    }

    public void EnableScript(bool value)
    {
        enabled = value;
    }
}
