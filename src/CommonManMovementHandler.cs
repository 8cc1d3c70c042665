/*
 * Walks a character by NavMesh to a desk trigger, then hands off to coroutines that slide it onto
 * the desk position and turn it to the desk's facing. ExitRoom later sends it to the door, and
 * reaching the door trigger deactivates the object. GoToDesk and _exiting decide which trigger
 * counts, so each arrival is handled once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(Rigidbody))]
public class CommonManMovementHandler : MonoBehaviour
{
    public GameObject Destination;
    public GameObject DoorPosition;

    public bool GoToDesk = true;

    public float Speed = 2f;
    public float AngularSpeed = 45f;

    public float TimeOut = 2f;

    private NavMeshAgent _agent;
    private Rigidbody _rb;

    private bool _exiting;

    void OnEnable()
    {
        _agent = GetComponent<NavMeshAgent>();
        _rb = GetComponent<Rigidbody>();
        if (GoToDesk)
        {
            _agent.SetDestination(Destination.transform.position);
            _agent.isStopped = false;
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        // Zeroing the rigidbody velocities and stopping the agent keeps physics and navigation
        // from fighting the coroutines, which now move the transform directly. GoToDesk is cleared
        // so that re-entering the trigger does nothing.
        if (GoToDesk && other.gameObject == Destination)
        {
            _rb.velocity = Vector3.zero;
            _rb.angularVelocity = Vector3.zero;
            _agent.isStopped = true;
            StartCoroutine(MoveAtSpeedCoroutine(Destination.transform));
            StartCoroutine("RotateAtAngularSpeedCoroutine");
            GoToDesk = false;
        }
        else if (_exiting && other.gameObject == DoorPosition)
        {
            _exiting = false;
            gameObject.SetActive(false);
        }
    }

    public IEnumerator MoveAtSpeedCoroutine(Transform dest)
    {
        float time = 0;
        var end = dest.position;
        // Stops after TimeOut seconds, or once within one frame's step of the target: at Speed 2
        // with 0.02 s frames, that is within 0.04 units.
        while (time < TimeOut && Vector3.Distance(transform.position, end) > Speed * Time.deltaTime)
        {
            transform.position =
                Vector3.MoveTowards(transform.position, end, Speed * Time.deltaTime);

            time += Time.deltaTime;

            yield return 0;
        }
    }

    public IEnumerator RotateAtAngularSpeedCoroutine()
    {
        // The sign of the signed angle picks the shorter way to the desk's facing.
        var angularSpeed = AngularSpeed * Mathf.Sign(Vector3.SignedAngle(transform.forward, Destination.transform.forward, Vector3.up));

        // Turns at a constant rate until within 10 degrees, then snaps exactly to the desk
        // rotation.
        while (Vector3.Angle(transform.forward, Destination.transform.forward) > 10f)
        {
            transform.Rotate(Vector3.up, angularSpeed * Time.deltaTime);
            yield return 0;
        }

        transform.rotation = Destination.transform.rotation;
    }

    public void ExitRoom()
    {
        _exiting = true;
        _agent.SetDestination(DoorPosition.transform.position);
        _agent.isStopped = false;
    }

    public void SetGoToDesk()
    {
        GoToDesk = true;
        // While inactive only the flag is set, and OnEnable issues the destination on the next
        // activation.
        if (gameObject.activeInHierarchy)
        {
            _agent.SetDestination(Destination.transform.position);
            _agent.isStopped = false;
        }
    }

    public void EnableScript(bool value)
    {
        enabled = value;
    }
}
