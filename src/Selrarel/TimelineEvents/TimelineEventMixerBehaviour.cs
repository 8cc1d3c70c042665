/*
 * Empty mixer behaviour that adds nothing to the base PlayableBehaviour.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace Selrarel.TimelineEvents
{
    public class TimelineEventMixerBehaviour : PlayableBehaviour
    {
    }
}
