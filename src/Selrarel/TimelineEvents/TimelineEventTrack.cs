/*
 * Looks up the GameObject the director binds to this track, stores it on every clip asset, then
 * returns a mixer playable.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Selrarel.TimelineEvents
{
    /// <summary>
    /// Hands the GameObject bound to this track on to each of its clips.
    /// </summary>
    [TrackClipType(typeof(TimelineEventClip))]
    [TrackBindingType(typeof(GameObject))]
    public class TimelineEventTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            // The as cast yields null when the binding is not a GameObject, and that null is
            // handed to the clips.
            var target = go.GetComponent<PlayableDirector>().GetGenericBinding(this) as GameObject;
            foreach (var clip in GetClips())
            {
                ((TimelineEventClip)clip.asset).TrackTargetObject = target;
            }

            return ScriptPlayable<TimelineEventMixerBehaviour>.Create(graph, inputCount);
        }
    }
}
