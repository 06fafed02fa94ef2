namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Get Active Conferences of an Account
    /// </summary>
    [Serializable]
    public class ResConfActiveGetByAccount : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResConfActiveGetByAccount() { }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResConfActiveGetByAccount(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// List of Active ConferenceIds
        /// </summary>
        public List<string> ConferenceIds { get; set; }
    }
}
