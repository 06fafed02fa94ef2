/*
 * Notification that conference recording stopped, identified by ConferenceId alone.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfRecordStop : NotifBaseV11
    {
        public String ConferenceId { get; set; }
    }
}
