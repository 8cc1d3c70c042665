/*
 * Runs the office interactively: each input line becomes key presses, wall-switch clicks or
 * toggles of the first lamp's broken state, then the frames run and a status line is printed.
 */
using System.Globalization;
using UnityEngine;

// Each line typed is one second (60 frames); see README.md.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var office = new Office();
var seconds = 0;
// One frame runs first, so Start and a first Update have happened before the initial printout.
Engine.Frame();
Print();
while (Console.ReadLine() is { } line)
{
    var keys = new List<KeyCode>();
    foreach (var word in line.ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        if (word == "click")
        {
            office.WallSwitch.gameObject.SendMessage("OnMouseDown");
        }
        else if (word == "break")
        {
            office.Lamps[0].Broken = !office.Lamps[0].Broken;
        }
        else if (Enum.TryParse(word, true, out KeyCode key) && Enum.IsDefined(key))
        {
            keys.Add(key);
        }
        else
        {
            Console.WriteLine($"unknown: {word}");
        }
    }
    // Keys go into the first frame only, so each counts as one key-down.
    Engine.Frame(keys.ToArray());
    for (var i = 1; i < 60; i++)
    {
        Engine.Frame();
    }
    seconds++;
    Print();
}

string Spot(GameObject o) => o.activeSelf ? $"({o.transform.position.x:F1},{o.transform.position.z:F1})" : "gone";

void Print()
{
    var lamps = string.Join(",", office.Lamps.Select(l => l.Broken ? "broken" : $"{l.Light.intensity:F2}"));
    Console.WriteLine($"t={seconds} clock={office.Clock.Text.text} lamps={lamps} meter={office.Meter.value:F2} " +
        $"ui={office.Director.UIImage.sprite.name} first={Spot(office.FirstMan)} man={Spot(office.Man)} mail={(office.Mail.isPlaying ? "on" : "off")}");
}
