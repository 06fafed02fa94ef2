using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    /// <summary>
    /// Get conference is Active
    /// </summary>
    [Serializable]
    public class ResConfIsActive : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResConfIsActive() { }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResConfIsActive(ResponseCode code, string errorMessage = null) : base(code, errorMessage)
        {
        }
        /// <summary>
        /// Whether the conference is active
        /// </summary>
        public bool Active { get; set; }
    }
}
