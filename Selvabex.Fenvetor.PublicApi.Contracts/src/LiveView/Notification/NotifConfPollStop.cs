/*
 * Notification that ends a conference's poll; it sends only the conference id and no results.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfPollStop : NotifBaseV11
    {
        public String ConferenceId { get; set; }
    }
}
