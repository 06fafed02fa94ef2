/*
 * Notification that carries only ConferenceId; receivers tell lecture mode off from on by its
 * type.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfLectureModeOff : NotifBaseV11
    {
        public String ConferenceId { get; set; }
    }
}
