using System;


namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    ///Sample code
    ///var request = new Request.ReqConfIsActive();
    /// request.ScheduleId = _scheduleId
    /// </summary>
    [Serializable]
    public class ReqConfIsActive
    {
        /// <summary>
        /// Schedule id of the conference whose active state is asked for.
        /// </summary>
        public string ScheduleId { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y ; and so on
        /// </summary>
        public override string ToString()
        {
            // There is no base RegistrationId here, so the text starts with ", ScheduleId: ".
            return ", ScheduleId: " + this.ScheduleId;
        }
    }
}
