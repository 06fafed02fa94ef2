/*
 * Ten Boolean conference options bound to a settings screen; ShowAutoRecord is a flag separate
 * from the AutoRecord value.
 */
using System;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewConferenceSettings
    {
        Boolean WaitForModerator { get;  set;}

        Boolean RollCall { get; set; }

        Boolean EnterTone { get; set; }

        Boolean ExitTone { get; set; }

        Boolean AutoRecord { get; set; }

        Boolean ShowAutoRecord { get; set; }

        Boolean LectureMode { get; set; }

        Boolean StopConferenceOnModeratorExit { get; set; }

        Boolean PlayParticipantCount { get; set; }

        Boolean AllowDialledInConfUserOnly { get; set; }

    }
}
