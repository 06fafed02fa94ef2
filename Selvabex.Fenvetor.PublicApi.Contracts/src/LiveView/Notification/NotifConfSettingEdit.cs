/*
 * Notification carrying a conference's edited settings in one message: schedule id, duration, room
 * size, and a set of Boolean feature flags.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfSettingEdit : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        public String ScheduleId { get; set; }
        /// <summary>
        /// Duration and RoomSize are plain Int32 values; this class defines no units or limits for
        /// them.
        /// </summary>
        public Int32 Duration { get; set; }
        public Int32 RoomSize { get; set; }
        /// <summary>
        /// Each Boolean flag from here down reads false if the sender leaves it unset.
        /// </summary>
        public Boolean EnterTone { get; set; }
        public Boolean ExitTone { get; set; }
        public Boolean Dialout { get; set; }
        public Boolean CloseOnModeratorExit { get; set; }
        public Boolean RollCall { get; set; }
        public Boolean RollCallNameOnEntry { get; set; }
        public Boolean RollCallNameOnExit { get; set; }
        public Boolean PlayParticipantCount { get; set; }
        public Boolean ParticipantGate { get; set; }
        public Boolean AllowDialledInConfUserOnly { get; set; }
    }
}
