/*
 * Notification that a conference started, with its id and a ConferenceLiveDetail snapshot.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfStart : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public ConferenceLiveDetail ConferenceDetail { get; set; }
    }
}
