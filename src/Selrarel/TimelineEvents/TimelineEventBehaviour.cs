using System;
using UnityEngine;
using UnityEngine.Playables;

namespace Selrarel.TimelineEvents
{
    /// <summary>
    /// Calls MethodName on TargetObject when its clip starts playing.
    /// </summary>
    [Serializable]
    public class TimelineEventBehaviour : PlayableBehaviour
    {
        public string MethodName;
        /// <summary>
        /// Set by the clip on its copy of the template.
        /// </summary>
        public GameObject TargetObject { get; set; }

        public override void OnBehaviourPlay(Playable playable, FrameData info)
        {
            TargetObject.SendMessage(MethodName);
        }
    }
}
