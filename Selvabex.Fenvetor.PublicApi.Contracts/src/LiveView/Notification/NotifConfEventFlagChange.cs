/*
 * Notification that sets a conference's IsEvent flag; the Boolean reads false when it is not set.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfEventFlagChange : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public Boolean IsEvent { get; set; }
    }
}
