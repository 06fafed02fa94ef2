/*
 * Notification that assigns a SyncKey string to one call in a conference, addressed by
 * ConferenceId and CallId.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfSyncKey : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public String CallId { get; set; }
        public String SyncKey { get; set; }
    }
}
