/*
 * Notification ending Q&A for a conference, identified only by ConferenceId.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfQnaStop : NotifBaseV11
    {
        public String ConferenceId { get; set; }
    }
}
