/*
 * Notification giving one call's current state in a conference, with its mute flag and its
 * microphone and speaker volumes.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfParticipantState : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public String CallId { get; set; }
        public ConferenceParticipantStatus State { get; set; }
        public Boolean Mute { get; set; }
        /// <summary>
        /// The volumes are plain Int32 values, and this class applies no range to them.
        /// </summary>
        public Int32 MicVolume { get; set; }
        public Int32 SpeakerVolume { get; set; }
    }
}
