namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;

    /// <summary>
    /// Response to ConfRegister
    /// </summary>
    [Serializable]
    public class ResConfRegister : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResConfRegister() { }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResConfRegister(ResponseCode code, string errorMessage = null) : base(code, errorMessage)
        {
        }

        /// <summary>
        /// RegistrationId for successful register
        /// </summary>
        public string RegistrationId { get; set; }

        /// <summary>
        /// Gets or Sets KeepAliveExpiry.
        /// </summary>
        public int KeepAliveExpiry { get; set; }

        /// <summary>
        /// Gets or Sets the running conference detail.
        /// </summary>
        public ConferenceLiveDetail RunningConference { get; set; }
    }
}
