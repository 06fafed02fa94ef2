/*
 * Notification that lists, for one conference, the call ids that started speaking and those that
 * stopped; either list is null if the sender never set it.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfActiveTalker : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public List<String> StartedSpeakerCallIds { get; set; }
        public List<String> StoppedSpeakerCallIds { get; set; }
    }
}
