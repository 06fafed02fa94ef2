/*
 * Notification that Q&A started in a conference, with a call id and the current list of hand-raise
 * strings.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfQnaStart : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public String CallId { get; set; }
        public List<string> QnaHandRaises { get; set; }
    }
}
