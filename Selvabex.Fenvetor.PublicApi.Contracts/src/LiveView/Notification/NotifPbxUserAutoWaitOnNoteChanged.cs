/*
 * Notification with a user's new PbxAutoWaitOnNote value; the same flag is also carried by
 * NotifPbxCallEnd.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifPbxUserAutoWaitOnNoteChanged : NotifBaseV11
    {
        public NotifPbxUserAutoWaitOnNoteChanged() { }

        public Boolean PbxAutoWaitOnNote { get; set; }
    }
}
