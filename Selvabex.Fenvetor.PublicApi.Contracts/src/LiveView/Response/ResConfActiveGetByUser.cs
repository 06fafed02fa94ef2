namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Get Active Conferences of a User
    /// </summary>
    [Serializable]
    public class ResConfActiveGetByUser : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResConfActiveGetByUser() { }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResConfActiveGetByUser(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// List of Active ConferenceIds
        /// </summary>
        public List<string> ConferenceIds { get; set; }
    }
}
