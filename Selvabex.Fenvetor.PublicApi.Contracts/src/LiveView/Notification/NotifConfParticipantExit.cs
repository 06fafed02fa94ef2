/*
 * Notification of a participant leaving, keyed only by conference id and call id, unlike the entry
 * notification, which sends full details.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfParticipantExit : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public String CallId { get; set; }
    }
}
