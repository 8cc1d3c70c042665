/*
 * Drives one lamp's emissive material colour and light intensity from a 0–1 Value, forcing both to
 * their off state while Broken. Update reapplies the look only when Value changes, and setting
 * Broken starts or stops the particle effect and reapplies it at once.
 */
using UnityEngine;

public class CeilingLampController : MonoBehaviour
{
    [Range(0, 1)]
    public float Value;
    [SerializeField]
    private bool _broken;
    public ParticleSystem BrokenParticleSystem;

    public Color OffColor;
    public Color OnColor;

    public float MinIntensity;
    public float MaxIntensity = 1f;

    public bool Broken
    {
        get { return _broken; }
        set
        {
            _broken = value;
            if (_broken)
            {
                BrokenParticleSystem.Play();
            }
            else
            {
                BrokenParticleSystem.Stop();
            }
            UpdateLamp();
        }
    }

    public Renderer Renderer;
    public Light Light;

    /// <summary>
    /// Negative infinity never equals a Value in range, so the first Update always syncs the lamp.
    /// </summary>
    private float _last_value = float.NegativeInfinity;

    private void OnEnable()
    {
        UpdateLamp();
    }

    // Update is called once per frame
    private void Update()
    {
        if (_last_value != Value)
        {
            _last_value = Value;
            UpdateLamp();
        }
    }

    private void UpdateLamp()
    {
        // For example, Value 0.25 gives a colour a quarter of the way from OffColor to OnColor; a
        // broken lamp uses 0, which is exactly OffColor.
        var color = Color.Lerp(OffColor, OnColor, Broken ? 0 : Value);
        Renderer.materials[0].SetColor("_EmissionColor", color);
        Light.intensity = Mathf.Lerp(MinIntensity, MaxIntensity, Broken ? 0 : Value);
    }
}
