/*
 * Raises OnClick when the object is clicked with the mouse or when any collider enters its
 * trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class ToggleButton : MonoBehaviour
{

    public UnityEvent OnClick;

    private void OnMouseDown()
    {
        OnClick.Invoke();
    }

    private void OnTriggerEnter(Collider other)
    {
        OnClick.Invoke();
    }
}
