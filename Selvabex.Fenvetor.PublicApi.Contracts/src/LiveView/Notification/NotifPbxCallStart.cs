/*
 * Notification of a new PBX call, carrying only the PbxActiveCall.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifPbxCallStart : NotifBaseV11
    {
        public NotifPbxCallStart() { }

        public PbxActiveCall Call { get; set; }
    }
}
