using System;


namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    /// var request = new Request.ReqConfLock();
    /// request.RegistrationId = _registerationId
    /// </summary>
    [Serializable]
    public class ReqConfLock : ReqLiveView
    {
        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y ; and so on
        /// </summary>
        public override string ToString()
        {
            // Adds no fields, so the text is the RegistrationId line alone.
            return base.ToString();
        }
    }
}
