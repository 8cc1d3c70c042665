/*
 * Each frame sets the slider to the summed Value of every listed lamp, counting broken lamps as
 * zero, so with n lamps the value ranges from 0 to n.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class ConsumptionMeter : MonoBehaviour
{

    public CeilingLampController[] LampControllers;

    private Slider _slider;

    // Use this for initialization
    void Start()
    {
        _slider = GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
        float sum = 0;
        for (var i = 0; i < LampControllers.Length; i++)
        {
            sum += LampControllers[i].Broken ? 0 : LampControllers[i].Value;
        }

        _slider.value = sum;
    }
}
