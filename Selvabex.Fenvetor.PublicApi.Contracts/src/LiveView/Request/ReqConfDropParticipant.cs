using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    ///  Sample code
    /// var request = new Request.ReqConfDropParticipant();
    /// request.RegistrationId = _registerationId
    /// request.CallId = _callId
    /// </summary>
    [Serializable]
    public class ReqConfDropParticipant : ReqLiveView
    {
        /// <summary>
        /// Call id of the participant to drop within the registered conference.
        /// </summary>
        public string CallId { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y ; and so on
        /// </summary>
        public override string ToString()
        {
            // A null CallId prints as empty text after "CallId: ".
            return base.ToString() + ", CallId: " + CallId;
        }
    }
}
