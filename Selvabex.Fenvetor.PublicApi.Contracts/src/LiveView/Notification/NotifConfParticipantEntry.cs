/*
 * Notification of a participant entering a conference; it carries the full
 * ConferenceLiveParticipant record rather than just a call id.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfParticipantEntry : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public ConferenceLiveParticipant ParticipantDetail { get; set; }
    }
}
