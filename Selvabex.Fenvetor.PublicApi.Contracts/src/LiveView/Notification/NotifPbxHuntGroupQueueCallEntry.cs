/*
 * Notification of a call entering a hunt group's waiting queue, naming the group and giving the
 * waiting call.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifPbxHuntGroupQueueCallEntry : NotifBaseV11
    {
        public NotifPbxHuntGroupQueueCallEntry() { }
        public String HuntGroupId { get; set; }
        public PbxHuntGroupWaitingCallInfo WaitingCall { get; set; }
    }
}
