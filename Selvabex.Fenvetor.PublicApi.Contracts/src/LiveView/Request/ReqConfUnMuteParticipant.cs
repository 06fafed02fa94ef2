using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    /// var request = new Request.ReqConfUnMuteParticipant();
    /// request.RegistrationId = _registerationId
    /// </summary>
    [Serializable]
    public class ReqConfUnMuteParticipant : ReqLiveView
    {
        /// <summary>
        /// Call id of the participant to unmute.
        /// </summary>
        public string CallId { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y ; and so on
        /// </summary>
        public override string ToString()
        {
            // Appends CallId to the RegistrationId text.
            return base.ToString() + ", CallId: " + CallId;
        }

    }
}
