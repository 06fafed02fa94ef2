/*
 * Notification that a hunt group became inactive, carrying its HuntGroupSnapShot.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifPbxHuntGroupInactive : NotifBaseV11
    {
        public HuntGroupSnapShot HuntGroup { get; set; }
    }
}
