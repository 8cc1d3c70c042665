/*
 * Starts and stops the particle system on the same object on request; both calls use the reference
 * cached in Start.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class SendMailPSBehaviour : MonoBehaviour
{
    private ParticleSystem _particleSystem;

    void Start()
    {
        _particleSystem = GetComponent<ParticleSystem>();
    }

    public void SendMail()
    {
        _particleSystem.Play();
    }

    public void StopSendingMail()
    {
        _particleSystem.Stop();
    }
}
