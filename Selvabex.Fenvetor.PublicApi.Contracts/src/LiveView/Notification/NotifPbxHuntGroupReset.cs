/*
 * Notification that resets a hunt group, identified only by HuntGroupId.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifPbxHuntGroupReset : NotifBaseV11
    {
        public NotifPbxHuntGroupReset() { }
        public String HuntGroupId { get; set; }
    }
}
