/*
 * Notification reporting a conference dial-out: the participant dialled, the resulting call id,
 * and the DialOutResponse.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfDialoutResult : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public ConferenceParticipant User { get; set; }
        public String CallId { get; set; }
        public DialOutResponse Response { get; set; }
    }
}
