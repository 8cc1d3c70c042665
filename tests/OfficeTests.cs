/*
 * xUnit builds a new OfficeTests, and so a new Office and scene, for each test. Each test then
 * drives Engine.Frame directly, at 60 frames to a second, and checks the lamps, meter, clock,
 * director sequencing, timeline clips and the two workers' movement.
 */
using System.Linq;
using Selrarel.TimelineEvents;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Xunit;

public class OfficeTests
{
    private readonly Office _office = new();

    private static void Run(int frames)
    {
        for (var i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    private void AssertLamps(float value) => Assert.All(_office.Lamps, l => Assert.Equal(value, l.Value));

    [Fact]
    public void LampShowsItsLevelAndGoesOffWhenBroken()
    {
        var lamp = _office.Lamps[1];
        // The level is expected to show in the light only after a frame has run.
        Run(1);
        lamp.Value = 0.5f;
        Run(1);
        Assert.Equal(0.5f, lamp.Light.intensity);
        // Expected glow is OnColor (1, 1, 0.8, 1) times the level 0.5, alpha included.
        Assert.Equal(new Color(0.5f, 0.5f, 0.4f, 0.5f), lamp.Renderer.materials[0].GetColor("_EmissionColor"));
        lamp.Broken = true;
        Assert.True(lamp.BrokenParticleSystem.isPlaying);
        Assert.Equal(lamp.OffColor, lamp.Renderer.materials[0].GetColor("_EmissionColor"));
        lamp.Broken = false;
        Assert.Equal(0.5f, lamp.Light.intensity);
    }

    [Fact]
    public void KeysAndClicksSwitchAllLamps()
    {
        Engine.Frame(KeyCode.E);
        AssertLamps(1);
        Engine.Frame(KeyCode.Q);
        AssertLamps(0);
        Engine.Frame(KeyCode.T);
        AssertLamps(1);
        _office.WallSwitch.gameObject.SendMessage("OnMouseDown");
        AssertLamps(0);
        // With Q and E in one frame, the lamps end up on.
        Engine.Frame(KeyCode.Q, KeyCode.E);
        AssertLamps(1);
    }

    [Fact]
    public void MeterSumsTheWorkingLamps()
    {
        Engine.Frame(KeyCode.E);
        Run(1);
        // Three lamps fully on read 3; breaking one drops the reading to 2.
        Assert.Equal(3, _office.Meter.value);
        _office.Lamps[0].Broken = true;
        Run(1);
        Assert.Equal(2, _office.Meter.value);
    }

    [Fact]
    public void ClockShowsMinutes()
    {
        _office.Clock.Minutes = 615;
        Run(1);
        Assert.Equal("10:15", _office.Clock.Text.text);
        Assert.Equal(615, _office.Clock.Slider.value);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DirectorPlaysOneSequenceAKeyAfterTheLastHasRun(bool looping)
    {
        _office.Director.Looping = looping;
        var morning = _office.Director.PlayableDirectors[0];
        var evening = _office.Director.PlayableDirectors[1];
        Engine.Frame(KeyCode.N);
        Assert.Equal(PlayState.Playing, morning.state);
        Assert.Equal("Resume", _office.Director.UIImage.sprite.name);
        // Morning lasts 2.5 s, 150 frames; pressing N about 141 frames in, while it still runs,
        // must not start the evening.
        Run(140);
        Engine.Frame(KeyCode.N);
        Assert.Equal(PlayState.Paused, evening.state);
        // Twenty more frames pass the 2.5 s mark, so the image returns to the pause sprite.
        Run(20);
        Assert.Equal("Pause", _office.Director.UIImage.sprite.name);
        Engine.Frame(KeyCode.N);
        Assert.Equal(PlayState.Playing, evening.state);
        // Evening lasts 1.5 s, 90 frames, so after 100 it has ended, and N restarts morning only
        // when looping.
        Run(100);
        Engine.Frame(KeyCode.N);
        Assert.Equal(looping ? PlayState.Playing : PlayState.Paused, morning.state);
    }

    [Fact]
    public void MorningClipsSendMailOnTime()
    {
        Engine.Frame(KeyCode.N);
        // 26 frames in is about 0.43 s, before SendMail at 0.5 s; 10 more reach about 0.6 s, and
        // 90 more about 2.1 s, after StopSendingMail at 2 s.
        Run(25);
        Assert.False(_office.Mail.isPlaying);
        Run(10);
        Assert.True(_office.Mail.isPlaying);
        Run(90);
        Assert.False(_office.Mail.isPlaying);
        var timeline = (TimelineAsset)_office.Director.PlayableDirectors[0].playableAsset;
        var clip = (TimelineEventClip)timeline.GetOutputTracks().First().GetClips().First().asset;
        // The template itself keeps no target after playing.
        Assert.Null(clip.template.TargetObject);
    }

    [Fact]
    public void FirstManSwitchesTheLightsOnSitsDownAndGoesBackToSwitchThemOff()
    {
        Run(60);
        AssertLamps(1);
        Assert.False(_office.FirstMan.GetComponent<FirstManMovementHandler>().enabled);
        Run(240);
        // The desk is at (4, 4); FirstMan must be within 0.05 of it after 300 frames in total.
        Assert.True(Vector3.Distance(new Vector3(4, 0, 4), _office.FirstMan.transform.position) < 0.05f);
        _office.FirstMan.SendMessage("GoShutTheLights");
        Run(120);
        AssertLamps(0);
    }

    [Fact]
    public void ManSitsAtHisDeskAndLeavesByTheDoor()
    {
        Run(240);
        var man = _office.Man.transform;
        Assert.True(Vector3.Distance(new Vector3(-4, 0, 4), man.position) < 0.05f);
        // Seated, the Man faces the same way as his desk, which Place turned -90 degrees about up.
        Assert.Equal(Quaternion.AngleAxis(-90, Vector3.up), man.rotation);
        Assert.True(_office.Man.GetComponent<NavMeshAgent>().isStopped);
        _office.Man.SendMessage("ExitRoom");
        Run(120);
        Assert.False(_office.Man.activeSelf);
        // Resetting the rotation and reactivating checks that the turn at the desk happens again
        // on a second arrival.
        man.rotation = Quaternion.identity;
        _office.Man.SetActive(true);
        _office.Man.SendMessage("SetGoToDesk");
        Run(240);
        Assert.Equal(Quaternion.AngleAxis(-90, Vector3.up), man.rotation);
    }
}
