/*
 * Sets every listed lamp fully on or off from one shared flag. The flag is applied at start, from
 * the E (on), Q (off) and T (toggle) keys, or through Toggle and SetValue called from elsewhere.
 */
using UnityEngine;

public class ManualLampsController : MonoBehaviour
{
    public bool Value;

    public CeilingLampController[] CeilingLampControllers;

    public void SetValue()
    {
        foreach (var controller in CeilingLampControllers)
        {
            // Overwrites any partial brightness with exactly 0 or 1.
            controller.Value = Value ? 1 : 0;
        }
    }

    public void Toggle()
    {
        Value = !Value;
        SetValue();
    }

    // Use this for initialization
    void Start()
    {
        SetValue();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            Value = true;
            SetValue();
        }
        else if (Input.GetKeyDown(KeyCode.Q))
        {
            Value = false;
            SetValue();
        }
        else if (Input.GetKeyDown(KeyCode.T))
        {
            Toggle();
        }
    }
}
