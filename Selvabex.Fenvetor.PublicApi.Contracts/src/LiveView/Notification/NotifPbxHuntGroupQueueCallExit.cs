/*
 * Notification of a call leaving a hunt group's queue; it has the same shape as the entry
 * notification and is distinguished only by type.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11 ;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifPbxHuntGroupQueueCallExit : NotifBaseV11
    {
        public NotifPbxHuntGroupQueueCallExit() { }
        public String HuntGroupId { get; set; }
        public PbxHuntGroupWaitingCallInfo WaitingCall { get; set; }
    }
}
