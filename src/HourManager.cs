/*
 * Shows a minute-of-day count as an HH:MM label and as a slider value, refreshing both at start,
 * every frame, and in the editor when fields change; either target may be left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class HourManager : MonoBehaviour
{

    [Range(0, 1439)]
    public int Minutes;

    public Text Text;
    public Slider Slider;

    // Use this for initialization
    void Start()
    {
        if (Text != null)
        {
            Text.text = ToHourString(Minutes);
        }
        if (Slider != null)
        {
            Slider.value = Minutes;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Text != null)
        {
            Text.text = ToHourString(Minutes);
        }
        if (Slider != null)
        {
            Slider.value = Minutes;
        }
    }

    private void OnValidate()
    {
        if (Text != null)
        {
            Text.text = ToHourString(Minutes);
        }
        if (Slider != null)
        {
            Slider.value = Minutes;
        }
    }

    public string ToHourString(int minutes)
    {
        // Integer division gives the hours and the remainder gives the minutes, so 754 becomes
        // "12:34" and 1439 becomes "23:59".
        return string.Format("{0:00}:{1:00}", minutes / 60, minutes % 60);
    }
}
