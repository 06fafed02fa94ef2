using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    /// var Request = new ReqConfUnRegister();
    /// Request.RegistrartionId = _registerId;
    /// </summary>
    [Serializable]
    public class ReqConfUnRegister
    {
        /// <summary>
        /// registration id obtained while invoking confregister
        /// </summary>
        public string RegistrationId { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; UserId = Y; EmailAddress = Z; PasswordMD5 = P; ConferenceId = Q and so on
        /// </summary>
        public override string ToString()
        {
            // A null RegistrationId prints as empty text after the label.
            return "RegistrationId: " + this.RegistrationId;
        }
    }
}
