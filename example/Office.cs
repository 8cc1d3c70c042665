/*
 * Builds the example office: three ceiling lamps shared by a manual lamp controller and a
 * consumption meter, a clock, a wall switch that toggles the lamps, two workers aimed at their
 * desks and the door, a mail particle system, and a master director over a morning and an evening
 * timeline. Objects come only from Make, directly or through Place and Worker, so each starts
 * inactive and is listed in _objects. Since the engine runs OnEnable only on active objects, every
 * component is fully wired before its OnEnable runs.
 */
using Selrarel.TimelineEvents;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;

/// <summary>
/// The office, built in code with the real scripts as Unity's scene loading does: each object
/// inactive, filled in, then all activated.
/// </summary>
public class Office
{
    /// <summary>
    /// The same array instance goes to the manual controller and to the meter, so all three see the
    /// same lamps.
    /// </summary>
    public readonly CeilingLampController[] Lamps = new CeilingLampController[3];
    public readonly Slider Meter;
    public readonly HourManager Clock;
    public readonly ToggleButton WallSwitch;
    public readonly GameObject FirstMan, Man;
    public readonly ParticleSystem Mail;
    public readonly MasterDirector Director;
    private readonly List<GameObject> _objects = new();

    public Office()
    {
        // Clears the engine's global object list, so a second Office, as each test builds, does
        // not keep updating the objects of the one before.
        Engine.NewScene();
        for (var i = 0; i < Lamps.Length; i++)
        {
            var lamp = Lamps[i] = Make("Lamp").AddComponent<CeilingLampController>();
            lamp.Renderer = lamp.gameObject.AddComponent<Renderer>();
            lamp.Light = lamp.gameObject.AddComponent<Light>();
            lamp.BrokenParticleSystem = lamp.gameObject.AddComponent<ParticleSystem>();
            lamp.OnColor = new Color(1, 1, 0.8f);
        }
        var lamps = Make("Lamps").AddComponent<ManualLampsController>();
        lamps.CeilingLampControllers = Lamps;
        Meter = Make("Meter").AddComponent<Slider>();
        Meter.gameObject.AddComponent<ConsumptionMeter>().LampControllers = Lamps;
        Clock = Make("Clock").AddComponent<HourManager>();
        Clock.Text = Clock.gameObject.AddComponent<Text>();
        Clock.Slider = Clock.gameObject.AddComponent<Slider>();
        // Nine hours in minutes; the tests show 615 displayed as 10:15.
        Clock.Minutes = 540;

        // Worker also places each worker at the origin, so both workers start at this door.
        var door = Place("Door", 0, 0, 0);
        WallSwitch = Place("Switch", 0, 3, 0).AddComponent<ToggleButton>();
        WallSwitch.OnClick = new UnityEvent();
        WallSwitch.OnClick.AddListener(lamps.Toggle);
        FirstMan = Worker("FirstMan", Place("Desk", 4, 4, 90), door, false);
        FirstMan.AddComponent<FirstManMovementHandler>().Destination = WallSwitch.gameObject;
        Man = Worker("Man", Place("Desk", -4, 4, -90), door, true);
        Mail = Make("Mail").AddComponent<ParticleSystem>();
        Mail.gameObject.AddComponent<SendMailPSBehaviour>();

        Director = Make("Director").AddComponent<MasterDirector>();
        Director.KeyNext = KeyCode.N;
        Director.UIImage = Director.gameObject.AddComponent<Image>();
        Director.PauseSprite = new Sprite { name = "Pause" };
        Director.ResumeSprite = new Sprite { name = "Resume" };
        var morning = Make("Morning").AddComponent<PlayableDirector>();
        // Morning: SendMail at 0.5 s and StopSendingMail at 2 s; with 0.5 s clips the timeline
        // lasts 2 + 0.5 = 2.5 s, 150 frames at 60 per second.
        Track(morning, Mail.gameObject, ("SendMail", 0.5), ("StopSendingMail", 2));
        var evening = Make("Evening").AddComponent<PlayableDirector>();
        // Evening lasts 1 + 0.5 = 1.5 s, because both of its tracks share one timeline.
        Track(evening, Man, ("ExitRoom", 0));
        Track(evening, FirstMan, ("GoShutTheLights", 1));
        Director.PlayableDirectors = new[] { morning, evening };

        _objects.ForEach(o => o.SetActive(true));
    }

    private GameObject Make(string name)
    {
        var o = new GameObject(name);
        o.SetActive(false);
        _objects.Add(o);
        return o;
    }

    private GameObject Place(string name, float x, float z, float angle)
    {
        var o = Make(name);
        o.transform.position = new Vector3(x, 0, z);
        o.transform.Rotate(Vector3.up, angle);
        // Every placed object gets a collider, workers included, so overlapping pairs receive
        // OnTriggerEnter.
        o.AddComponent<Collider>();
        return o;
    }

    private GameObject Worker(string name, GameObject desk, GameObject door, bool walking)
    {
        var worker = Place(name, 0, 0, 0);
        worker.AddComponent<NavMeshAgent>();
        worker.AddComponent<Rigidbody>();
        var handler = worker.AddComponent<CommonManMovementHandler>();
        handler.Destination = desk;
        handler.DoorPosition = door;
        // On the still inactive object this only stores the flag; at activation a disabled handler
        // gets no OnEnable.
        handler.enabled = walking;
        return worker;
    }

    /// <summary>
    /// A track bound to target on the director's timeline, a 0.5 s clip for each event.
    /// </summary>
    private static void Track(PlayableDirector director, GameObject target, params (string method, double start)[] events)
    {
        // ??= makes the timeline on the first call for a director; later calls add their tracks to
        // that same asset.
        var track = ((TimelineAsset)(director.playableAsset ??= new TimelineAsset())).CreateTrack<TimelineEventTrack>();
        director.SetGenericBinding(track, target);
        foreach (var (method, start) in events)
        {
            var clip = track.CreateClip<TimelineEventClip>();
            clip.start = start;
            clip.duration = 0.5;
            ((TimelineEventClip)clip.asset).template.MethodName = method;
        }
    }
}
