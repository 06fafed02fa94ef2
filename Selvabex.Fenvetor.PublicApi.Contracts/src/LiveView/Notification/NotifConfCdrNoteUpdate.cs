/*
 * Notification carrying new note text for the conference named by ConferenceId; both values are
 * plain strings.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfCdrNoteUpdate: NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public String Note { get; set; }
    }
}
