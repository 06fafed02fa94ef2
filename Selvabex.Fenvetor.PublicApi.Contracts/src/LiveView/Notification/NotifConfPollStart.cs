/*
 * Notification that a poll began in a conference, carrying the PollInfo that describes it.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfPollStart : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public PollInfo Poll { get; set; }
    }
}
