/*
 * Notification with the same shape as NotifConfQnaStart (conference id, call id and a hand-raise
 * string list); receivers tell the two events apart by type.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfQnaStateUpdate : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public String CallId { get; set; }
        public List<string> QnaHandRaises { get; set; }
    }
}
