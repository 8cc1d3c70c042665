/*
 * Timeline clip asset that builds a TimelineEventBehaviour playable from its template and gives it
 * the object stored in TrackTargetObject; ClipCaps.None turns on no extra clip features such as
 * blending.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Selrarel.TimelineEvents
{
    [Serializable]
    public class TimelineEventClip : PlayableAsset, ITimelineClipAsset
    {
        public TimelineEventBehaviour template = new TimelineEventBehaviour();
        public GameObject TrackTargetObject { get; set; }

        public ClipCaps clipCaps
        {
            get { return ClipCaps.None; }
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<TimelineEventBehaviour>.Create(graph, template);
            var clone = playable.GetBehaviour();

            // The target is set on the behaviour held by the new playable, so each created
            // playable gets the TrackTargetObject current at creation.
            clone.TargetObject = TrackTargetObject;

            return playable;
        }
    }
}
