// A stand-in for the Unity engine, not Unity's code.
namespace UnityEngine.Playables
{
    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
        public virtual double duration => double.PositiveInfinity;
    }

    public class PlayableGraph { internal readonly List<(double start, Playable playable)> clips = new(); }

    public struct FrameData { }

    public struct Playable { internal PlayableBehaviour behaviour; }

    public abstract class PlayableBehaviour
    {
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
        internal PlayableBehaviour Copy() => (PlayableBehaviour)MemberwiseClone();
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        T behaviour;
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template) => new() { behaviour = (T)template.Copy() };
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount) => new() { behaviour = new T() };
        public T GetBehaviour() => behaviour;
        public static implicit operator Playable(ScriptPlayable<T> playable) => new() { behaviour = playable.behaviour };
    }

    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        readonly Dictionary<Object, Object> bindings = new();
        PlayableGraph graph;
        public PlayableAsset playableAsset;
        public double initialTime, time;
        public PlayState state { get; private set; }
        public Object GetGenericBinding(Object key) => bindings.GetValueOrDefault(key);
        public void SetGenericBinding(Object key, Object value) => bindings[key] = value;

        public void Play()
        {
            graph = new PlayableGraph();
            playableAsset.CreatePlayable(graph, gameObject);
            time = initialTime;
            state = PlayState.Playing;
        }

        /// <summary>
        /// Only pauses: time and graph are kept, unlike Unity, whose Stop destroys the graph.
        /// </summary>
        public void Stop() => state = PlayState.Paused;

        void Update()
        {
            if (state != PlayState.Playing) return;
            var last = time;
            time += Time.deltaTime;
            // Only OnBehaviourPlay is called, once as the playhead passes a clip's start; Unity
            // also calls PrepareFrame, ProcessFrame, OnBehaviourPause and more.
            foreach (var (start, playable) in graph.clips.Where(c => c.start >= last && c.start < time))
            {
                playable.behaviour.OnBehaviourPlay(playable, default);
            }
            if (time >= playableAsset.duration) Stop();
        }
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    public enum ClipCaps { None }

    public interface ITimelineClipAsset { ClipCaps clipCaps { get; } }

    public class TrackClipType : Attribute { public TrackClipType(Type type) { } }

    public class TrackBindingType : Attribute { public TrackBindingType(Type type) { } }

    public class TimelineClip
    {
        public PlayableAsset asset;
        public double start, duration;
    }

    public abstract class TrackAsset : ScriptableObject
    {
        readonly List<TimelineClip> clips = new();
        public IEnumerable<TimelineClip> GetClips() => clips;
        public abstract Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount);

        public TimelineClip CreateClip<T>() where T : PlayableAsset, new()
        {
            var clip = new TimelineClip { asset = new T() };
            clips.Add(clip);
            return clip;
        }
    }

    public class TimelineAsset : PlayableAsset
    {
        readonly List<TrackAsset> tracks = new();
        public IEnumerable<TrackAsset> GetOutputTracks() => tracks;
        public override double duration => tracks.SelectMany(t => t.GetClips()).Max(c => c.start + c.duration);

        public T CreateTrack<T>() where T : TrackAsset, new()
        {
            var track = new T();
            tracks.Add(track);
            return track;
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            foreach (var track in tracks)
            {
                // The mixer a track returns is discarded here, while Unity connects the clip
                // playables to it as inputs.
                track.CreateTrackMixer(graph, owner, track.GetClips().Count());
                graph.clips.AddRange(track.GetClips().Select(c => (c.start, c.asset.CreatePlayable(graph, owner))));
            }
            return default;
        }
    }
}
