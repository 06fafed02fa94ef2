/*
 * Notification that a conference stopped, carrying both the conference id and its schedule id.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfStop : NotifBaseV11
    {
        public String ConferenceId { get; set; }

        public String ScheduleId { get; set; }
    }
}
