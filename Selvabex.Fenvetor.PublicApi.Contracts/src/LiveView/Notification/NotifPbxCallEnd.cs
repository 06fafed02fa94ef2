/*
 * Notification sent when a PBX call ends, with the finished call plus the extension's online flag,
 * its status, and its auto-wait-on-note setting.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifPbxCallEnd : NotifBaseV11
    {
        public NotifPbxCallEnd() { }

        public PbxActiveCall Call { get; set; }
        public Boolean Online { get; set; }
        public PbxExtensionStatus Status { get; set; }
        public Boolean PbxAutoWaitOnNote { get; set; }
    }
}
