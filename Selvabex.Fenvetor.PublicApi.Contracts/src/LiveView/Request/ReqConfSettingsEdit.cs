using System;


namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
     /// <summary>
     /// ScheduleId is mandatory parameter
     /// Please edit only the parameter that need to be changed
     /// The parameter that does not go in the request will no get changed 
     /// sample code
     /// var request = new Request.ReqConfSettingsEdit();
     /// request.RegistrationId = _registerationId
     /// </summary>
     [Serializable]
    public class ReqConfSettingsEdit : ReqLiveView
    {
        /// <summary>
        /// Schedule id of the conference whose settings are edited.
        /// </summary>
        public string ScheduleId { get; set; }
        public bool EnterTone { get; set; }
        public bool ExitTone { get; set; }
        public bool Dialout { get; set; }
        public bool CloseOnModeratorExit { get; set; }
        public bool RollCall { get; set; }
        public bool RollCallNameOnEntry { get; set; }
        public bool RollCallNameOnExit { get; set; }
        public bool LectureMode { get; set; }
        public bool PlayParticipantCount { get; set; }
        public bool AllowDialledInConfUserOnly { get; set; }
        /// <summary>
        /// Room size as a plain int. No range is checked in this class.
        /// </summary>
        public int RoomSize { get; set; }
        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y ; and so on
        /// </summary>
        public override string ToString()
        {
            // base.ToString is not called, so RegistrationId does not appear. The text begins with
            // ", ScheduleId = ".
            return ", ScheduleId = " + this.ScheduleId
                + ", EnterTone = " + this.EnterTone
                + ", ExitTone = " + this.ExitTone
                + ", Dialout = " + this.Dialout
                + ", CloseOnModeratorExit = " + this.CloseOnModeratorExit
                + ", RollCall = " + this.RollCall
                + ", RollCallNameOnEntry = " + this.RollCallNameOnEntry
                + ", RollCallNameOnExit = " + this.RollCallNameOnExit
                + ", LectureMode = " + this.LectureMode
                + ", PlayParticipantCount = " + this.PlayParticipantCount
                + ", AllowDialledInConfUserOnly = " + this.AllowDialledInConfUserOnly
                + ", RoomSize = " + this.RoomSize;
        }
    }
}
