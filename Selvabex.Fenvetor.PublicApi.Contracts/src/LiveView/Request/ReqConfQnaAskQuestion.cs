using System;


namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    ///  Sample code
    ///  var request = new Request.ReqConfQnaAskQuestion();
    /// request.RegistrationId = _registerationId
    /// request.CallId = _callId
    /// </summary>
    [Serializable]
    public class ReqConfQnaAskQuestion : ReqLiveView
    {
        /// <summary>
        /// Call id of the participant asking the question.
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
