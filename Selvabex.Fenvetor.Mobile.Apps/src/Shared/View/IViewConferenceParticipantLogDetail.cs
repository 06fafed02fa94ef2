/*
 * Fields of one participant's call record: name, phone, direction, type, join time and duration.
 */
using System;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewConferenceParticipantLogDetail
    {
        string Name { get; set; }
        string Phone { get; set; }
        string Direction { get; set; }
        string Type { get; set; }
        DateTime JoinTime { get; set; }
        double Duration { get; set; }

    }
}
