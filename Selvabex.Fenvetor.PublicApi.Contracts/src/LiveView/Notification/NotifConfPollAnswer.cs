/*
 * Notification of a single call's answer to a conference poll, sent as an Int32 with no bounds
 * applied here.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfPollAnswer : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public String CallId { get; set; }
        public Int32 Answer { get; set; }
    }
}
