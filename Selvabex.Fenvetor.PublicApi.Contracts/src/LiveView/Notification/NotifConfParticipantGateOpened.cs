/*
 * Notification for a conference whose participant gate opened, keyed by ConferenceId alone.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfParticipantGateOpened : NotifBaseV11
    {
        public String ConferenceId { get; set; }
    }
}
