/*
 * Notification that starting a recording failed; it gives only ConferenceId and no reason.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfRecordStartFail : NotifBaseV11
    {
        public String ConferenceId { get; set; }
    }
}
