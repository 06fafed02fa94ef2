/*
 * Notification carrying a changed hunt group as a HuntGroupSnapShot.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifPbxHuntGroupUpdate : NotifBaseV11
    {
        public HuntGroupSnapShot HuntGroup { get; set; }
    }
}
