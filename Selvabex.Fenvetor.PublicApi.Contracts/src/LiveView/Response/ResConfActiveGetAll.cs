using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    /// <summary>
    /// Get All Active Conferences
    /// </summary>
    [Serializable]
    public class ResConfActiveGetAll : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResConfActiveGetAll() { }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResConfActiveGetAll(ResponseCode code, string errorMessage = null) : base(code, errorMessage)
        {
        }
        /// <summary>
        /// List of Active ConferenceIds
        /// </summary>
        public List<string> ConferenceIds { get; set; }
    }
}
