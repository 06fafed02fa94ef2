/*
 * Notification that a queued call in a hunt group was promoted, identified by group id and call
 * id.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifPbxHuntGroupQueueCallPromote : NotifBaseV11
    {
        public NotifPbxHuntGroupQueueCallPromote() { }
        public String HuntGroupId { get; set; }
        public String CallId { get; set; }
    }
}
